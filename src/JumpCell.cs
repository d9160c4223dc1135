using UnityEngine;

public class JumpCell : NormalCell {

	public bool slowJump;

	public override void ResetMaterial(){
		SetMaterial (GetHexCell ().jumpMaterial);
	}

	public override void CellReached(Gameplay gameplay){
		// The spring's take-off animation sets TakeOff back through ResetSpring.
		Animator spring = GetComponentInChildren<Animator> ();
		if (spring)
			spring.SetBool ("TakeOff", true);
	}
}
