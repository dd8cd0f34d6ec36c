/*
 * Hands out objects from a fixed ring of preallocated instances and creates the whole ring on the
 * first obtain. obtain advances a shared index with Interlocked and returns the slot at that index
 * mod the ring size. After objectNumber calls, the same instances come round again, and recycle
 * steps the index back by one.
 */
using System;
using System.Threading;

namespace FenroRa
{
    public class ObjectBuffer<T> where T: new()
    {
        private readonly int objectNumber;
        private T[] objects;
        private int index;
        public ObjectBuffer(int number)
        {
            objectNumber = number;
        }

		private void clear()
		{
            objects = null;
		}

        private void initObjectArray()
        {
            Interlocked.Exchange(ref index, 0);
            objects = new T[objectNumber];
            try
            {
                for (int i = 0; i < objectNumber; i++)
                {
                    objects[i] = new T();
                }
            }
            catch (Exception)
            {
                
            }
        }

        public void recycle()
        {
			Interlocked.Decrement(ref index);
        }

        public T obtain()
        {
            try
            {
                Interlocked.Increment(ref index);
                return objects[index % objectNumber];
            }
            catch (NullReferenceException)
            {
                // objects is null until the first obtain, which ends up here. This fills the ring
                // and then retries the call.
                initObjectArray();
				return obtain();
            }
        }
    }
}
