using UnityEngine;

/// <summary>
/// A cell the fox can stand on. CellReached is called through HexCell when the fox arrives.
/// </summary>
public class NormalCell : CellFeature {

	public virtual void CellReached(Gameplay gameplay){
	}

	public override void ResetMaterial(){
		SetMaterial (GetHexCell ().normalMaterial);
	}
}
