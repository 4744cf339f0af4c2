/*
 * Shows the tallies of the current roll in the results bar. On Start it sets the result rules from
 * preferences, sets the bar's visibility and creates one hidden presenter per result type. Every
 * frame it copies the roller's result set into a reused set, applies the active rules, and writes
 * each type's count into its presenter. A settings change reapplies the visibility and rule
 * preferences, and the next frame shows their effect.
 */
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Domain;
using Assets.DiceApp.Scripts.Domain.DiceRoller;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Domain.ResultRules;
using Assets.DiceApp.Scripts.Metadata.DieResult;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public class ResultsBarPresenter : MonoBehaviour
    {
        public Transform ContentTransform;
        public GameObject NoResultsObject;
        public GameObject ResultsBarObject;
        public GameObject DisplayObject;

        private DiceRollerPresenter diceRoller;
        private DieResultMetadataProvider dieResultMetadataProvider;
        private ResultPresenterFactory resultPresenterFactory;
        private ResultRuleProcessor resultRuleProcessor;
        private PreferencesService preferences;

        private readonly List<ResultPresenter> resultPresenters = new List<ResultPresenter>();
        /// <summary>
        /// One set is reused and cleared every frame so that no new set is allocated per frame.
        /// </summary>
        private readonly DieResultSet currentResultSet = new DieResultSet(); // performance

        public void Construct(DiceRollerPresenter diceRoller, DieResultMetadataProvider dieResultMetadataProvider,
            ResultPresenterFactory resultPresenterFactory, ResultRuleProcessor resultRuleProcessor,
            PreferencesService preferences)
        {
            this.diceRoller = diceRoller;
            this.dieResultMetadataProvider = dieResultMetadataProvider;
            this.resultPresenterFactory = resultPresenterFactory;
            this.resultRuleProcessor = resultRuleProcessor;
            this.preferences = preferences;
        }

        public void Start()
        {
            // Rules are set before the first Update, so the first frame's tallies already use the
            // saved preferences.
            UpdateResultRuleProcessor();
            UpdateResultsBarVisibility();
            PopulateResults();
        }

        public void Update()
        {
            UpdateResultsBar();
        }

        private void UpdateResultsBar()
        {
            var diceAreSpawned = diceRoller.AllDieIds.Count > 0;
            // Results are hidden only during the Rolling state; every other state counts as
            // settled.
            var diceAreNotMoving = !(diceRoller.CurrentState == DiceRollerStateCode.Rolling);

            DisplayObject.SetActive(diceAreSpawned && diceAreNotMoving);

            // Clear, Add and Process must run in this order each frame: the rules change the set
            // in place, so skipping the Clear would let last frame's adjusted counts build up
            // again.
            currentResultSet.Clear();
            currentResultSet.Add(diceRoller.CurrentDiceResultSet);
            resultRuleProcessor.Process(currentResultSet);

            foreach (var resultPresenter in resultPresenters)
            {
                // A type whose count is zero or below after the rules run is hidden; if one rule
                // cancels out failures, for example, that type's presenter disappears.
                var value = currentResultSet.GetValueFor(resultPresenter.ResultType);
                resultPresenter.SetValue(value);
                resultPresenter.SetActive(value > 0);
            }

            // The placeholder depends on the number of entries in the set, not on the visible
            // presenters, so an entry with a zero count still counts as a result.
            var hasNoResults = currentResultSet.Results.Count == 0;
            NoResultsObject.SetActive(hasNoResults);
        }

        public void OnClickResultButton(DieResultType resultType)
        {
            // Toggles the selection of every die that shows this result, the same as
            // MainScreenPresenter's handler for the same click.
            diceRoller.InvertDiceSelection(diceRoller.GetDieIdsWithResult(resultType));
        }

        public void OnSettingsChanged()
        {
            UpdateResultsBarVisibility();
            UpdateResultRuleProcessor();
        }

        private void PopulateResults()
        {
            foreach (var resultType in dieResultMetadataProvider.GetDieResultTypes())
            {
                var resultPresenter = resultPresenterFactory.Create(resultType, OnClickResultButton);
                resultPresenter.transform.SetParent(ContentTransform, false);

                resultPresenters.Add(resultPresenter);
                // Each presenter starts hidden and is first shown by the next Update if its count
                // is positive.
                resultPresenter.SetActive(false);
            }
        }

        private void UpdateResultsBarVisibility()
        {
            ResultsBarObject.SetActive(preferences.GetResultsAreVisible());
        }

        private void UpdateResultRuleProcessor()
        {
            // Each Genesys rule flag is copied from its own preference; the four calls do not
            // depend on each other.
            resultRuleProcessor.SetRuleIsActive(ResultRuleCode.GenesysAddFailureForDespair, preferences.GetGenesysAddFailureForDespair());
            resultRuleProcessor.SetRuleIsActive(ResultRuleCode.GenesysAddSuccessForTriumph, preferences.GetGenesysAddSuccessForTriumph());
            resultRuleProcessor.SetRuleIsActive(ResultRuleCode.GenesysSubtractFailures, preferences.GetGenesysSubtractFailures());
            resultRuleProcessor.SetRuleIsActive(ResultRuleCode.GenesysSubtractThreats, preferences.GetGenesysSubtractThreats());
        }
    }
}
