using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Die
{
    public class DiePresenterSpawner : MonoBehaviour
    {
        private readonly Dictionary<DieType, Pool<DiePresenter, DiePresenterSpawnInfo>> pools = new Dictionary<DieType, Pool<DiePresenter, DiePresenterSpawnInfo>>();

        private Func<DieType, DiePresenter> createDiePresenter;

        public void Construct(Func<DieType, DiePresenter> createDiePresenter)
        {
            this.createDiePresenter = createDiePresenter;
        }

        public DiePresenter Spawn(DieType dieType, DieFacade die)
        {
            DiePresenterSpawnInfo spawnInfo = new DiePresenterSpawnInfo
            {
                Die = die
            };

            // The pool gives null when it is empty.
            return GetPool(dieType).Spawn(spawnInfo);
        }

        public void Despawn(DieType dieType, DiePresenter diePresenter)
        {
            GetPool(dieType).Despawn(diePresenter);
        }

        public void AddCapacity(DieType dieType, int count)
        {
            GetPool(dieType).AddCapacity(count);
        }

        private Pool<DiePresenter, DiePresenterSpawnInfo> GetPool(DieType dieType)
        {
            Pool<DiePresenter, DiePresenterSpawnInfo> pool;
            if (!pools.TryGetValue(dieType, out pool))
            {
                pool = new Pool<DiePresenter, DiePresenterSpawnInfo>(() => createDiePresenter(dieType), transform);
                pools.Add(dieType, pool);
            }

            return pool;
        }
    }
}
