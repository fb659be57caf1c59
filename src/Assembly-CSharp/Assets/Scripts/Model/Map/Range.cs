/*
 * Defines an inclusive, axis-aligned rectangle of grid cells for map areas. It can enumerate its
 * cells, test whether a point is inside, intersect with another range, and clamp coordinates into
 * its bounds.
 */
using System;
using System.Collections.Generic;

namespace FennoRo.Models
{
	public struct Range
	{
		public Range(int minX, int minY, int maxX, int maxY)
		{
			_minX = minX;
			_minY = minY;
			_maxX = maxX;
			_maxY = maxY;
		}

		public int MinX { get { return _minX; } }
		public int MinY { get { return _minY; } }
		public int MaxX { get { return _maxX; } }
		public int MaxY { get { return _maxY; } }

		public IEnumerable<Point> Points
		{
			get
			{
				// Cells come out column by column: x is the outer loop and y the inner one.
				for (var x = MinX; x <= MaxX; ++x) {
					for (var y = MinY; y <= MaxY; ++y) {
						yield return new Point(x, y);
					}
				}
			}
		}

		public bool Contains(Point p)
		{
			return MinX <= p.X && p.X <= MaxX &&  MinY <= p.Y && p.Y <= MaxY;
		}

		public static Range Intersection(Range a, Range b)
		{
			// When the ranges do not overlap, a minimum ends up above its maximum, so Points
			// yields nothing.
			return new Range(
				Math.Max(a.MinX, b.MinX),
				Math.Max(a.MinY, b.MinY),
				Math.Min(a.MaxX, b.MaxX),
				Math.Min(a.MaxY, b.MaxY));
		}

		/// <summary>
		/// For example, (0,0)-(1,1) minus (1,0)-(1,1) returns (0,0) and (0,1).
		/// </summary>
		public IList<Point> PointsExcept(Range a)
		{
			var ret = new List<Point>();
			foreach (var p in Points) {
				if (!a.Contains(p)) {
					ret.Add(p);
				}
			}
			return ret;
		}

		public int ClipX(int x)
		{
			if (x < MinX) {
				return MinX;
			}
			if (x > MaxX) {
				return MaxX;
			}
			return x;
		}

		public int ClipY(int y)
		{
			if (y < MinY) {
				return MinY;
			}
			if (y > MaxY) {
				return MaxY;
			}
			return y;
		}

		public override string ToString()
		{
			return string.Format("[Range: MinX={0}, MinY={1}, MaxX={2}, MaxY={3}, Points={4}]", MinX, MinY, MaxX, MaxY, Points);
		}

		private readonly int _minX;
		private readonly int _minY;
		private readonly int _maxX;
		private readonly int _maxY;
	}
}
