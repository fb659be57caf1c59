/*
 * Reports whether a sampled value has changed within the last N samples and calls onStop once when
 * it settles. Check pushes the sample into a CircularBuffer and compares every buffered value with
 * it. Movement ends only when all N slots equal the latest sample.
 */
namespace FennoRo.Map
{
    using System;
    using UnityEngine;

    internal class MoveManager<T>
    {
        private const int ThreasholdFrames = 5;

        private Action<T> _onStop;

        private CircularBuffer<T> _prevPosition;

        private bool _isMoving;

        public MoveManager(Action<T> onStop, int threasholdFrames, T initialValue)
        {
            this._onStop = onStop;
            this._prevPosition = new CircularBuffer<T>(threasholdFrames, initialValue);
        }

        public bool Check(T current)
        {
            this._prevPosition.Add(current);

            var isMoving = false;
            foreach (var pos in this._prevPosition.Items)
            {
                if (!pos.Equals(current))
                {
                    isMoving = true;
                    break;
                }
            }

            // Fires only on a change from moving to still, so a value that never changes never
            // triggers onStop.
            if (this._isMoving && !isMoving)
            {
                this._onStop(current);
            }

            this._isMoving = isMoving;
            return this._isMoving;
        }
    }
}
