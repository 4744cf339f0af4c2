/*
 * Runs the dialog where the player picks which die types are active for the current game.
 * Construct must be called before any window event, since every handler uses the injected
 * services. Opening plays a sound and builds one toggle per die whose dice group belongs to the
 * current game, each checked from the stored active list. Each toggle change rewrites that list
 * and fires activeDiceChangedSignal. Closing destroys the toggles and then saves preferences.
 */
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Metadata.Game;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Utility;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.ChooseDiceDialog
{
    [RequireComponent(typeof(Window))]
    public class ChooseDiceDialogPresenter : MonoBehaviour
    {
        /// <summary>
        /// Parent for the generated toggles; DestroyToggles removes every child under it, not only
        /// toggles.
        /// </summary>
        public Transform ContentTransform;

        [EnumMenu]
        public SoundCode ShowSound;
        [EnumMenu]
        public SoundCode HideSound;
        [EnumMenu]
        public SoundCode ChangeToggleSound;

        private NavigationService navigation;
        private GameMetadataProvider gameMetadataProvider;
        private DieMetadataProvider dieMetadataProvider;
        private DieToggleFactory dieToggleFactory;
        private PreferencesService preferences;
        private AudioPlayer audioPlayer;
        private Signal activeDiceChangedSignal;

        public void Construct(
                DieMetadataProvider dieMetadataProvider,
                GameMetadataProvider gameMetadataProvider,
                NavigationService navigation,
                AudioPlayer audioPlayer,
                DieToggleFactory dieToggleFactory,
                PreferencesService preferences,
                Signal activeDiceChangedSignal)
        {
            this.dieMetadataProvider = dieMetadataProvider;
            this.gameMetadataProvider = gameMetadataProvider;
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.dieToggleFactory = dieToggleFactory;
            this.preferences = preferences;
            this.activeDiceChangedSignal = activeDiceChangedSignal;
        }

        public void OnClickScrim()
        {
            navigation.CloseDialog(DialogCode.ChooseDice);
        }

        public void OnBackButtonPressed()
        {
            navigation.NavigateBack();
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
            CreateToggles();
        }

        public void OnWindowClosing()
        {
            audioPlayer.PlaySound(HideSound);
        }

        public void OnWindowClosed()
        {
            // Save is called here, not in OnDieToggleValueChanged, so toggle changes reach Save
            // only once the dialog has closed.
            DestroyToggles();
            preferences.Save();
        }

        private void CreateToggles()
        {
            List<DieType> activeDieTypes = preferences.GetCurrentGameActiveDieTypes();

            // Toggles appear in the order the die metadata provider lists the dice.
            foreach (DieMetadata dieMetadata in GetCurrentGameDice())
            {
                DieType dieType = dieMetadata.DieType;
                DieTogglePresenter toggle = dieToggleFactory.Create(dieType, OnDieToggleValueChanged);
                toggle.transform.SetParent(ContentTransform, false);
                // Setting isOn raises the Toggle's onValueChanged when the value differs from its
                // current state, which reaches OnDieToggleValueChanged through the listener added
                // in DieTogglePresenter.Construct.
                toggle.SetIsOn(activeDieTypes.Contains(dieType));
            }
        }

        private IEnumerable<DieMetadata> GetCurrentGameDice()
        {
            GameCode gameCode = preferences.GetCurrentGame();
            IEnumerable<DiceGroupCode> diceGroups = gameMetadataProvider.GetDiceGroupsFor(gameCode);
            // Keeps each die whose DiceGroup equals any group of the current game; if the game has
            // no groups the result is empty and no toggles are made. The query is lazy, so it runs
            // when CreateToggles enumerates it.
            return dieMetadataProvider.GetDieMetadatas().
                Where(metadata => diceGroups.Any(group => metadata.DiceGroup == group));
        }

        private void DestroyToggles()
        {
            // Children are copied to a list first; Unity's Destroy takes effect after the current
            // update, so the objects stay under ContentTransform until then.
            IEnumerable<Transform> transforms = ContentTransform.OfType<Transform>().ToList();
            foreach (Transform transform in transforms)
            {
                Destroy(transform.gameObject);
            }
        }

        public void OnDieToggleValueChanged(DieType dieType, bool value)
        {
            audioPlayer.PlaySound(ChangeToggleSound);

            List<DieType> activeDieTypes = preferences.GetCurrentGameActiveDieTypes();
            // Turning off removes the type and does nothing if it is absent; turning on adds it
            // only when missing, so repeated on events leave no duplicates.
            if (!value)
            {
                activeDieTypes.Remove(dieType);
            }
            else if (!activeDieTypes.Contains(dieType))
            {
                activeDieTypes.Add(dieType);
            }
            // Sort orders by the enum's underlying value: with two types stored and a third
            // switched on, the third is appended and then moved to its enum position.
            activeDieTypes.Sort();
            preferences.SetCurrentGameActiveDieTypes(activeDieTypes);
            activeDiceChangedSignal.Fire();
        }
    }
}
