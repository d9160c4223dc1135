using UnityEngine;

/// <summary>
/// Moves its cell from the start along direction for distance units and back, at speed units a
/// second, while the game is not paused. It gives the cell no look of its own.
/// </summary>
public class MovingCell : CellFeature {

	[SerializeField]
	private Vector3 direction = new Vector3(1f, 0f, 0f);

	[SerializeField]
	private float speed = 1f;

	[SerializeField]
	private float distance = 1f;

	private Gameplay gameplay;

	private float offset;
	private float sign = 1f;

	private float snapshot_offset;
	private float snapshot_sign = 1f;

	public Vector3 RealMovingDirection {
		get { return direction.normalized * speed * sign; }
	}

	public override void Start(){
		base.Start ();
		gameplay = FindObjectOfType<Gameplay> ();
	}

	void Update(){
		if (gameplay.IsGamePaused ())
			return;
		MoveTo (Mathf.Clamp (offset + speed * sign * Time.deltaTime, 0f, distance));
		if (offset >= distance)
			sign = -1f;
		else if (offset <= 0f)
			sign = 1f;
	}

	// Shifts by the change of offset only, so a height change of the cell is kept.
	private void MoveTo(float newOffset){
		transform.localPosition += direction.normalized * (newOffset - offset);
		offset = newOffset;
	}

	public override void Snapshot(bool isInEditor = false){
		snapshot_offset = offset;
		snapshot_sign = sign;
	}

	public override void Revive(bool isInEditor = false){
		MoveTo (snapshot_offset);
		sign = snapshot_sign;
	}

	public override void ResetFeature(bool isInEditor){
		MoveTo (0f);
		sign = 1f;
	}
}
