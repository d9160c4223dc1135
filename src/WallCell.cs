/*
 * A wall feature: impassable after Start, painted with wallMaterial, and with nothing to rebuild
 * on reset.
 */
using UnityEngine;

public class WallCell : CellFeature {

	public override void Start(){
		base.Start ();
		m_isPassable = false;
	}
	
	public override void ResetMaterial(){
		SetMaterial (GetHexCell ().wallMaterial);
	}
			
	public override void ResetFeature(bool isInEditor){}

}
