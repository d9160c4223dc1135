/*
 * A swamp cell: it slows the character on arrival, paints the cell with swampMaterial and keeps
 * one child named "quickSand" from quickSandPrefab, 0.832 above the cell.
 */
using UnityEngine;

public class SwampCell : NormalCell {
	public override void ResetFeature(bool isInEditor){
		GameObject myPSObj = FindPSObject ();

		if (!myPSObj) {
			if(GetHexCell ().quickSandPrefab != null){
				GameObject newPS = Instantiate(GetHexCell().quickSandPrefab);
				newPS.name = "quickSand";
				newPS.transform.parent = transform;
				newPS.transform.localPosition = new Vector3(0f, 0.832f, 0f);
			}
		} 
		else{
			// An existing quicksand child is only moved back to its standard offset, not rebuilt.
			myPSObj.transform.localPosition = new Vector3(0f, 0.832f, 0f);
		}
	}

	void OnDestroy()
	{ 
	}

	public override void ResetMaterial(){
		SetMaterial (GetHexCell ().swampMaterial);
	}

	public override void CellReached(Gameplay gameplay){
		gameplay.character.Slow ();
	}
	
	public GameObject FindPSObject(){
		Transform myPSObj = transform.FindChild ("quickSand");
		if (myPSObj != null) {
			return myPSObj.gameObject;
		} 
		else {
			return null;
		}
	}

	public void DeletePS(){
		GameObject myPS = FindPSObject ();
		if (myPS) {
			// DestroyImmediate removes the child at once, so a lookup right after this finds
			// nothing.
			DestroyImmediate(myPS);
		}
	}
}
