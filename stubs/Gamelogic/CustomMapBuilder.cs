// Replacement for the Gamelogic.Grids library: base of a component that supplies the grid's map
using UnityEngine;

namespace Gamelogic.Grids
{
	public abstract class CustomMapBuilder : MonoBehaviour
	{
		public abstract WindowedMap<TPoint> CreateWindowedMap<TPoint>();
	}
}
