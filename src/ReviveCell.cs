using UnityEngine;

/// <summary>
/// The checkpoint. Character reads direction as the heading to revive in.
/// </summary>
public class ReviveCell : NormalCell {

	public Vector2 direction;

	public override void CellReached(Gameplay gameplay){
		gameplay.character.InstantiateRevivePS (transform.position);
	}
}
