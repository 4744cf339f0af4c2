/*
 * Scene component that wraps a pool keyed by die type, so die presenters can be handed out and
 * returned instead of created each time. Construct must run first: it builds the pool under this
 * object's transform, and Spawn, Despawn and AddCapacity throw on the null pool until then. Spawn
 * packs the die into spawn info that reaches the presenter's OnSpawn.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Utility;
using System;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Die
{
    public class DiePresenterSpawner : MonoBehaviour
    {
        private Pool<DieType, DiePresenter, DiePresenterSpawnInfo> pool;

        public void Construct(Func<DieType, DiePresenter> createDiePresenter)
        {
            this.pool = new Pool<DieType, DiePresenter, DiePresenterSpawnInfo>(createDiePresenter, transform);
        }

        public DiePresenter Spawn(DieType dieType, DieFacade die)
        {
            DiePresenterSpawnInfo spawnInfo = new DiePresenterSpawnInfo
            {
                Die = die
            };

            // The pool gives null when it is empty.
            return pool.Spawn(dieType, spawnInfo);
        }

        public void Despawn(DieType dieType, DiePresenter diePresenter)
        {
            pool.Despawn(dieType, diePresenter);
        }

        public void AddCapacity(DieType dieType, int count)
        {
            pool.AddCapacity(dieType, count);
        }
    }
}
