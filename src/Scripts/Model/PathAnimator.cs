/*
 * Moves an animation target along a polyline by a fixed step each frame. PathUpdater expands each
 * pair of consecutive path nodes into evenly spaced points. CreateCoroutine yields once per point
 * after setting the target's position and facing. When the path ends, it disposes the target if
 * the target is still alive.
 */
using System.Collections;
using System.Collections.Generic;

namespace FennoRo.Models
{

    public class PathAnimator
    {

        public static IEnumerator CreateCoroutine(IAnimationObject target, double speed, Vector[] path)
        {
            var updater = PathUpdater(path, speed);

            var prev = new Vector(0, 0);

            foreach (var p in updater)
            {
                if (!target.IsAlive)
                {
                    break;
                }

                // Facing is judged against the previous point, which starts at the origin, so the
                // first step's direction is measured from (0,0). isUp is true when Y decreases.
                var isRight = (prev.X < p.X);
                var isUp = (prev.Y > p.Y);

                target.SetPosition((float)p.X, (float)p.Y);
                target.SetDirection(isRight, isUp);

                prev = p;

                yield return null;
            }

            if (target.IsAlive)
            {
                target.Dispose();
            }
        }

        /// <summary>
        /// n is distance divided by speed, truncated. Distance 10 at speed 3 gives 3 steps that
        /// stop at 9 units, short of end. A segment shorter than one step, including a zero-length
        /// one, yields no points.
        /// </summary>
        private static IEnumerable<Vector> PathUpdater(Vector start, Vector end, double speed)
        {
            var p = start;

            var direction = (end - p);
            var distance = direction.Abs;

            direction = direction.Normalize();

            var n = (int)(distance / speed);

            var v = speed * direction;

            for (var i = 0; i < n; ++i)
            {
                p += v;
                yield return p;
            }
        }

        private static IEnumerable<Vector> PathUpdater(Vector[] path, double speed)
        {
            // The first node only sets prev. Points begin one step after each node, so the start
            // node itself is never yielded.
            Vector prev = null;

            foreach (var node in path)
            {
                if (prev != null)
                {
                    foreach (var p in PathUpdater(prev, node, speed))
                    {
                        yield return p;
                    }
                }

                prev = node;
            }
        }

    }
}
