using UnityEngine;

public class BoostCell : NormalCell {

	private bool snapshot_taken;

	public override void ResetMaterial(){
		SetMaterial (GetHexCell ().boostMaterial);
	}

	/// <summary>
	/// The fox takes the "Boost" child along as its trail. When it already trails one, SetBoostPS
	/// declines and the cell keeps its child.
	/// </summary>
	public override void CellReached(Gameplay gameplay){
		gameplay.character.Boost ();
		GameObject boostObj = FindBoostObject ();
		if (boostObj)
			gameplay.character.SetBoostPS (ref boostObj);
	}

	/// <summary>
	/// A trail taken after the snapshot is made again; one taken before it stays gone.
	/// </summary>
	public override void Revive(bool isInEditor = false){
		if (!snapshot_taken) {
			ResetFeature (isInEditor);
		}
	}

	public override void Snapshot(bool isInEditor = false){
		snapshot_taken = FindBoostObject () == null;
	}

	public override void ResetFeature(bool isInEditor){
		// The fox took the old child away, so a new one is made from the prefab.
		GameObject boostObj = FindBoostObject ();

		if (!boostObj) {
			if(GetHexCell ().boostPrefab != null){
				GameObject newBoostObj = Instantiate(GetHexCell().boostPrefab);
				newBoostObj.name = "Boost";
				newBoostObj.transform.parent = transform;
				newBoostObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
		}
	}

	public GameObject FindBoostObject(){
		Transform boostObj = transform.FindChild ("Boost");
		if (boostObj != null) {
			return boostObj.gameObject;
		}
		else {
			return null;
		}
	}
}
