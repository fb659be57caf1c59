/*
 * Immutable 2D vector of doubles, with length, normalization, addition, subtraction and scalar
 * multiplication as used by PathAnimator. Every operation returns a new instance.
 */
using System;

namespace FennoRo.Models
{
    public class Vector
    {

        private readonly double _x;
        private readonly double _y;

        public Vector(double x, double y)
        {
            _x = x;
            _y = y;
        }

        public double X { get { return _x; } }

        public double Y { get { return _y; } }

        /// <summary>
        /// A zero vector gives NaN components, because both are divided by a length of 0.
        /// </summary>
        public Vector Normalize()
        {
            var a = Abs;
            return new Vector(X / a, Y / a);
        }

        /// <summary>
        /// Squared length, which Abs takes the square root of. For example, (3,4) gives 25 and then
        /// 5.
        /// </summary>
        public double Abs2 { get { return X * X + Y * Y; } }

        public double Abs { get { return Math.Sqrt(Abs2); } }

        public static Vector operator +(Vector p, Vector q)
        {
            return new Vector(p.X + q.X, p.Y + q.Y);
        }

        public static Vector operator -(Vector p, Vector q)
        {
            return new Vector(p.X - q.X, p.Y - q.Y);
        }

        public static Vector operator *(double a, Vector p)
        {
            return new Vector(a * p.X, a * p.Y);
        }

    }
}
