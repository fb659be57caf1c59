/*
 * Defines an immutable grid coordinate stored as two shorts, with value equality, subtraction and
 * Euclidean length. The int constructor casts to short, so values outside -32768..32767 wrap.
 */
using UnityEngine;

namespace FennoRo.Models
{
	public struct Point
	{
		/// <summary>
		/// Both axes are set to short.MinValue.
		/// </summary>
		public static readonly Point Invalid = new Point(short.MinValue, short.MinValue);

		public Point(int x, int y) : this((short)x, (short)y) { }

		public Point(short x, short y)
		{
			_x = x;
			_y = y;
		}

		public short X { get { return _x; } }
		public short Y { get { return _y; } }

		public float Magnitude { get { return Mathf.Sqrt(_x * _x + _y * _y); } }

		public override bool Equals(object obj)
		{
			if (obj is Point) {
				return (this == (Point)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			// X fills the high 16 bits and Y's low 16 bits fill the rest. For example, (1, -1)
			// hashes to 0x0001FFFF.
			return X << 16 | (Y & 0xffff);
		}

		public override string ToString()
		{
			return string.Format("[Point: X={0}, Y={1}, Magnitude={2}]", X, Y, Magnitude);
		}

		public static bool operator ==(Point p, Point q)
		{
			return p.X == q.X && p.Y == q.Y;
		}

		public static bool operator !=(Point p, Point q)
		{
			return p.X != q.X || p.Y != q.Y;
		}

		public static Point operator -(Point p, Point q)
		{
			return new Point(p.X - q.X, p.Y - q.Y);
		}

		private readonly short _x;
		private readonly short _y;
	}
}
