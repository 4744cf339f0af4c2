/*
 * Pop-up radial menu over the dice table with four action buttons around a center button, worked
 * by clicks or by a press, drag and release gesture. A pointer-down moves the panel to the touch
 * point, clamped inside the root rect. Drags then pick a side by comparing the pointer's offset
 * from the panel center on each axis, outside a square dead zone, and highlight it with a sound.
 * Dragging past the panel square clicks the highlighted button at once. Releasing clicks it when
 * auto-hide is on, or after a drag to a side button. Each action forwards to the main screen
 * presenter and closes the menu.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using Assets.DiceApp.Scripts.Presentation.MainScreen;
using Assets.DiceApp.Scripts.Presentation.Windowing;

namespace Assets.DiceApp.Scripts.Presentation.RadialMenuDialog
{
    [RequireComponent(typeof(Window))]
    public class RadialMenuDialogPresenter : MonoBehaviour
    {
        [Tooltip("Transform of the radial menu's root object.")]
        public RectTransform RootTransform;
        [Tooltip("Transform of the radial menu itself, nested under the root transform.")]
        public RectTransform PanelTransform;
        public Button RollButton;
        public Button ModifyResultsButton;
        public Button RemoveDiceButton;
        public Button DeselectButton;
        public Button CenterButton;
        public Text ActionText;
        [Tooltip("Half the height of the square hole in the center of the menu.")]
        public float DeadZoneRadius;
        [Tooltip("Half the height of the square containing the entire radial menu. Dragging beyond this square activates the button on that side.")]
        public float PanelRadius;

        [EnumMenu]
        public SoundCode ShowSound;
        [EnumMenu]
        public SoundCode HideSound;
        [EnumMenu]
        public SoundCode ButtonSound;

        private DiceRollerPresenter diceRoller;
        private NavigationService navigation;
        private AudioPlayer audioPlayer;
        private MainScreenPresenter mainScreenPresenter;
        private PreferencesService preferences;
        /// <summary>
        /// Last highlighted button; reset to None on opening, and each change plays ButtonSound.
        /// </summary>
        private RadialButtonCode currentButtonCode;
        private Window window;
        /// <summary>
        /// Set by the first drag event and cleared only on opening; until then no side button can
        /// be picked, so a plain tap highlights nothing.
        /// </summary>
        private bool isDragging;

        public void Awake()
        {
            // Cached here so the pointer handlers can skip events once the window is closing or
            // closed.
            window = GetComponent<Window>();
        }

        public void Construct(
            DiceRollerPresenter diceRoller, 
            NavigationService navigation, 
            AudioPlayer audioPlayer,
            MainScreenPresenter mainScreenPresenter,
            PreferencesService preferences)
        {
            this.diceRoller = diceRoller;
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.mainScreenPresenter = mainScreenPresenter;
            this.preferences = preferences;
        }

        public void OnBackButtonPressed()
        {
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateBack();
        }

        public void OnClickScrim()
        {
            navigation.NavigateUp();
        }

        public void OnClickCenterButton()
        {
            navigation.NavigateUp();
        }

        public void OnClickRollButton()
        {
            audioPlayer.PlaySound(ButtonSound);
            // Each action button plays ButtonSound, runs the matching main screen action, then
            // closes the menu.
            mainScreenPresenter.OnClickRollButton();
            navigation.NavigateUp();
        }

        public void OnClickModifyResultsButton()
        {
            audioPlayer.PlaySound(ButtonSound);
            mainScreenPresenter.OnClickModifyResultsButton();
            navigation.NavigateUp();
        }

        public void OnClickRemoveDiceButton()
        {
            audioPlayer.PlaySound(ButtonSound);
            mainScreenPresenter.OnClickRemoveButton();
            navigation.NavigateUp();
        }

        public void OnClickDeselectButton()
        {
            audioPlayer.PlaySound(ButtonSound);
            mainScreenPresenter.OnClickDeselectButton();
            navigation.NavigateUp();
        }

        public void OnWindowOpening()
        {
            // Resets the gesture state so the drag flag, text and highlight from an earlier
            // opening don't carry over.
            isDragging = false;
            ActionText.text = string.Empty;
            CenterButton.Select();
            currentButtonCode = RadialButtonCode.None;
            audioPlayer.PlaySound(ShowSound);
            // Button availability is computed once per opening from the dice present at that
            // moment.
            UpdateButtons();
        }

        public void OnWindowClosing()
        {
            audioPlayer.PlaySound(HideSound);
        }

        private void UpdateButtons()
        {
            var allDieIds = diceRoller.AllDieIds;
            var selectedDieIds = diceRoller.SelectedDieIds;
            bool noDiceAreSpawned = allDieIds.Any() == false;
            bool diceAreSelected = selectedDieIds.Any();
            // True only when one or more dice are selected and all share one type, e.g. two d6
            // gives true, a d6 and a d8 give false, and none gives false.
            bool selectedDiceAreOfSameType = diceAreSelected && selectedDieIds.Select(dieId => diceRoller.GetDie(dieId).DieType).Distinct().Count() < 2;

            // Remove and roll need at least one spawned die plus the roller's permission; deselect
            // needs a selection; modify needs a same-type selection.
            RemoveDiceButton.interactable = !noDiceAreSpawned && diceRoller.CanDespawnDie();
            ModifyResultsButton.interactable = selectedDiceAreOfSameType && diceRoller.CanModifyResult();
            DeselectButton.interactable = diceAreSelected;
            RollButton.interactable = !noDiceAreSpawned && diceRoller.CanRollDice();
        }

        public void OnPointerDownOnTable(PointerEventData eventData)
        {
            var panelPoint = GetPanelPointFromScreenPoint(eventData.position);
            // Pointer-down only positions the panel. Clamping keeps the whole panel square inside
            // the root, e.g. root width 1000 with PanelRadius 200 limits x to -300..300, so a tap
            // at x 450 centers the panel at 300.
            PanelTransform.anchoredPosition = GetClampedCenterPoint(panelPoint);
        }

        public void OnPointerUpOnTable(PointerEventData eventData)
        {
            // Release is ignored once the window is closing or closed, e.g. after a drag already
            // clicked a button.
            if (window.IsClosedOrClosing())
            {
                return;
            }

            var panelPoint = GetPanelPointFromScreenPoint(eventData.position);
            UpdateCurrentButtonCode(panelPoint);
            ActionText.text = GetActionTextForButtonCode(currentButtonCode);
            var currentButton = GetButtonForCode(currentButtonCode);
            // With auto-hide on, release always clicks the current button, which is CenterButton
            // when nothing is highlighted. With it off, release clicks only after a drag that
            // ended on a side button, so a plain tap leaves the menu open.
            bool shouldInvokeButtonClick = preferences.GetAutoHideRadialMenuIsEnabled() || ((currentButton != CenterButton) && isDragging);
            if (shouldInvokeButtonClick)
            {
                // Forward the click event to the currently highlighted button.
                currentButton.OnPointerClick(eventData);
            }
        }

        public void OnDragOnTable(PointerEventData eventData)
        {
            // Same closed-or-closing check as on release, so drags after the menu began closing do
            // nothing.
            if (window.CurrentState == WindowState.Closed || window.CurrentState == WindowState.Closing)
            {
                return;
            }

            isDragging = true;

            var panelPoint = GetPanelPointFromScreenPoint(eventData.position);
            UpdateCurrentButtonCode(panelPoint);
            var currentButton = GetButtonForCode(currentButtonCode);
            // Leaving the PanelRadius square clicks the highlighted button during the drag without
            // waiting for release; with nothing highlighted this clicks CenterButton.
            bool isOutOfBounds = !IsPointInsideGestureSquare(panelPoint);
            if (isOutOfBounds)
            {
                // Forward the click event to the currently highlighted button.
                currentButton.OnPointerClick(eventData);
            }
        }

        private void UpdateCurrentButtonCode(Vector2 point)
        {
            var selectedButtonCode = GetButtonCodeForDragGesture(point);
            var selectedButton = GetButtonForCode(selectedButtonCode);
            // A disabled button counts as None, so it is never highlighted or clicked. The sound
            // plays only when the highlight changes, not on every drag event.
            selectedButtonCode = selectedButton.interactable ? selectedButtonCode : RadialButtonCode.None;

            if (selectedButtonCode != currentButtonCode)
            {
                currentButtonCode = selectedButtonCode;
                audioPlayer.PlaySound(ButtonSound);
            }

            // Inside the square the text and selection follow the highlight; outside, selection
            // returns to the center button while ActionText keeps its last value.
            bool isInsideGestureSquare = IsPointInsideGestureSquare(point);
            if (isInsideGestureSquare)
            {
                ActionText.text = GetActionTextForButtonCode(selectedButtonCode);
                GetButtonForCode(selectedButtonCode).Select();
            }
            else
            {
                CenterButton.Select();
            }
        }

        private Vector2 GetPanelPointFromScreenPoint(Vector2 screenPoint)
        {
            // Converts the screen position, taken as a world-space point, into RootTransform's
            // local space; the gesture math compares this point with
            // PanelTransform.anchoredPosition.
            return RootTransform.InverseTransformPoint(screenPoint);
        }

        private RadialButtonCode GetButtonCodeForDragGesture(Vector2 point)
        {
            if (!isDragging)
            {
                // Before any drag, every point maps to None, so a press and release without
                // dragging highlights nothing.
                return RadialButtonCode.None;
            }

            var panelOffset = point - PanelTransform.anchoredPosition;
            var panelOffsetX = panelOffset.x;
            var panelOffsetY = panelOffset.y;
            var distanceFromXCenter = Mathf.Abs(panelOffsetX);
            var distanceFromYCenter = Mathf.Abs(panelOffsetY);

            // The dead zone uses strict comparisons, so an offset of exactly DeadZoneRadius on an
            // axis already picks a side.
            bool isInsideShadowSquare = distanceFromXCenter < DeadZoneRadius && distanceFromYCenter < DeadZoneRadius;
            if (isInsideShadowSquare)
            {
                return RadialButtonCode.None;
            }

            // The vertical offset wins only when it exceeds the horizontal distance, e.g. offset
            // (10, 50) gives Top and (-40, 30) gives Left. Exact diagonals such as (30, 30) fail
            // every test and fall through to Left.
            if (panelOffsetY > distanceFromXCenter)
            {
                return RadialButtonCode.TopButton;
            }
            if (-panelOffsetY > distanceFromXCenter)
            {
                return RadialButtonCode.BottomButton;
            }
            if (panelOffsetX > distanceFromYCenter)
            {
                return RadialButtonCode.RightButton;
            }

            return RadialButtonCode.LeftButton;
        }

        private Vector3 GetClampedCenterPoint(Vector2 point)
        {
            float minX = -RootTransform.rect.width/2 + PanelRadius;
            float maxX = RootTransform.rect.width/2 - PanelRadius;
            float minY = -RootTransform.rect.height/2 + PanelRadius;
            float maxY = RootTransform.rect.height/2 - PanelRadius;
            return new Vector2(Mathf.Clamp(point.x, minX, maxX), Mathf.Clamp(point.y, minY, maxY));
        }

        private bool IsPointInsideGestureSquare(Vector2 point)
        {
            var selectorPanelOffset = point - PanelTransform.anchoredPosition;
            var selectorPanelOffsetX = selectorPanelOffset.x;
            var selectorPanelOffsetY = selectorPanelOffset.y;
            var distanceFromXCenter = Mathf.Abs(selectorPanelOffsetX);
            var distanceFromYCenter = Mathf.Abs(selectorPanelOffsetY);

            // Inclusive, so a point exactly PanelRadius from the center still counts as inside.
            return distanceFromXCenter <= PanelRadius && distanceFromYCenter <= PanelRadius;
        }

        private Button GetButtonForCode(RadialButtonCode code)
        {
            switch (code)
            {
                // Top is roll, left is modify, bottom is remove, right is deselect; None and any
                // other code map to CenterButton.
                case RadialButtonCode.TopButton:
                    return RollButton;
                case RadialButtonCode.LeftButton:
                    return ModifyResultsButton;
                case RadialButtonCode.BottomButton:
                    return RemoveDiceButton;
                case RadialButtonCode.RightButton:
                    return DeselectButton;
                default:
                    return CenterButton;
            }
        }

        private string GetActionTextForButtonCode(RadialButtonCode code)
        {
            switch (code)
            {
                case RadialButtonCode.TopButton:
                    return "ROLL\nDICE";
                case RadialButtonCode.LeftButton:
                    return "MODIFY\nDICE";
                case RadialButtonCode.BottomButton:
                    return "REMOVE\nDICE";
                case RadialButtonCode.RightButton:
                    // The right side's label matches the deselect action; None shows no text.
                    return "SELECT\nNONE";
                default:
                    return string.Empty;
            }
        }
    }
}
