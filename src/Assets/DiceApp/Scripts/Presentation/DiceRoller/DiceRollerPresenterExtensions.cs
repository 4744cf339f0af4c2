/*
 * Convenience operations built only on DiceRollerPresenter's public members: batch and toggle
 * selection, plus queries that filter AllDieIds by result type or die type. The selection helpers
 * call the presenter's SelectDie and DeselectDie once per id, so each changed die plays its own
 * sound and triggers a snapshot refresh.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Die;
using Assets.DiceApp.Scripts.Presentation.MainScreen;
using Assets.DiceApp.Scripts.Utility;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.DiceApp.Scripts.Presentation.DiceRoller {
	public static class DiceRollerPresenterExtensions {
		/// <summary>
		/// An unknown id counts as not selected.
		/// </summary>
		public static bool IsDieSelected(this DiceRollerPresenter diceRoller, DieId dieId) {
			var die = diceRoller.GetDie(dieId);
			return die != null && die.IsSelected;
		}
		
		public static DieType GetDieType(this DiceRollerPresenter diceRoller, DieId dieId) {
			var die = diceRoller.GetDie(dieId);
			// Returns DieType.None when the id has no die.
			return die != null ? die.DieType : DieType.None;
		}
		
		public static void SelectDice(this DiceRollerPresenter diceRoller, IEnumerable<DieId> dieIds) {
			foreach (var dieId in dieIds) {
				diceRoller.SelectDie(dieId);
			}
		}
		
		/// <summary>
		/// The ids must not be the presenter's live SelectedDieIds, since each deselection removes
		/// an entry from that list during the loop.
		/// </summary>
		public static void DeselectDice(this DiceRollerPresenter diceRoller, IEnumerable<DieId> dieIds) {
			foreach (var dieId in dieIds) {
				diceRoller.DeselectDie(dieId);
			}
		}
		
		/// <summary>
		/// Walks AllDieIds, which deselection does not change; unselected dice return early without
		/// a sound.
		/// </summary>
		public static void DeselectAllDice(this DiceRollerPresenter diceRoller) {
			diceRoller.DeselectDice(diceRoller.AllDieIds);
		}
		
		public static void InvertDieSelection(this DiceRollerPresenter diceRoller, DieId dieId) {
			if (diceRoller.IsDieSelected(dieId)) {
				diceRoller.DeselectDie(dieId);
			} else {
				diceRoller.SelectDie(dieId);
			}
		}
		
		public static void InvertDiceSelection(this DiceRollerPresenter diceRoller, IEnumerable<DieId> dieIds) {
			foreach (var dieId in dieIds) {
				diceRoller.InvertDieSelection(dieId);
			}
		}
		
		/// <summary>
		/// Keeps a die when any one of its results has the given type; for example, a die with
		/// results [A, B] matches a query for B.
		/// </summary>
		public static List<DieId> GetDieIdsWithResult(this DiceRollerPresenter diceRoller, DieResultType resultType) {
			return diceRoller.AllDieIds.Where((dieId) => {
				return diceRoller.GetResultSetFor(dieId).Results.Any((result) => result.Type == resultType);	
			}).ToList();
		}

		/// <summary>
		/// The given die is included in its own result, since its type matches itself.
		/// </summary>
		public static List<DieId> GetDieIdsOfSameType(this DiceRollerPresenter diceRoller, DieId dieId) {
			var die = diceRoller.GetDie(dieId);
			return diceRoller.AllDieIds.Where((otherDieId) => {
				return diceRoller.GetDie(otherDieId).DieType == die.DieType;
			}).ToList();
		}

		public static List<DieId> GetDieIdsWithType(this DiceRollerPresenter diceRoller, DieType dieType) {
			return diceRoller.AllDieIds.Where((dieId) => {
				return diceRoller.GetDie(dieId).DieType == dieType;
			}).ToList();
		}
		
		/// <summary>
		/// Makes the same choice as CurrentDieIds; the returned collection is live, not a copy.
		/// </summary>
		public static IEnumerable<DieId> GetSelectedDieIdsOrAllDieIds(this DiceRollerPresenter diceRoller) {
			return (diceRoller.SelectedDieIds.Count > 0) ? diceRoller.SelectedDieIds : diceRoller.AllDieIds;
		}
	}
}
