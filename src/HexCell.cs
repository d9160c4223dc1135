/*
 * Represents one hex tile. It stores the cell's type, feature enum, active flag and level, and
 * holds the materials and prefabs its CellFeature components use to decorate it. Reset, Snapshot
 * and Revive go to every CellFeature component on the GameObject, while CellReached goes only to
 * the NormalCell components cached in Start. A level step is 0.7 units of height, applied at once
 * through cellLevel or gradually through MoveUP's coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class HexCell : MonoBehaviour {

	public Material normalMaterial;

	public Material wallMaterial;

	public Material holeMaterial;

	public Material startMaterial;

	public Material finishMaterial;

	public Material boostMaterial;

	public Material slowMaterial;

	public Material swampMaterial;

	public Material jumpMaterial;

	public Material rotate120Material;

	public Material rotate240Material;

	public Material slipperyMaterial;

	public Material triggerMaterial;

	public Material teleportMaterial;

	public Material normalGravityCell;

	public GameObject bonusPrefab;

	public GameObject buttonPrefab;

	public GameObject quickSandPrefab;

	public GameObject teleportPrefab;
	
	public GameObject boostPrefab;

	public GameObject slowPrefab;
	
	[SerializeField]
	public CellType cellType;
	
	[SerializeField]
	public CellFeature cellFeature;

	[SerializeField]
	private bool m_active = true;

	/// <summary>
	/// The setter also switches the GameObject on or off, and ResetFeatures applies the stored flag
	/// again outside the editor.
	/// </summary>
	public bool active {
		get {
			return m_active;
		}
		set {
			m_active = value;
			gameObject.SetActive(active);
		}
	}
	/// <summary>
	/// Baseline captured once in Start; UpdatePosition rebuilds the position from it.
	/// </summary>
	private Vector3 localPosition;

	#region Position
	[SerializeField]
	private float m_cellLevel;

	/// <summary>
	/// Destination level of the latest MoveUP, set before the move finishes; TriggerHeightChange
	/// subtracts from it to undo a raise.
	/// </summary>
	public float targetCellLevel;

	/// <summary>
	/// Setting the level moves the transform at once: level 2 puts the cell at y 1.4.
	/// </summary>
	public float cellLevel {
		set {
			m_cellLevel = value;
			var vector = transform.localPosition;
			vector.y = cellHeight;
			transform.localPosition = vector;
		}
		get {
			return m_cellLevel;
		}
	}
	public float cellHeight {
		get {
			return m_cellLevel * 0.7f;
		}
	}
	public static float levelToHeight(float level) {
		return level * 0.7f;
	}

	#endregion

	[SerializeField]
	private Color baseColor;

	public void Initialize()
	{
		var materials = GetComponent<Renderer>().sharedMaterials;
		foreach (var m in materials) {
		}
	}
	
	public void Start()
	{
		localPosition = transform.localPosition;
		targetCellLevel = cellLevel;
		var materials = GetComponent<Renderer>().sharedMaterials;
		foreach (var m in materials) {
		}

		cellFeatureList = gameObject.GetComponents<NormalCell> ();	//так как у клетки моно-один тип, то имеет смысл присвоить сразу в этом месте, а не по ходу действия
	}

	/// <summary>
	/// Sinks the cell by |distance| minus 8, clamped to 0..20: distance 10 lowers it by 2, anything
	/// within 8 leaves it in place, and 28 or more lowers it by 20.
	/// </summary>
	public void UpdatePosition(float distance) {
		transform.localPosition = localPosition - new Vector3(
			0, Mathf.Clamp(Mathf.Abs(distance) - 8f, 0f, 20), 0
		);
	}

	public void Revive(bool isInEditor = false) {
		var features = 
			GetComponents<global::CellFeature>();
		foreach(var feature in features) {
			feature.Revive(isInEditor);
		}
	}
	
	public void Snapshot(bool isInEditor = false) {
		var features = 
			GetComponents<global::CellFeature>();
		foreach(var feature in features) {
			feature.Snapshot(isInEditor);
		}
	}

	public void ResetFeatures(bool isInEditor = false) {
		var features = 
			GetComponents<global::CellFeature>();
		foreach(var feature in features) {
			feature.ResetFeature(isInEditor);
		}
		// ResetMaterial runs for each feature whose importance beats every earlier one in
		// component order, so the last call comes from the first feature with the top importance.
		// With importances 0, 2, 1, the second feature's material stays.
		int importance = -1;
		foreach(var feature in features) {
			if(feature.importance > importance) {
				feature.ResetMaterial();
				importance = feature.importance;
			}
		}
		var vector = transform.localPosition;
		vector.y = cellHeight;
		transform.localPosition = vector;
		// In editor mode the GameObject's active state is left as it is.
		if (!isInEditor)
			gameObject.SetActive (active);
	}

	public enum CellType
	{
		Normal,
		Wall,
		Hole,
	}

	public enum CellFeature
	{
		Nothing,
		Start,
		Finish,
		Bonus,
		Boost,
		Slow,
		Jump,
		Slippery,
		Rotate120,
		Rotate240,
		Trigger,
		Teleport,	
		ShiftGravityCell,
	}

	/// <summary>
	/// Filled in Start, so CellReached must not run before Start.
	/// </summary>
	private NormalCell[] cellFeatureList;

	public void CellReached(Gameplay gameplay)
	{
		foreach (var cellFeature in cellFeatureList) {
			cellFeature.CellReached(gameplay);
		}
	}

	public bool HasFeature<T>()	//ну типа в ифах потом можно написать
	{
		var cell = GetComponent<T>();
		return !(cell == null);
	}

	public struct MovingStruct {
		public float speed;
		public float delta;
	}

	/// <summary>
	/// Steps the level by at most speed times deltaTime each frame until the remaining delta
	/// reaches 0.
	/// </summary>
	IEnumerator MoveUpCoroutine(MovingStruct input) {
		float check = input.delta;
		// Ends when the remaining delta hits zero or flips sign. Each step is min(|delta|,
		// |speed·dt|), so the level never passes its target.
		while(input.delta != 0f && Mathf.Sign(input.delta) == Mathf.Sign(check)) {
			var delta = Mathf.Sign(input.delta) * Mathf.Min(
				Mathf.Abs(input.delta),
				Mathf.Abs(input.speed * Time.deltaTime)
			);
			cellLevel += delta;
			input.delta -= delta;

			yield return 0;
		}
		yield break;
	}

	/// <summary>
	/// Example: MoveUP(2, 1) at 0.5 s frames gives a speed of 2 and two steps of 1 level. With time
	/// 0 and a nonzero deltaY the speed is infinite, so the full delta is applied in one frame.
	/// </summary>
	public Coroutine MoveUP(float deltaY, float time) {
		targetCellLevel = cellLevel + deltaY;
		var input = new MovingStruct() {
			speed = (deltaY / time),
			delta = deltaY
		};
		return StartCoroutine(MoveUpCoroutine(input));
	}
}
