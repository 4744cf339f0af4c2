/*
 * Stores entities by ID in two parallel lists that Add and Remove keep in step, index for index,
 * and exposes read-only views of both in insertion order. Lookups scan linearly. Duplicate IDs are
 * allowed, but Remove and GetEntity act only on the first match; a missing ID gives default, which
 * is null for reference types.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Assets.DiceApp.Scripts.Utility
{
    public class Repository<TId, TEntity>
    {
        private readonly List<TId> ids = new List<TId>();
        private readonly List<TEntity> entities = new List<TEntity>();

        public Repository()
        {
            // The views wrap the live lists, so they show later changes without being rebuilt.
            Ids = new ReadOnlyCollection<TId>(ids);
            Entities = new ReadOnlyCollection<TEntity>(entities);
        }

        public ReadOnlyCollection<TId> Ids { get; private set; }
        public ReadOnlyCollection<TEntity> Entities { get; private set; }

        public void Add(TId id, TEntity entity)
        {
            ids.Add(id);
            entities.Add(entity);
        }

        public void Remove(TId id)
        {
            int index = ids.IndexOf(id);
            if (index >= 0)
            {
                ids.RemoveAt(index);
                entities.RemoveAt(index);
            }
        }

        public TEntity GetEntity(TId id)
        {
            int index = ids.IndexOf(id);
            return index >= 0 ? entities[index] : default(TEntity);
        }
    }
}
