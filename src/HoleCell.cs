using UnityEngine;

/// <summary>
/// Not a NormalCell, so the fox cannot stand on it.
/// </summary>
public class HoleCell : CellFeature {

	public override void ResetMaterial(){
		SetMaterial (GetHexCell ().holeMaterial);
	}
}
