/*
 * A trigger that, on its first reach, moves its target cell by heightDelta levels over moveTime
 * seconds and undoes that on reset. Snapshot records whether it was pressed, and Revive resets
 * only if the snapshot saw it unpressed, so a press made before the snapshot survives a revival.
 */
using UnityEngine;

public class TriggerHeightChange : TriggerCell {

	[SerializeField]
	private int heightDelta;	//на какое конкретнo значение уровня изменится клетока

	[SerializeField]
	private float moveTime = 1f;


	bool snapshot_cellReached;
	
	private Coroutine coroutine;

	public override void CellReached(Gameplay gameplay) {
		// Later reaches start no new move, but the button sound and push-down still repeat.
		if (!cellReached) {
			cellReached = true;
			if (targetCell) {
				coroutine = targetCell.MoveUP (heightDelta, moveTime);
			}
		}
		if (FindButtonObject() != null) {
			gameplay.character.foxSounds.Button();
		}
		GameObject myButtonObj = FindButtonObject ();
		if (myButtonObj)
			myButtonObj.transform.localPosition = new Vector3 (0f, 0.33f, 0f);	
		}

	public override void ResetMaterial() {
		SetMaterial (GetHexCell().triggerMaterial);	
	}

	public override void Revive(bool isInEditor = false) {
			if (!snapshot_cellReached) {
				ResetFeature (isInEditor);
			}
	}
	
	public override void Snapshot(bool isInEditor = false) {
			snapshot_cellReached = cellReached;
	}

	public override void ResetFeature(bool isInEditor){
		ResetFeature ();

		if (cellReached) {
			if (coroutine != null) {
				StopCoroutine (coroutine);
			}
			if (targetCell) {
				// The undo uses targetCellLevel, not the current level, so it lands exactly even
				// when stopped midway: from level 1 with heightDelta 2 the target is 3, and
				// stopping at 2.2 sets the level back to 1.
				targetCell.cellLevel = targetCell.targetCellLevel - heightDelta;
				targetCell.targetCellLevel = targetCell.cellLevel;
				cellReached = false;
			}
				
		}
	}
	

}
