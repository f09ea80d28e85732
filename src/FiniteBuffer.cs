using System.Collections.Generic;

namespace Flowgorithm
{
    /// <summary>
    /// A history of at most Capacity items, oldest first. Adding to a full buffer drops the oldest
    /// item (index 0) before appending.
    /// </summary>
    internal class FiniteBuffer
    {
        private readonly List<object> items;
        private readonly int capacity;

        public FiniteBuffer(int capacity)
        {
            this.capacity = capacity;
            items = new List<object>(capacity);
        }

        public int Capacity
        {
            get { return capacity; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(object item)
        {
            if (items.Count >= capacity)
                items.RemoveAt(0);
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}
