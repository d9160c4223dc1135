// Replacement for the Gamelogic.Grids library: a grid of cells by hex point
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gamelogic.Grids
{
	public class FlatHexGrid<T>
	{
		private readonly Dictionary<FlatHexPoint, T> cells = new Dictionary<FlatHexPoint, T>();

		// Reading a point outside the grid throws KeyNotFoundException.
		public T this[FlatHexPoint point]
		{
			get { return cells[point]; }
			set { cells[point] = value; }
		}

		public bool Contains(FlatHexPoint point)
		{
			return cells.ContainsKey(point);
		}

		public IEnumerable<FlatHexPoint> WhereCell(Func<T, bool> predicate)
		{
			return cells.Where(pair => predicate(pair.Value)).Select(pair => pair.Key);
		}
	}
}
