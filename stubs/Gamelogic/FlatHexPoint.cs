// Replacement for the Gamelogic.Grids library: a point of a flat-topped hex grid
namespace Gamelogic.Grids
{
	// Axial coordinates: (1, 0) lies up-right (30° from +X on the XZ plane seen from above),
	// (0, 1) straight up (+Z); the other neighbours are (-1, 1), (-1, 0), (0, -1), (1, -1).
	public struct FlatHexPoint
	{
		public readonly int X;
		public readonly int Y;

		public FlatHexPoint(int x, int y)
		{
			X = x;
			Y = y;
		}

		public FlatHexPoint MoveBy(FlatHexPoint offset)
		{
			return new FlatHexPoint(X + offset.X, Y + offset.Y);
		}

		// Turns counter-clockwise seen from above, so a runner turns to its left.
		public FlatHexPoint Rotate60() { return new FlatHexPoint(-Y, X + Y); }
		public FlatHexPoint Rotate120() { return new FlatHexPoint(-X - Y, X); }
		public FlatHexPoint Rotate240() { return new FlatHexPoint(Y, -X - Y); }
		public FlatHexPoint Rotate300() { return new FlatHexPoint(X + Y, -X); }

		public static FlatHexPoint operator *(FlatHexPoint p, int n) { return new FlatHexPoint(p.X * n, p.Y * n); }
		public static FlatHexPoint operator -(FlatHexPoint a, FlatHexPoint b) { return new FlatHexPoint(a.X - b.X, a.Y - b.Y); }
		public static bool operator ==(FlatHexPoint a, FlatHexPoint b) { return a.X == b.X && a.Y == b.Y; }
		public static bool operator !=(FlatHexPoint a, FlatHexPoint b) { return !(a == b); }

		public override bool Equals(object obj) { return obj is FlatHexPoint && this == (FlatHexPoint)obj; }
		public override int GetHashCode() { return X * 397 ^ Y; }
		public override string ToString() { return "(" + X + ", " + Y + ")"; }
	}
}
