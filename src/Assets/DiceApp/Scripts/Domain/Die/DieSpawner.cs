using System;
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieSpawner : MonoBehaviour
    {
        private readonly Dictionary<DieType, Pool<DieFacade, DieSpawnInfo>> pools = new Dictionary<DieType, Pool<DieFacade, DieSpawnInfo>>();

        private IdGenerator<DieId> dieIdGenerator;
        private Func<DieType, DieFacade> createDie;

        public void Construct(IdGenerator<DieId> dieIdGenerator, Func<DieType, DieFacade> createDie)
        {
            this.dieIdGenerator = dieIdGenerator;
            this.createDie = createDie;
        }

        public DieFacade Spawn(DieType dieType, Vector3 position, Quaternion rotation)
        {
            Pool<DieFacade, DieSpawnInfo> pool = GetPool(dieType);
            if (pool.AvailableCount == 0)
            {
                return null;
            }

            DieSpawnInfo spawnInfo = new DieSpawnInfo
            {
                Id = dieIdGenerator.Next(),
                Position = position,
                Rotation = rotation
            };

            return pool.Spawn(spawnInfo);
        }

        public void Despawn(DieType dieType, DieFacade die)
        {
            GetPool(dieType).Despawn(die);
        }

        public void AddCapacity(DieType dieType, int count)
        {
            GetPool(dieType).AddCapacity(count);
        }

        private Pool<DieFacade, DieSpawnInfo> GetPool(DieType dieType)
        {
            Pool<DieFacade, DieSpawnInfo> pool;
            if (!pools.TryGetValue(dieType, out pool))
            {
                pool = new Pool<DieFacade, DieSpawnInfo>(() => createDie(dieType), transform);
                pools.Add(dieType, pool);
            }

            return pool;
        }
    }
}
