/*
 * A standable cell that only takes the finish material.
 */
using UnityEngine;

public class FinishCell : NormalCell {

	public override void ResetMaterial(){
		SetMaterial (GetHexCell ().finishMaterial);
	}
}
