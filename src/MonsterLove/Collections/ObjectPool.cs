/*
 * Each item sits in a container that holds its used flag. The list sets the search order for free
 * items, and the dictionary finds an item's container on release.
 */
using System;
using System.Collections.Generic;

namespace MonsterLove.Collections
{
    /// <summary>
    /// Hands out free items and makes a new one with the factory when every item is in use.
    /// </summary>
    public class ObjectPool<T>
    {
        private readonly Func<T> factory;
        private readonly List<ObjectPoolContainer<T>> containers = new List<ObjectPoolContainer<T>>();
        private readonly Dictionary<T, ObjectPoolContainer<T>> lookup = new Dictionary<T, ObjectPoolContainer<T>>();

        public ObjectPool(Func<T> factory, int initialSize)
        {
            this.factory = factory;
            for (int i = 0; i < initialSize; i++)
                CreateContainer();
        }

        private ObjectPoolContainer<T> CreateContainer()
        {
            var container = new ObjectPoolContainer<T>();
            container.Item = factory();
            containers.Add(container);
            // Items are dictionary keys, so the factory must return distinct items; a repeated
            // item would point its key at the newer container.
            lookup[container.Item] = container;
            return container;
        }

        public T GetItem()
        {
            // Linear search for the first unused container. When none is free a new one is made,
            // so the pool has no cap.
            var container = containers.Find(c => !c.Used) ?? CreateContainer();
            container.Consume();
            return container.Item;
        }

        public void ReleaseItem(T item)
        {
            // An item this pool never made throws KeyNotFoundException here.
            lookup[item].Release();
        }
    }
}
