/*
 * Builds a ready dice roller. It instantiates the roller prefab, creates a die spawner for the
 * given id generator, a position solver from the config's solver settings and one instance of each
 * roller state. It then wires them into a DiceRollerContext that the facade receives through
 * Construct. The config, result calculator and spawn signals are shared by every roller this
 * factory makes, while each Create call supplies its own id generator and die repository.
 */
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Domain.Services;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public class DiceRollerFactory
    {
        private readonly DiceRollerFacade diceRollerPrefab;
        private readonly DiceRollerConfig diceRollerConfig;
        private readonly DieSpawnerFactory dieSpawnerFactory;
        private readonly DieResultCalculator dieResultCalculator;
        private readonly Signal<DieId> spawnedDieSignal;
        private readonly Signal<DieId> despawnedDieSignal;

        public DiceRollerFactory(DiceRollerFacade diceRollerPrefab, DiceRollerConfig diceRollerConfig, DieSpawnerFactory dieSpawnerFactory, DieResultCalculator dieResultCalculator, Signal<DieId> spawnedDieSignal, Signal<DieId> despawnedDieSignal)
        {
            this.diceRollerConfig = diceRollerConfig;
            this.dieSpawnerFactory = dieSpawnerFactory;
            this.dieResultCalculator = dieResultCalculator;
            this.spawnedDieSignal = spawnedDieSignal;
            this.despawnedDieSignal = despawnedDieSignal;
            this.diceRollerPrefab = diceRollerPrefab;
        }

        public DiceRollerFacade Create(Vector3 position, IdGenerator<DieId> dieIdGenerator, Repository<DieId, DieFacade> dieRepository)
        {
            DieSpawner dieSpawner = dieSpawnerFactory.Create(dieIdGenerator);

            DiceRollerFacade diceRoller = Object.Instantiate(diceRollerPrefab);

            DicePositionSolver positionSolver = new DicePositionSolver(diceRollerConfig.PositionSolverSettings);

            // The comparer matches codes by value and hashes them by their integer value; these
            // three codes are the only states a roller built here can enter.
            Dictionary<DiceRollerStateCode, DiceRollerState> stateDictionary = new Dictionary<DiceRollerStateCode, DiceRollerState>(new DiceRollerStateCodeComparer())
            {
                { DiceRollerStateCode.Aligning, new DiceRollerAligningState() },
                { DiceRollerStateCode.Rolling, new DiceRollerRollingState() },
                { DiceRollerStateCode.Lifting, new DiceRollerLiftingState() },
            };

            DiceRollerContext context = new DiceRollerContext(diceRollerConfig, stateDictionary, dieRepository, dieSpawner, dieResultCalculator, positionSolver, spawnedDieSignal, despawnedDieSignal);
            diceRoller.Construct(context);

            // Passing false keeps the spawner's local transform, so it moves with the roller; the
            // roller is then placed at position relative to its own parent.
            dieSpawner.transform.SetParent(diceRoller.transform, false);
            diceRoller.transform.localPosition = position;

            return diceRoller;
        }
    }
}
