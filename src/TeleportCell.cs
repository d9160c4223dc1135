/*
 * A teleport cell. Awake sets its importance to 2, so in HexCell.ResetFeatures its
 * teleportMaterial wins over any feature with lower importance. A reset adds a child named
 * "teleport" from teleportPrefab, and GetTeleportCell hands the configured target cell to callers.
 * Destroying the component also removes that child.
 */
using UnityEngine;

public class TeleportCell : NormalCell {
	[SerializeField]
	protected HexCell targetCell;												//с какой башни срабатывает?
	
	public void Awake(){
		importance = 2;
	}
	
	void OnDestroy()
	{ 
		DeleteTeleport();
	}
	
	public override void ResetMaterial() {
		SetMaterial (GetHexCell().teleportMaterial);	
	}

	public override void ResetFeature(bool isInEditor){
		GameObject teleportObj = FindTeleportObject ();
		
		if (!teleportObj) {
			// Without a teleportPrefab on the HexCell, a reset adds nothing.
			if(GetHexCell ().teleportPrefab != null){
				GameObject newteleportObj = Instantiate(GetHexCell().teleportPrefab);
				newteleportObj.name = "teleport";
				newteleportObj.transform.parent = transform;
				newteleportObj.transform.localPosition = new Vector3(0f, 0.45f, 0f);
			}
		}
	}
	
	public GameObject FindTeleportObject(){
		Transform teleportObj = transform.FindChild ("teleport");
		if (teleportObj != null) {
			return teleportObj.gameObject;
		} 
		else {
			return null;
		}
	}
	
	public HexCell GetTeleportCell() {
		return targetCell;
	}
	
	public void DeleteTeleport(){
		GameObject teleportObj = FindTeleportObject ();
		if (teleportObj) {
			DestroyImmediate(teleportObj);
		}
	}
}
