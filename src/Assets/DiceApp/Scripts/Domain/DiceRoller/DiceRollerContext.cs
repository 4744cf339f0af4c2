/*
 * Holds the shared data of one dice roller and carries out the die operations its states ask for.
 * The facade forwards each call to the current DiceRollerState, and the states call back here to
 * spawn, roll, settle and realign dice and to switch state through ChangeState. Dice live in the
 * repository keyed by DieId. Spawning and despawning go through the DieSpawner and announce each
 * change on the spawned and despawned signals. Explodability is derived from a die's result set by
 * the DieResultCalculator, and table layout comes from the DicePositionSolver.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Domain.Services;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public class DiceRollerContext
    {
        /// <summary>
        /// One shared state object per code; ChangeState looks states up here, so every code passed
        /// to it must be a key.
        /// </summary>
        private readonly Dictionary<DiceRollerStateCode, DiceRollerState> stateDictionary;
        private readonly DieSpawner dieSpawner;
        private readonly DieResultCalculator dieResultCalculator;
        private readonly DicePositionSolver positionSolver;

        private readonly Signal<DieId> spawnedDieSignal;
        private readonly Signal<DieId> despawnedDieSignal;
        private readonly Repository<DieId, DieFacade> dieRepository;

        public DiceRollerContext(DiceRollerConfig config, Dictionary<DiceRollerStateCode, DiceRollerState> stateDictionary, Repository<DieId, DieFacade> dieRepository, DieSpawner dieSpawner, DieResultCalculator dieResultCalculator, DicePositionSolver positionSolver, Signal<DieId> spawnedDieSignal, Signal<DieId> despawnedDieSignal)
        {
            Config = config;
            this.stateDictionary = stateDictionary;
            this.dieRepository = dieRepository;
            this.dieSpawner = dieSpawner;
            this.dieResultCalculator = dieResultCalculator;
            this.positionSolver = positionSolver;
            this.spawnedDieSignal = spawnedDieSignal;
            this.despawnedDieSignal = despawnedDieSignal;

            // A roller always starts Aligning; the dictionary must hold that key or the indexer
            // throws KeyNotFoundException.
            CurrentStateCode = DiceRollerStateCode.Aligning;
            CurrentState = this.stateDictionary[CurrentStateCode];
        }

        public DiceRollerConfig Config { get; set; }
        /// <summary>
        /// Elapsed seconds of the current throw; the rolling state's FixedUpdate advances it and
        /// compares it with Config.RollDuration.
        /// </summary>
        public float RollingTime { get; set; }

        public DiceRollerState CurrentState { get; private set; }
        public DiceRollerStateCode CurrentStateCode { get; private set; }

        /// <summary>
        /// The die being held while lifting; the lifting state sets it back to null when the lift
        /// ends.
        /// </summary>
        public DieFacade LiftedDie { get; set; }

        public ReadOnlyCollection<DieId> DieIds => dieRepository.Ids;

        public void ChangeState(DiceRollerStateCode stateCode)
        {
            CurrentStateCode = stateCode;
            CurrentState = stateDictionary[stateCode];
        }

        public DieFacade GetDie(DieId dieId)
        {
            return dieRepository.GetEntity(dieId);
        }

        public DieId SpawnDie(DieType dieType, Vector3 position, Quaternion rotation)
        {
            DieFacade spawnedDie = dieSpawner.Spawn(dieType, position, rotation);
            // A null from the spawner means no die exists, so callers get DieId.Nothing and
            // nothing is registered or signalled.
            if (spawnedDie == null)
            {
                // No die has been spawned.
                return DieId.Nothing;
            }

            // Explodability is decided from the new die's current face result before the die is
            // registered or announced.
            spawnedDie.SetIsExplodable(dieResultCalculator.IsExplodable(spawnedDie.GetResultSet()));

            // The die is added to the repository before the signal fires, so listeners can already
            // look it up by the id they receive.
            dieRepository.Add(spawnedDie.Id, spawnedDie);

            spawnedDieSignal.Fire(spawnedDie.Id);

            return spawnedDie.Id;
        }

        public void DespawnDie(DieId dieId)
        {
            DieFacade die = GetDie(dieId);
            // When the repository returns null for the id, nothing is despawned, removed or
            // signalled.
            if (die != null)
            {
                dieSpawner.Despawn(die.DieType, die);

                // Removal comes after the despawn and before the signal, so listeners no longer
                // find the id in DieIds.
                dieRepository.Remove(dieId);

                despawnedDieSignal.Fire(die.Id);
            }
        }

        public void ModifyResult(DieId dieId, int resultFace)
        {
            DieFacade die = GetDie(dieId);

            // The die turns to show resultFace over ResolvingDuration; explodability is then
            // recomputed from the new face, so a modified die can gain or lose the right to
            // explode.
            die.ModifyResult(resultFace, Config.ResolvingDuration, DieAligningMode.Linear);
            die.SetIsExplodable(dieResultCalculator.IsExplodable(die.GetResultSet()));
        }

        public void ExplodeAndRollDie(DieId dieId)
        {
            DieFacade die = GetDie(dieId);

            // Only a resting (Aligning) die that is still explodable spawns a new die; its flag is
            // cleared first, so it explodes at most once until a later result makes it explodable
            // again.
            if (die.CurrentState == DieStateCode.Aligning && die.IsExplodable)
            {
                die.SetIsExplodable(false);

                // The new die of the same type appears one unit above the original with a random
                // orientation and is thrown at once; if the spawner yields DieId.Nothing, no roll
                // happens.
                Vector3 spawnPosition = die.Position + (Vector3.up * 1f);
                Quaternion spawnRotation = Random.rotationUniform;

                DieId spawnDieId = SpawnDie(die.DieType, spawnPosition, spawnRotation);

                if (spawnDieId != DieId.Nothing)
                {
                    RollDie(spawnDieId);
                }
            }
        }

        public void RollDie(DieId dieId)
        {
            DieFacade die = GetDie(dieId);
            // Dice whose CanRoll refuses are left untouched, so rolling a mixed set silently skips
            // them.
            if (!die.CanRoll())
            {
                return;
            }

            // Keeps the die's horizontal place and lifts it to ThrowStartingHeight: a die at (2,
            // 0.5, 3) with height 4 starts from (2, 4, 3).
            Vector3 position = Vector3.ProjectOnPlane(die.Position, Vector3.up) + (Vector3.up * Config.ThrowStartingHeight);
            Quaternion rotation = Random.rotationUniform;
            // Velocity is a random horizontal direction scaled to ThrowHorizontalSpeed, plus a
            // fixed upward ThrowVerticalSpeed; the spin has a random axis and magnitude
            // ThrowAngularSpeed.
            Vector3 velocity = Vector3.ProjectOnPlane(Random.onUnitSphere, Vector3.up).normalized * Config.ThrowHorizontalSpeed + Vector3.up * Config.ThrowVerticalSpeed;
            Vector3 angularVelocity = Random.onUnitSphere * Config.ThrowAngularSpeed;

            die.Roll(position, rotation, velocity, angularVelocity);
        }

        public void EndRollingDie(DieId dieId)
        {
            DieFacade die = GetDie(dieId);

            // Only dice still Rolling are settled: they align in place over ResolvingDuration, and
            // here the explodable flag is only ever raised, never cleared.
            if (die.CurrentState == DieStateCode.Rolling)
            {
                die.EndRolling(die.Position, Config.ResolvingDuration, DieAligningMode.Linear);

                if (dieResultCalculator.IsExplodable(die.GetResultSet()))
                {
                    die.SetIsExplodable(true);
                }
            }
        }

        public void RealignAllDiceResolving()
        {
            // Used after a roll: dice slide linearly over ResolvingDuration.
            RealignAllDice(Config.ResolvingDuration, DieAligningMode.Linear);
        }

        public void RealignAllDiceFalling()
        {
            // Used after a lift: dice fall with a quadratic ease over FallingDuration.
            RealignAllDice(Config.FallingDuration, DieAligningMode.Accelerating);
        }

        public void AddCapacity(DieType dieType, int capacity)
        {
            dieSpawner.AddCapacity(dieType, capacity);
        }

        private void RealignAllDice(float duration, DieAligningMode mode)
        {
            IList<DieFacade> dice = dieRepository.Entities;
            // Every die's position, whatever its state, goes to the solver, but only Aligning dice
            // are moved; the solver's positions are read by the same index as the dice list.
            List<Vector3> dicePositions = dice.Select(die => die.Position).ToList();

            var solution = positionSolver.Solve(dicePositions);
            List<Vector3> adjustedPositions = solution.Positions;

            for (int i = 0; i < dice.Count; i++)
            {
                DieFacade die = dice[i];

                if (die.CurrentState == DieStateCode.Aligning)
                {
                    die.Realign(adjustedPositions[i], duration, mode);
                }
            }
        }
    }
}
