/*
 * Keeps the visible dice in step with the domain dice. When a domain die spawns, a DiePresenter is
 * taken from the spawner and registered under the die's id. When it despawns, the presenter leaves
 * the repository and the selection at once but stays in disappearingDice until its fade ends, and
 * only then goes back to the spawner. Update must run every frame (DiceRollerPresenter.LateUpdate
 * calls it) to release those finished dice. Selection lives both in two parallel lists and in each
 * presenter's IsSelected flag, and SelectDie and DeselectDie keep them in agreement.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Presentation.Die;
using Assets.DiceApp.Scripts.Utility;

namespace Assets.DiceApp.Scripts.Presentation.DiceRoller {
	public class DiePresenterManager {
		private readonly Repository<DieId, DieFacade> diceRepository;
		private readonly Repository<DieId, DiePresenter> diePresenterRepository;
		private readonly DiePresenterSpawner diePresenterSpawner;

		/// <summary>
		/// selectedDieIds and selectedDice hold the same dice in the same order; both are exposed
		/// through read-only live wrappers built in the constructor.
		/// </summary>
		private readonly List<DieId> selectedDieIds = new List<DieId>();
		private readonly List<DiePresenter> selectedDice = new List<DiePresenter>();
		private readonly List<DiePresenter> disappearingDice = new List<DiePresenter>();
		
		public DiePresenterManager(Repository<DieId, DieFacade> diceRepository,
			Repository<DieId, DiePresenter> diePresenterRepository,
			DiePresenterSpawner diePresenterSpawner) {
			this.diePresenterRepository = diePresenterRepository;
			this.diceRepository = diceRepository;
			this.diePresenterSpawner = diePresenterSpawner;

			SelectedDieIds = new ReadOnlyCollection<DieId>(selectedDieIds);
			SelectedDice = new ReadOnlyCollection<DiePresenter>(selectedDice);
		}
		
		public ReadOnlyCollection<DieId> AllDieIds {
			get { return diePresenterRepository.Ids; }
		}

		public ReadOnlyCollection<DiePresenter> AllDice {
			get { return diePresenterRepository.Entities; }
		}

		public ReadOnlyCollection<DieId> SelectedDieIds { get; private set; }
		public ReadOnlyCollection<DiePresenter> SelectedDice { get; private set; }

		public DiePresenter GetDie(DieId dieId) {
			return diePresenterRepository.GetEntity(dieId);
		}
		
		public void AddDie(DiePresenter diePresenter) {
			diePresenterRepository.Add(diePresenter.Id, diePresenter);
		}
		
		/// <summary>
		/// Deselects first because DeselectDie finds the die through the repository.
		/// </summary>
		public void RemoveDie(DiePresenter diePresenter) {
			DeselectDie(diePresenter.Id);
			diePresenterRepository.Remove(diePresenter.Id);
		}
		
		public void SelectDie(DieId dieId) {
			var die = GetDie(dieId);
			if (die == null || die.IsSelected) return;
			
			selectedDieIds.Add(dieId);
			selectedDice.Add(die);
			
			die.SetIsSelected(true);
		}
		
		public void DeselectDie(DieId dieId) {
			var die = GetDie(dieId);
			if (die == null || die.IsSelected == false) return;

			selectedDieIds.Remove(dieId);
			selectedDice.Remove(die);
				
			die.SetIsSelected(false);
		}
		
		public void OnSpawnedDie(DieId dieId) {
			var dieFacade = diceRepository.GetEntity(dieId);
			var diePresenter = diePresenterSpawner.Spawn(dieFacade.DieType, dieFacade);
			
			// If no dice were available, try spawning a die that was previously despawned.
			if (diePresenter == null) {
				// Frees the fading die of this type that has progressed furthest, so the spawner
				// has one to hand out.
				DespawnLastDisappearingDie(dieFacade.DieType);
				diePresenter = diePresenterSpawner.Spawn(dieFacade.DieType, dieFacade);
			}
		
			AddDie(diePresenter);
		}
		
		public void OnDespawnedDie(DieId dieId) {
			var die = GetDie(dieId);
			if (die != null) {
				RemoveDie(die);
			
				disappearingDice.Add(die);
				die.BeginDisappearing();
			}
		}
		
		/// <summary>
		/// Walks backwards because FinishDisappearingDie removes entries from this list, and the
		/// indices below the current one stay valid.
		/// </summary>
		public void Update() {
			for (int i = disappearingDice.Count - 1; i >= 0; i--) {
				var die = disappearingDice[i];
				if (die.IsFinishedDisappearing) {
					FinishDisappearingDie(die);
				}
			}
		}
		
		private void DespawnLastDisappearingDie(DieType dieType) {
			// Picks the largest DisappearingTime, which counts up from 0: with dice at 0.2 and 0.8
			// seconds, the 0.8 one is released.
			var die = disappearingDice.Where((disappearingDie) => disappearingDie.DieType == dieType).OrderBy((disappearingDie) => disappearingDie.DisappearingTime).Reverse().FirstOrDefault();
			if (die != null) {
				FinishDisappearingDie(die);
			}
		}

		private void FinishDisappearingDie(DiePresenter diePresenter) {
			disappearingDice.Remove(diePresenter);
			diePresenterSpawner.Despawn(diePresenter.DieType, diePresenter);
		}
		
		public void AddCapacity(DieType dieType, int capacity) {
			diePresenterSpawner.AddCapacity(dieType, capacity);
		}
	} 
}
