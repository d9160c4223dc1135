/*
 * Looks like a jump cell but does nothing when reached.
 */
using UnityEngine;

public class MovingJumpCell : NormalCell {

	public override void ResetMaterial(){
		SetMaterial (GetHexCell ().jumpMaterial);
	}
}
