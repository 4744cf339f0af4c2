/*
 * Unity component that turns user actions on dice into calls on a DiceRollerFacade, which holds
 * the rolling rules, and a DiePresenterManager, which holds the visible dice and the selection.
 * Each action first asks the facade's matching Can* guard. On refusal it fires
 * diceRollerFailedSignal with a failure code and returns with no side effects; otherwise it plays
 * a sound and forwards the call. Two cached result sets, one for all dice and one for the selected
 * dice, are recopied from the facade after most actions and again every LateUpdate. Construct must
 * be called before any other member, since every property and action goes through the fields it
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DiceRoller;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Die;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.DiceRoller
{
    public class DiceRollerPresenter : MonoBehaviour
    {
        [EnumMenu]
        public SoundCode AddDieSound;

        [EnumMenu]
        public SoundCode RemoveDieSound;
        
        [EnumMenu]
        public SoundCode RollDiceSound;
        
        [EnumMenu]
        public SoundCode SelectDieSound;

        [EnumMenu]
        public SoundCode DeselectDieSound;

        [EnumMenu]
        public SoundCode ExplodeDiceSound;

        private DiceRollerFacade diceRoller;
        private DiePresenterManager diceManager;
        private AudioPlayer audioPlayer;
        private Signal<DiceRollerFailureCode> diceRollerFailedSignal;
        /// <summary>
        /// Refilled in place by UpdateDiceResultSets, while the instance itself never changes, so a
        /// reference taken from AllDiceResultSet keeps showing the latest contents.
        /// </summary>
        private readonly DieResultSet allDiceResultSet = new DieResultSet();
        private readonly DieResultSet selectedDiceResultSet = new DieResultSet();

        /// <summary>
        /// Every delegating member dereferences these fields, so this must run first.
        /// </summary>
        public void Construct(DiceRollerFacade diceRoller, DiePresenterManager diePresenterManager, 
            AudioPlayer audioPlayer, Signal<DiceRollerFailureCode> diceRollerFailedSignal)
        {
            this.diceRoller = diceRoller;
            this.diceManager = diePresenterManager;
            this.audioPlayer = audioPlayer;
            this.diceRollerFailedSignal = diceRollerFailedSignal;
        }

        public int MaxDiceCount => diceRoller.MaxDiceCount;

        public DiceRollerStateCode CurrentState => diceRoller.CurrentState;

        public ReadOnlyCollection<DieId> AllDieIds => diceManager.AllDieIds;

        public ReadOnlyCollection<DiePresenter> AllDice => diceManager.AllDice;

        public ReadOnlyCollection<DieId> SelectedDieIds => diceManager.SelectedDieIds;

        public ReadOnlyCollection<DiePresenter> SelectedDice => diceManager.SelectedDice;

        /// <summary>
        /// Selection takes priority: with 4 dice of which 1 is selected, this returns that single
        /// id; with none selected, it returns all 4.
        /// </summary>
        public ReadOnlyCollection<DieId> CurrentDieIds => SelectedDieIds.Count > 0 ? SelectedDieIds : AllDieIds;

        public ReadOnlyCollection<DiePresenter> CurrentDice => SelectedDice.Count > 0 ? SelectedDice : AllDice;

        public IReadOnlyDieResultSet AllDiceResultSet => allDiceResultSet;

        public IReadOnlyDieResultSet SelectedDiceResultSet => selectedDiceResultSet;

        public IReadOnlyDieResultSet CurrentDiceResultSet => SelectedDice.Count > 0 ? SelectedDiceResultSet : AllDiceResultSet;
        
        public IReadOnlyDieResultSet GetResultSetFor(DieId dieId)
        {
            return diceRoller.GetResultSetFor(dieId);
        }
        
        public void CopyResultSetsFor(IList<DieId> dieIds, DieResultSet output)
        {
            diceRoller.CopyResultSetsFor(dieIds, output);
        }

        public DiePresenter GetDie(DieId dieId)
        {
            return diceManager.GetDie(dieId);
        }

        public bool CanSpawnDie()
        {
            return diceRoller.CanSpawnDie();
        }

        public bool CanDespawnDie()
        {
            return diceRoller.CanDespawnDie();
        }

        public bool CanModifyResult()
        {
            return diceRoller.CanModifyResult();
        }

        public bool CanRollDice()
        {
            return diceRoller.CanRollDice();
        }

        public bool CanExplodeAndRollDice()
        {
            return diceRoller.CanExplodeAndRollDice();
        }

        public bool CanEndRolling()
        {
            return diceRoller.CanEndRolling();
        }

        public bool CanLiftDie()
        {
            return diceRoller.CanLiftDie();
        }

        public bool CanEndLifting()
        {
            return diceRoller.CanEndLifting();
        }

        /// <summary>
        /// Advances the dice that are fading out, then recopies both result sets every frame. The
        /// snapshots therefore also follow changes not made through this class's action methods,
        /// including after Explode, which does not refresh them itself.
        /// </summary>
        public void LateUpdate()
        {
            diceManager.Update();
            UpdateDiceResultSets();
        }

        /// <summary>
        /// Both checks run before anything spawns, and the capacity check counts the whole batch,
        /// so a batch larger than the remaining room is refused as a whole rather than partly
        /// spawned. dieTypes is enumerated twice, by Count and by the loop, so a lazily built
        /// sequence is evaluated twice.
        /// </summary>
        public void SpawnDice(IEnumerable<DieType> dieTypes)
        {
            if (!diceRoller.CanSpawnDie())
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.InvalidState);
                return;
            }
            
            if (!diceRoller.HasAvailableDice(dieTypes.Count()))
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.DiceLimitReached);
                return;
            }

            foreach (var dieType in dieTypes)
            {
                audioPlayer.PlaySound(AddDieSound);
                // Drops each die from height 1.5 at a random x and z in [-2, 2] with a random
                // orientation, for example at (1.3, 1.5, -0.7).
                var position = new Vector3(UnityEngine.Random.Range(-2f, 2f), 1.5f, UnityEngine.Random.Range(-2f, 2f));
                var rotation = UnityEngine.Random.rotationUniform;
                diceRoller.SpawnDie(dieType, position, rotation);
            }
            
            UpdateDiceResultSets();
        }

        public void DespawnDice()
        {
            if (!diceRoller.CanDespawnDie())
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.InvalidState);
                return;
            }

            // Copied with ToList because SelectedDieIds is a live view of the manager's selection
            // list. DeselectDie inside the loop would otherwise change the list being enumerated
            // and throw.
            var dieIds = this.GetSelectedDieIdsOrAllDieIds().ToList();
            foreach (var dieId in dieIds)
            {
                audioPlayer.PlaySound(RemoveDieSound);
                // Deselects before despawning so that no despawned id stays in the selection
                // lists.
                diceManager.DeselectDie(dieId);
                diceRoller.DespawnDie(dieId);
            }
            
            UpdateDiceResultSets();
        }

        public void Roll()
        {
            if (!diceRoller.CanRollDice())
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.InvalidState);
                return;
            }

            audioPlayer.PlaySound(RollDiceSound);
            // Rolls the selection if there is one, otherwise every die; the live collection is
            // passed, not a copy.
            diceRoller.RollDice(this.GetSelectedDieIdsOrAllDieIds());
            
            UpdateDiceResultSets();
        }

        public void EndRolling()
        {
            if (!diceRoller.CanEndRolling())
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.InvalidState);
                return;
            }
            
            diceRoller.EndRolling();
            
            UpdateDiceResultSets();
        }

        public void Explode()
        {
            // Only selected dice are exploded. The ids are copied first because the loop below
            // deselects them, which empties the live selection list before ExplodeAndRollDice
            // receives the ids.
            var dieIds = diceManager.SelectedDieIds.ToList();

            if (!diceRoller.CanExplodeAndRollDice())
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.InvalidState);
                return;
            }
            
            if (!diceRoller.AreDiceExplodable(dieIds))
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.DiceAreNotExplodable);
                return;
            }
            
            // Room is required for as many dice as are selected.
            if (!diceRoller.HasAvailableDice(dieIds.Count))
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.DiceLimitReached);
                return;
            }

            audioPlayer.PlaySound(ExplodeDiceSound);
            audioPlayer.PlaySound(RollDiceSound);

            foreach (var dieId in dieIds)
            {
                diceManager.DeselectDie(dieId);
            }
            
            diceRoller.ExplodeAndRollDice(dieIds);
        }

        public void LiftDie(DieId dieId, Vector3 position)
        {
            if (!diceRoller.CanLiftDie())
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.InvalidState);
                return;
            }
            
            diceRoller.LiftDie(dieId, position);
        }

        public void EndLifting()
        {
            if (!diceRoller.CanEndLifting())
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.InvalidState);
                return;
            }
            
            diceRoller.EndLifting();
        }

        /// <summary>
        /// Writes the same resultFace to every selected die; the same-type check ensures that one
        /// face index is applied only to dice of a single type.
        /// </summary>
        public void ModifyResults(int resultFace)
        {
            if (!diceRoller.CanModifyResult())
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.InvalidState);
                return;
            }
            
            if (!diceRoller.AreDiceSameType(diceManager.SelectedDieIds))
            {
                diceRollerFailedSignal.Fire(DiceRollerFailureCode.DiceAreNotSameType);
                return;
            }

            foreach (var dieId in diceManager.SelectedDieIds)
            {
                diceRoller.ModifyResult(dieId, resultFace);
            }
            
            UpdateDiceResultSets();
        }

        /// <summary>
        /// Returns silently for an unknown id or an already selected die, so no sound plays and the
        /// snapshots are not recopied for a no-op.
        /// </summary>
        public void SelectDie(DieId dieId)
        {
            var die = diceManager.GetDie(dieId);
            if (die == null || die.IsSelected)
            {
                return;
            }
            
            audioPlayer.PlaySound(SelectDieSound);
            diceManager.SelectDie(dieId);
            UpdateDiceResultSets();
        }

        public void DeselectDie(DieId dieId)
        {
            var die = GetDie(dieId);
            if (die == null || !die.IsSelected)
            {
                return;
            }
            
            audioPlayer.PlaySound(DeselectDieSound);
            diceManager.DeselectDie(dieId);
            UpdateDiceResultSets();
        }

        /// <summary>
        /// Called when the domain side has spawned a die. The manager creates its visible
        /// counterpart, and the snapshots are recopied so the new die appears in AllDiceResultSet
        /// at once.
        /// </summary>
        public void OnSpawnedDie(DieId dieId)
        {
            diceManager.OnSpawnedDie(dieId);
            UpdateDiceResultSets();
        }
        
        public void OnDespawnedDie(DieId dieId)
        {
            diceManager.OnDespawnedDie(dieId);
            UpdateDiceResultSets();
        }

        /// <summary>
        /// Grows the presenter pool and the facade's limit for the type by the same amount, so the
        /// pool of visual dice grows along with the number of domain dice allowed.
        /// </summary>
        public void AddCapacity(DieType dieType, int capacity)
        {
            diceManager.AddCapacity(dieType, capacity);
            diceRoller.AddCapacity(dieType, capacity);
        }

        /// <summary>
        /// Refills both cached sets from the facade using the manager's current id lists.
        /// </summary>
        private void UpdateDiceResultSets()
        {
            diceRoller.CopyResultSetsFor(AllDieIds, allDiceResultSet);
            diceRoller.CopyResultSetsFor(SelectedDieIds, selectedDiceResultSet);
        }
    }
}
