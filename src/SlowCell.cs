/*
 * A slow-down cell. Reaching it calls the character's Slow, and a reset makes sure a child named
 * "Slow", built from the HexCell's slowPrefab, exists; the cell's material is left untouched.
 */
using UnityEngine;

public class SlowCell : NormalCell {

	public override void ResetMaterial(){		//при перезагрузке уровня не меняет внешний вид клетки
		return;
	}

	public override void CellReached(Gameplay gameplay){
		gameplay.character.Slow();
	}

	public override void ResetFeature(bool isInEditor){
		
		GameObject slowObj = FindSlowObject ();

		// FindSlowObject looks for the name given below, so repeated resets never add a second
		// copy. The copy sits 0.7 above the cell, turned -90° on X.
		if (!slowObj) {
			if(GetHexCell ().slowPrefab != null){
				GameObject newSlowObj = Instantiate(GetHexCell().slowPrefab);
				newSlowObj.name = "Slow";
				newSlowObj.transform.parent = transform;
				Vector3 rotatorVector = new Vector3(-90f, 0f, 0f);
				newSlowObj.transform.localRotation = Quaternion.Euler(rotatorVector);
				newSlowObj.transform.localPosition = new Vector3(0f, 0.7f, 0f);
			}
		}
	}

	public GameObject FindSlowObject(){
		Transform slowObj = transform.FindChild ("Slow");
		if (slowObj != null) {
			return slowObj.gameObject;
		} 
		else {
			return null;
		}
	}

	public void DeleteSlow(){
		GameObject slowObj = FindSlowObject ();

		if (slowObj) {
			// Destroy takes effect at the end of the frame, so FindSlowObject can still find the
			// object until then.
			Destroy(slowObj);
		}
	}
}
