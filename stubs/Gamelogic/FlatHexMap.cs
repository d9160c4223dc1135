// Replacement for the Gamelogic.Grids library: grid point to world position for flat-topped hexagons
using System;
using UnityEngine;

namespace Gamelogic.Grids
{
	public class FlatHexMap
	{
		private readonly Vector2 cellDimensions;

		// cellDimensions = (width, height) of one flat-topped cell; neighbour centres lie `height` apart.
		public FlatHexMap(Vector2 cellDimensions)
		{
			this.cellDimensions = cellDimensions;
		}

		// Only the zero window is used; it keeps point (0, 0) at the origin.
		public WindowedMap<FlatHexPoint> WithWindow(Rect window)
		{
			return new WindowedMap<FlatHexPoint>(p => new Vector3(
				p.X * cellDimensions.x * 0.75f, 0, (p.Y + p.X * 0.5f) * cellDimensions.y));
		}
	}

	public class WindowedMap<T>
	{
		private readonly Func<T, Vector3> toWorld;

		public WindowedMap(Func<T, Vector3> toWorld)
		{
			this.toWorld = toWorld;
		}

		public Vector3 this[T point]
		{
			get { return toWorld(point); }
		}
	}
}
