/*
 * Keeps reusable components in a stack per key. AddCapacity creates items through createItem,
 * parents them under the pool's transform and deactivates them. Spawn pops an item and hands it
 * its spawn info, and Despawn runs OnDespawn and pushes the item back. The pool never creates
 * items on demand, so Spawn gives null once a key's stack is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Utility
{
    public class Pool<TKey, T, TSpawnInfo> where T : Component, ISpawnable<TSpawnInfo>
    {
        private readonly Func<TKey, T> createItem;
        private readonly Transform parent;
        private readonly Dictionary<TKey, Stack<T>> availableItems = new Dictionary<TKey, Stack<T>>();

        public Pool(Func<TKey, T> createItem, Transform parent)
        {
            this.createItem = createItem;
            this.parent = parent;
        }

        public bool IsEmpty(TKey key)
        {
            return GetAvailableItems(key).Count == 0;
        }

        public void AddCapacity(TKey key, int count)
        {
            for (int i = 0; i < count; i++)
            {
                T item = createItem(key);
                item.transform.SetParent(parent, false);
                item.gameObject.SetActive(false);

                // Being a stack, each key's store makes Spawn reuse the most recently returned
                // item first.
                GetAvailableItems(key).Push(item);
            }
        }

        public T Spawn(TKey key, TSpawnInfo spawnInfo)
        {
            if (IsEmpty(key))
            {
                // The pool is empty.
                return null;
            }

            // Spawn itself neither reactivates nor reparents the item; that is left to OnSpawn.
            T item = GetAvailableItems(key).Pop();
            item.OnSpawn(spawnInfo);

            return item;
        }

        public void Despawn(TKey key, T item)
        {
            // An item despawned twice is pushed twice, and two later spawns then return the same
            // item.
            item.OnDespawn();
            GetAvailableItems(key).Push(item);
        }

        private Stack<T> GetAvailableItems(TKey key)
        {
            Stack<T> items;
            if (!availableItems.TryGetValue(key, out items))
            {
                items = new Stack<T>();
                availableItems.Add(key, items);
            }

            return items;
        }
    }
}
