/*
 * Scene component that hands out pooled dice by type. Construct must run first; it creates a pool
 * that builds dice with the given function under this transform. Spawn gives each die a new id and
 * pose, and capacity for each type is added with explicit calls.
 */
using System;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieSpawner : MonoBehaviour
    {
        private IdGenerator<DieId> dieIdGenerator;
        private Pool<DieType, DieFacade, DieSpawnInfo> pool;

        public void Construct(IdGenerator<DieId> dieIdGenerator, Func<DieType, DieFacade> createDie)
        {
            this.dieIdGenerator = dieIdGenerator;
            this.pool = new Pool<DieType, DieFacade, DieSpawnInfo>(createDie, transform);
        }

        public DieFacade Spawn(DieType dieType, Vector3 position, Quaternion rotation)
        {
            // When the pool has no free die of this type, Spawn returns null and no id is used up.
            if (pool.IsEmpty(dieType))
            {
                return null;
            }

            DieSpawnInfo spawnInfo = new DieSpawnInfo
            {
                Id = dieIdGenerator.Next(),
                Position = position,
                Rotation = rotation
            };

            return pool.Spawn(dieType, spawnInfo);
        }

        public void Despawn(DieType dieType, DieFacade die)
        {
            pool.Despawn(dieType, die);
        }

        public void AddCapacity(DieType dieType, int count)
        {
            pool.AddCapacity(dieType, count);
        }
    }
}
