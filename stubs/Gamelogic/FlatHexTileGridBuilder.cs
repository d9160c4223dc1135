// Replacement for the Gamelogic.Grids library: builds the grid of the scene's cells and lays them out
using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic.Grids
{
	public class FlatHexTileGridBuilder : MonoBehaviour
	{
		public TileCell CellPrefab;
		public FlatHexGrid<TileCell> Grid;

		private readonly Dictionary<FlatHexPoint, TileCell> cells = new Dictionary<FlatHexPoint, TileCell>();

		// Called by the host while it builds the scene, before Awake.
		public void AddCell(FlatHexPoint point, TileCell cell)
		{
			cells[point] = cell;
		}

		void Awake()
		{
			var map = GetComponent<CustomMapBuilder>().CreateWindowedMap<FlatHexPoint>();
			Grid = new FlatHexGrid<TileCell>();
			foreach (var pair in cells)
			{
				Grid[pair.Key] = pair.Value;
				Vector3 world = map[pair.Key];
				Vector3 local = pair.Value.transform.localPosition;
				pair.Value.transform.localPosition = new Vector3(world.x, local.y, world.z);
			}
		}
	}
}
