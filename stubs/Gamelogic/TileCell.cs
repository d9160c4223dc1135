// Replacement for the Gamelogic.Grids library: a cell of a tile grid
using UnityEngine;

namespace Gamelogic.Grids
{
	public class TileCell : MonoBehaviour
	{
		public Vector2 Dimensions;
	}
}
