/*
 * A trigger that, each time it is reached, flips its target cell's active state and shows an extra
 * object. A reset hides the object and flips the target back once if the trigger was reached.
 * Snapshot and Revive work as in the height trigger: a press recorded by the snapshot is kept.
 */
using UnityEngine;

public class TriggerShowHide : TriggerCell {

	[SerializeField]
	protected GameObject Object;


	bool snapshot_cellReached;
	

	public override void CellReached(Gameplay gameplay) {
		if (targetCell) {
			// Flips on every reach, not only the first.
			targetCell.active = !targetCell.active;
		}
		if (Object) {
			Object.SetActive(true);
		}
		cellReached = true;
		
		if (FindButtonObject() != null) {
			gameplay.character.foxSounds.Button();
		}
		GameObject myButtonObj = FindButtonObject ();
		if (myButtonObj)
			myButtonObj.transform.localPosition = new Vector3 (0f, 0.33f, 0f);	
	}

	public override void Revive(bool isInEditor = false) {
			if (!snapshot_cellReached) {
				ResetFeature (isInEditor);
			}
	}
	
	public override void Snapshot(bool isInEditor = false) {
			snapshot_cellReached = cellReached;
	}

	public override void ResetMaterial() {
		SetMaterial (GetHexCell().triggerMaterial);	
	}
	
	/// <summary>
	/// Hides the object again on reset, and a press is undone: the target cell flips back.
	/// </summary>
	public override void ResetFeature(bool isInEditor){
		ResetFeature ();
		if (Object) {
			Object.SetActive(false);
		}
		// Without a prior reach, a reset leaves the target cell as it is.
		if (cellReached) {
			if (targetCell) {
				targetCell.active = !targetCell.active;
			}
			cellReached = false;
		}
	}
	
}
