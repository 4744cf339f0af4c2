/*
 * Dialog that lets the player choose which face the selected dice should show. On opening it reads
 * the die type of the first selected die and creates one button per face whose result has not
 * already appeared. It then sets the grid's column count from the number of buttons, and it
 * destroys every button after closing. A click plays a sound, passes that face index to the dice
 * roller's ModifyResults and closes this dialog. Construct must run before the window opens,
 * because every handler uses the injected services.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using Assets.DiceApp.Scripts.Presentation.Die;
using Assets.DiceApp.Scripts.Presentation.Windowing;

namespace Assets.DiceApp.Scripts.Presentation.ModifyResultDialog
{
    [RequireComponent(typeof(Window))]
    public class ModifyResultDialogPresenter : MonoBehaviour
    {
        public Transform ContentTransform;
        public GridLayoutGroup GridLayoutGroup;

        [EnumMenu]
        public SoundCode ShowSound;
        [EnumMenu]
        public SoundCode HideSound;
        [EnumMenu]
        public SoundCode ModifyResultSound;

        private DiceRollerPresenter diceRoller;
        private FacePresenterFactory facePresenterFactory;
        private DiePatternFaceInfoProvider diePatternFaceInfoProvider;
        private NavigationService navigation;
        private AudioPlayer audioPlayer;

        public void Construct(
            DiceRollerPresenter diceRoller,
            FacePresenterFactory facePresenterFactory,
            DiePatternFaceInfoProvider diePatternFaceInfoProvider,
            NavigationService navigation,
            AudioPlayer audioPlayer)
        {
            this.diceRoller = diceRoller;
            this.facePresenterFactory = facePresenterFactory;
            this.diePatternFaceInfoProvider = diePatternFaceInfoProvider;
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
        }

        public void OnBackButtonPressed()
        {
            navigation.NavigateBack();
        }

        public void OnClickScrim()
        {
            navigation.NavigateUp();
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);

            CreateButtons();
            LayoutGrid();
        }

        public void OnWindowClosing()
        {
            audioPlayer.PlaySound(HideSound);
        }

        public void OnWindowClosed()
        {
            DestroyButtons();
        }

        private void CreateButtons()
        {
            // Only the first selected die decides which faces are offered.
            DieType dieType = diceRoller.GetDieType(diceRoller.SelectedDieIds.FirstOrDefault());
            DiePatternFaceInfo[] faceInfos = diePatternFaceInfoProvider.GetDiePatternFaceInfosFor(dieType);

            for (int i = 0; i < faceInfos.Length; i++)
            {
                // A face whose Results match an earlier face is skipped, so each result keeps the
                // index of its first face and indices can have gaps, e.g. with face 1 repeating
                // face 0, faces 0, 1 and 2 give buttons for 0 and 2.
                if (FaceIsADuplicate(faceInfos, i))
                {
                    continue;
                }

                FacePresenter facePresenter = facePresenterFactory.Create(faceInfos[i], i, ConfirmFace);
                // Passing false keeps the prefab's local layout values under the grid instead of
                // preserving its world position.
                facePresenter.transform.SetParent(ContentTransform, false);
            }
        }

        private void LayoutGrid()
        {
            int buttonCount = ContentTransform.childCount;
            // The column count must be set after the buttons are created, since it is derived from
            // the content's child count.
            GridLayoutGroup.constraintCount = GetColumnCountFromButtonCount(buttonCount);
        }

        public void ConfirmFace(int faceIndex)
        {
            audioPlayer.PlaySound(ModifyResultSound);
            // Order: the sound plays first, then the roller applies the chosen face index, then
            // this dialog closes.
            diceRoller.ModifyResults(faceIndex);
            navigation.CloseDialog(DialogCode.ModifyResultsDialog);
        }

        private void DestroyButtons()
        {
            // ToList takes a snapshot of the children before any of them is destroyed.
            foreach (Transform child in ContentTransform.OfType<Transform>().ToList())
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }

        private static bool FaceIsADuplicate(DiePatternFaceInfo[] faceInfos, int faceIndex)
        {
            // The loop only compares faces before faceIndex, so face 0 runs zero iterations and is
            // never a duplicate.
            for (int i = 0, faceLimit = Mathf.Min(faceInfos.Length, faceIndex); i < faceLimit; i++)
            {
                if (faceInfos[i].Results == faceInfos[faceIndex].Results)
                {
                    return true;
                }
            }

            return false;
        }

        private static int GetColumnCountFromButtonCount(int buttonCount)
        {
            // Picks a column count so rows fill well, e.g. 6 buttons give 3 columns (two full
            // rows), 8 give 4 and 9 give 5. Any count not listed, including 0, gets 5.
            switch (buttonCount)
            {
                case 1:
                case 2:
                case 3:
                case 6:
                    return 3;
                case 4:
                case 7:
                case 8:
                case 11:
                case 12:
                case 16:
                    return 4;
                default:
                    return 5;
            }
        }
    }
}
