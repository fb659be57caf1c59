/*
 * A fixed-size ring of the last N values, used by MoveManager to remember recent samples. Add
 * overwrites the oldest slot and makes it current, and Items walks every slot once, starting from
 * the current one.
 */
namespace FennoRo.Map
{
    using System.Collections.Generic;

    internal struct CircularBuffer<T>
    {
        private T[] buf;

        private int currentIndex;

        public CircularBuffer(int size, T initValue)
        {
            // Starts one before slot 0, so the first Add writes slot 0, and until then every slot
            // holds initValue.
            this.currentIndex = size - 1;
            this.buf = new T[size];
            for (var i = 0; i < size; i++)
            {
                this.buf[i] = initValue;
            }
        }


        public void Add(T x)
        {
            this.currentIndex += 1;

            // Wraps to slot 0 after the last slot, so with size 3 successive Adds write slots 0,
            // 1, 2, 0.
            if (this.currentIndex >= this.buf.Length)
            {
                this.currentIndex = 0;
            }

            this.buf[this.currentIndex] = x;
        }

        public T Current
        {
            get
            {
                return this.buf[this.currentIndex];
            }
        }

        public IEnumerable<T> Items
        {
            get
            {
                for (var i = this.currentIndex; i < this.buf.Length; i++)
                {
                    yield return this.buf[i];
                }
                for (var i = 0; i < this.currentIndex; i++)
                {
                    yield return this.buf[i];
                }
            }
        }
    }
}
