using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Utility
{
    public class Pool<T, TSpawnInfo> where T : Component, ISpawnable<TSpawnInfo>
    {
        private readonly Func<T> createItem;
        private readonly Transform parent;
        private readonly Stack<T> availableItems = new Stack<T>();

        public Pool(Func<T> createItem, Transform parent)
        {
            this.createItem = createItem;
            this.parent = parent;
        }

        public int AvailableCount => availableItems.Count;

        public void AddCapacity(int count)
        {
            for (int i = 0; i < count; i++)
            {
                T item = createItem();
                item.transform.SetParent(parent, false);
                item.gameObject.SetActive(false);

                availableItems.Push(item);
            }
        }

        public T Spawn(TSpawnInfo spawnInfo)
        {
            if (availableItems.Count == 0)
            {
                // The pool is empty.
                return null;
            }

            T item = availableItems.Pop();
            item.OnSpawn(spawnInfo);

            return item;
        }

        public void Despawn(T item)
        {
            item.OnDespawn();
            availableItems.Push(item);
        }
    }
}
