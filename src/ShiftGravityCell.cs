/*
 * Changes only the material, to the hex cell's normalGravityCell one.
 */
using UnityEngine;

public class ShiftGravityCell : NormalCell {

	public override void ResetMaterial(){
		SetMaterial (GetHexCell ().normalGravityCell);
	}
}
