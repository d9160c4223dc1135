using UnityEngine;

public class BonusCell : NormalCell {

	private bool taken;

	private bool snapshot_taken;

	/// <summary>
	/// The drop is collected once; the child "Bonus" is hidden until the next reset.
	/// </summary>
	public override void CellReached(Gameplay gameplay){
		if (!taken) {
			taken = true;
			gameplay.CollectGold ();
			gameplay.character.InstantiateBonusPS (transform.position);
			GameObject bonusObj = FindBonusObject ();
			if (bonusObj)
				bonusObj.SetActive (false);
		}
	}

	/// <summary>
	/// A drop taken before the snapshot stays taken; one taken after it comes back.
	/// </summary>
	public override void Revive(bool isInEditor = false){
		if (!snapshot_taken) {
			ResetFeature (isInEditor);
		}
	}

	public override void Snapshot(bool isInEditor = false){
		snapshot_taken = taken;
	}

	public override void ResetFeature(bool isInEditor){
		taken = false;
		GameObject bonusObj = FindBonusObject ();

		if (!bonusObj) {
			if(GetHexCell ().bonusPrefab != null){
				GameObject newBonusObj = Instantiate(GetHexCell().bonusPrefab);
				newBonusObj.name = "Bonus";
				newBonusObj.transform.parent = transform;
				newBonusObj.transform.localPosition = new Vector3(0f, 0.7f, 0f);
			}
		}
		else{
			bonusObj.SetActive (true);
		}
	}

	public GameObject FindBonusObject(){
		Transform bonusObj = transform.FindChild ("Bonus");
		if (bonusObj != null) {
			return bonusObj.gameObject;
		}
		else {
			return null;
		}
	}
}
