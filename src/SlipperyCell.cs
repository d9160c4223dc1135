/*
 * Changes only the material, to the hex cell's slippery one.
 */
using UnityEngine;

public class SlipperyCell : NormalCell {

	public override void ResetMaterial(){
		SetMaterial (GetHexCell ().slipperyMaterial);
	}
}
