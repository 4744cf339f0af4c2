/*
 * Keeps the main screen's row of die buttons in step with the dice active in the current game. The
 * bar is rebuilt from scratch on Start and on every game or active-dice change: the old buttons
 * are destroyed, then one button is created for each active type, in the metadata provider's
 * order. A click spawns a single die of that button's type on the dice roller.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public class DiceBarPresenter : MonoBehaviour
    {
        [Tooltip("The die buttons are created as children of this transform.")]
        public Transform ContentTransform;

        /// <summary>
        /// Only the buttons this presenter created, so the next rebuild removes exactly those.
        /// </summary>
        private readonly List<Button> dieButtons = new List<Button>();

        private DiceRollerPresenter diceRoller;
        private DieButtonFactory dieButtonFactory;
        private NavigationService navigation;
        private DieMetadataProvider dieMetadataProvider;
        private PreferencesService preferences;

        public void Construct(DiceRollerPresenter diceRoller, DieButtonFactory dieButtonFactory,
            NavigationService navigation, DieMetadataProvider dieMetadataProvider, PreferencesService preferences)
        {
            this.diceRoller = diceRoller;
            this.dieButtonFactory = dieButtonFactory;
            this.navigation = navigation;
            this.dieMetadataProvider = dieMetadataProvider;
            this.preferences = preferences;
        }

        public void Start()
        {
            RebuildDiceBar();
        }

        public void OnClickDieButton(DieType dieType)
        {
            // Repeat with a count of 1 wraps the one type in the sequence that SpawnDice takes.
            diceRoller.SpawnDice(Enumerable.Repeat(dieType, 1));
        }

        public void OnGameChanged()
        {
            RebuildDiceBar();
        }

        public void OnActiveDiceChanged()
        {
            RebuildDiceBar();
        }

        private void RebuildDiceBar()
        {
            ClearDiceBar();
            PopulateDiceBar();
        }

        private void ClearDiceBar()
        {
            foreach (var dieButton in dieButtons)
            {
                // Destroy takes effect at the end of the frame: hide the old button at once.
                dieButton.gameObject.SetActive(false);
                Destroy(dieButton.gameObject);
            }
            // Cleared after the loop, so the list never keeps destroyed buttons.
            dieButtons.Clear();
        }

        private void PopulateDiceBar()
        {
            // Order comes from the metadata list, not from the preferences: if the active types
            // are B then A but metadata lists A first, A's button comes first.
            var activeDieTypes = preferences.GetCurrentGameActiveDieTypes();

            foreach (var dieType in dieMetadataProvider.GetDieTypes())
            {
                if (!activeDieTypes.Contains(dieType))
                {
                    continue;
                }

                var dieButton = dieButtonFactory.Create(dieType, OnClickDieButton);
                // Passing false keeps the button's local position, rotation and scale instead of
                // preserving its world placement.
                dieButton.transform.SetParent(ContentTransform, false);
                dieButtons.Add(dieButton);
            }
        }
    }
}
