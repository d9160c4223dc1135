// Replacement for the Gamelogic.Grids library: the example tile cell that the field's cells are
namespace Gamelogic.Grids.Examples
{
	public class Block : TileCell
	{
	}
}
