/*
 * Turns pointer, shake and button input on the main screen into calls on the dice roller, and
 * opens dialogs through the navigation service. Construct must run before Start, because Start
 * plays the start sound through the injected audio player. The die and table handlers are called
 * by a separate event router and do not listen for events themselves. Update runs every frame and
 * sets the action buttons from the roller's current state. When the radial menu preference is on,
 * table presses go to the radial menu presenter; otherwise a drag across the table selects or
 * deselects the dice it passes over.
 */
using System;
using System.Linq;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using Assets.DiceApp.Scripts.Presentation.RadialMenuDialog;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.SoundPack;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    /// <summary>
    /// Window is required on the same GameObject, so Unity adds one if it is missing when this
    /// component is added.
    /// </summary>
    [RequireComponent(typeof (Window))]
    public class MainScreenPresenter : MonoBehaviour
    {
        public GameObject RemoveButtonObject;
        public GameObject ModifyDiceButton;
        public GameObject ExplodeDiceButton;
        public Button RollButton;
        public GameObject ActionBarObject;

        [EnumMenu]
        public SoundCode StartSound;

        private DiceRollerPresenter diceRoller;
        private NavigationService navigation;
        private AudioPlayer audioPlayer;
        private PreferencesService preferences;
        private DieDragPresenter dieDragPresenter;
        private TraceSelectPresenter traceSelectPresenter;
        private RadialMenuDialogPresenter radialMenuDialogPresenter;

        private TraceSelectionMode traceSelectionMode;

        /// <summary>
        /// Receives all collaborators by hand instead of from the inspector; any handler called
        /// before this runs will hit null fields.
        /// </summary>
        public void Construct(DiceRollerPresenter diceRoller, NavigationService navigation, AudioPlayer audioPlayer,
            PreferencesService preferences, DieDragPresenter dieDragPresenter, TraceSelectPresenter traceSelectPresenter,
            RadialMenuDialogPresenter radialMenuDialogPresenter)
        {
            this.diceRoller = diceRoller;
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.preferences = preferences;
            this.dieDragPresenter = dieDragPresenter;
            this.traceSelectPresenter = traceSelectPresenter;
            this.radialMenuDialogPresenter = radialMenuDialogPresenter;
        }

        public void Start()
        {
            audioPlayer.PlaySound(StartSound);
        }

        public void Update()
        {
            UpdateActiveContextButtons();
        }

        public void OnClickAddDieButton(DieType dieType)
        {
            // Wraps the single die type in a sequence of one, because SpawnDice accepts a
            // sequence, as it does for presets.
            diceRoller.SpawnDice(Enumerable.Repeat(dieType, 1));
        }

        public void OnClickRemoveButton()
        {
            diceRoller.DespawnDice();
        }

        public void OnClickRollButton()
        {
            diceRoller.Roll();
        }

        public void OnDeviceShook()
        {
            // A shake is ignored while the table is empty, unlike the roll button, which is only
            // disabled when nothing is spawned.
            if (diceRoller.AllDieIds.Count > 0)
            {
                diceRoller.Roll();
            }
        }

        public void OnClickExplodeButton()
        {
            diceRoller.Explode();
        }

        public void OnClickDeselectButton()
        {
            diceRoller.DeselectAllDice();
        }

        public void OnDiceRollerFailed(DiceRollerFailureCode failure)
        {
            // Only the dice limit failure has a response; any other failure code is ignored
            // without a message.
            switch (failure)
            {
                case DiceRollerFailureCode.DiceLimitReached:
                    navigation.OpenDialog(DialogCode.DiceLimit);
                    break;
            }
        }

        /// <summary>
        /// Runs every frame, so each button follows the roller's state without any change events.
        /// </summary>
        private void UpdateActiveContextButtons()
        {
            var allDieIds = diceRoller.AllDieIds;
            var selectedDieIds = diceRoller.SelectedDieIds;

            var diceAreSpawned = allDieIds.Any();
            var diceAreSelected = selectedDieIds.Any();

            // Modify needs at least one selected die, and all selected dice must share one type:
            // two selected d6s give one distinct type and pass, while a d6 and a d8 give two and
            // fail.
            var selectedDieTypesAreValid = diceAreSelected && selectedDieIds.Select(dieId => diceRoller.GetDie(dieId).DieType).Distinct().Count() < 2;
            // Explode needs at least one selected die, and every selected die must be explodable;
            // All alone would return true for an empty selection, hence the diceAreSelected check.
            var selectedDiceAreExplodable = diceAreSelected && selectedDieIds.All(dieId => diceRoller.GetDie(dieId).IsExplodable);

            // The action bar and the radial menu replace each other, so the bar is hidden whenever
            // the radial menu is enabled.
            ActionBarObject.SetActive(!preferences.GetRadialMenuIsEnabled());

            RemoveButtonObject.SetActive(diceAreSpawned && diceRoller.CanDespawnDie());
            ModifyDiceButton.SetActive(selectedDieTypesAreValid && diceRoller.CanModifyResult());
            ExplodeDiceButton.SetActive(selectedDiceAreExplodable && diceRoller.CanExplodeAndRollDice());
            RollButton.interactable = diceAreSpawned && diceRoller.CanRollDice();
        }

        public void OnClickResultButton(DieResultType resultType)
        {
            // Toggles the selection of every die that shows this result, so a second click undoes
            // the first.
            diceRoller.InvertDiceSelection(diceRoller.GetDieIdsWithResult(resultType));
        }

        public void OnClickNavigationButton()
        {
            navigation.OpenDialog(DialogCode.NavigationDrawer);
        }

        public void OnClickModifyResultsButton()
        {
            navigation.OpenDialog(DialogCode.ModifyResultsDialog);
        }

        public void OnClickChooseDiceButton()
        {
            navigation.OpenDialog(DialogCode.ChooseDice);
        }

        public void OnSingleClickOnDie(DieId die, PointerEventData eventData)
        {
            diceRoller.InvertDieSelection(die);
        }

        /// <summary>
        /// A double click arrives after the first click has already inverted this die, so its new
        /// state decides the outcome: an unselected die clicked twice becomes selected, and every
        /// die of its type is then selected.
        /// </summary>
        public void OnDoubleClickOnDie(DieId dieId, PointerEventData eventData)
        {
            var dieType = diceRoller.GetDieType(dieId);
            var dieIds = diceRoller.GetDieIdsWithType(dieType);
            if (diceRoller.IsDieSelected(dieId))
            {
                diceRoller.SelectDice(dieIds);
            }
            else
            {
                diceRoller.DeselectDice(dieIds);
            }
        }

        public void OnPointerUpOnDie(DieId die, PointerEventData eventData)
        {
            dieDragPresenter.EndLiftingDie();
        }

        public void OnDragOnDie(DieId die, PointerEventData eventData)
        {
            // The first drag event lifts the die and later ones only move it; the lift ends in
            // OnPointerUpOnDie.
            if (dieDragPresenter.LiftedDieId == DieId.Nothing)
            {
                dieDragPresenter.LiftDie(die);
            }
            dieDragPresenter.SetScreenPosition(eventData.position);
        }

        /// <summary>
        /// Trace selection: the first die entered fixes the mode for the whole drag, which flips an
        /// unselected die to select mode and a selected one to deselect mode, so later dice follow
        /// that first choice. The mode is cleared only in OnPointerUpOnTable.
        /// </summary>
        public void OnPointerEnterOnDieWhileDraggingOnTable(DieId die, PointerEventData eventData)
        {
            if (preferences.GetRadialMenuIsEnabled())
            {
                // nothing
            }
            else
            {
                // Trace Select
                if (traceSelectionMode == TraceSelectionMode.None)
                {
                    if (diceRoller.IsDieSelected(die))
                    {
                        traceSelectionMode = TraceSelectionMode.Deselecting;
                    }
                    else
                    {
                        traceSelectionMode = TraceSelectionMode.Selecting;
                    }
                }

                switch (traceSelectionMode)
                {
                    case TraceSelectionMode.Selecting:
                        diceRoller.SelectDie(die);
                        break;

                    case TraceSelectionMode.Deselecting:
                        diceRoller.DeselectDie(die);
                        break;
                }
            }
        }

        public void OnClickTable()
        {
            if (preferences.GetRadialMenuIsEnabled())
            {
                // nothing
            }
            else
            {
                diceRoller.DeselectAllDice();
            }
        }

        public void OnPointerDownOnTable(PointerEventData eventData)
        {
            // The radial menu presenter gets the press before its dialog opens, so it already has
            // the pointer data when it shows.
            if (preferences.GetRadialMenuIsEnabled())
            {
                radialMenuDialogPresenter.OnPointerDownOnTable(eventData);
                navigation.OpenDialog(DialogCode.RadialMenu);
            }
            else
            {
                // nothing
            }
        }

        public void OnPointerUpOnTable(PointerEventData eventData)
        {
            // Ends any trace selection whatever the radial menu setting, so the next drag picks
            // its mode anew.
            traceSelectionMode = TraceSelectionMode.None;

            if (preferences.GetRadialMenuIsEnabled())
            {
                radialMenuDialogPresenter.OnPointerUpOnTable(eventData);
            }
            else
            {
                // nothing
            }
        }

        public void OnDragOnTable(PointerEventData eventData)
        {
            if (preferences.GetRadialMenuIsEnabled())
            {
                radialMenuDialogPresenter.OnDragOnTable(eventData);
            }
            else
            {
                // Without the radial menu, a table drag moves the trail that shows the trace
                // selection path.
                traceSelectPresenter.SetScreenPosition(eventData.position);
            }
        }
    }
}
