/*
 * On reaching this cell the character turns 240 degrees if is240 is set, else 120, and the cell
 * shows the matching rotate material.
 */
using UnityEngine;

public class RotateCell : NormalCell {

	[SerializeField]
	private bool is240;

	public override void ResetMaterial(){
		SetMaterial (is240 ? GetHexCell ().rotate240Material : GetHexCell ().rotate120Material);
	}

	public override void CellReached(Gameplay gameplay){
		if (is240)
			gameplay.character.Rotate240 ();
		else
			gameplay.character.Rotate120 ();
	}
}
