/*
 * Keeps log entries in the order they were added and caps their number at BufferMax by dropping
 * the oldest on each Add.
 */
using System.Collections;

namespace Flowgorithm.Log
{
	public class List
	{
        private ArrayList items = null;
		public int BufferMax;

		public List()
		{
			items = new ArrayList();
			BufferMax = 1000;
		}

        public int Add(Item Item)
        {
            items.Add(Item);
            if (items.Count > BufferMax)
            {
                // Trims from the front: with BufferMax 1000 and 1001 items, the first is dropped
                // and Add returns 999. Lowering BufferMax only takes effect on the next Add.
                items.RemoveRange(0, items.Count - BufferMax);
            }
            return items.Count - 1;
        }

        public int Count { get { return items.Count; } }

		public void Clear()
		{
			items.Clear();
		}

		public Item this[int index]
		{
			get
			{
                return items[index] as Item;
			}
			set
			{
				items[index] = value;
			}
		}
	}
}
