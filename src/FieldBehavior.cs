/*
 * Builds and owns the hex playing field. On Start it takes the grid from the sibling
 * FlatHexTileGridBuilder, gathers every HexCell in the scene, resets their features, records the
 * start and finish grid points and counts bonus cells. Restart, Snapshot and Revive pass the
 * matching call on to each gathered cell, so they rely on Start having filled the cell array.
 * FindPointAtPosition turns a landing position into a grid point, trying static cells first and
 * moving cells second.
 */
using Gamelogic.Grids;
using UnityEngine;
using System.Linq;
using Gamelogic.Grids.Examples;

using System.Collections.Generic;


public class FieldBehavior : CustomMapBuilder {

	[SerializeField]
	private Gameplay gameplay;

	private FlatHexPoint m_startCellPoint;
	private FlatHexPoint m_finishCellPoint;
	private FlatHexGrid<TileCell> m_grid;

	[SerializeField]
	public List<GameObject> meshes;
	[SerializeField]
	public List<Material> normalCellsMaterials;

	[SerializeField]
	public List<GameObject> icemeshes;
	[SerializeField]
	public List<Material> iceCellsMaterials;


	[SerializeField]
	public List<GameObject> jumpMeshes;

	private HexCell[] celllist;

	public int bonusesCount;

	[SerializeField]
	public TrailRenderer trailPrefab;

	public static float HexagonRadius = 0.55f;

	public FlatHexPoint StartCellPoint
	{
		get { return m_startCellPoint; }
	}
	
	public FlatHexPoint FinishCellPoint 
	{
		get { return m_finishCellPoint; }
	}
	
	public FlatHexGrid<TileCell> Grid 
	{
		get { return m_grid; }
	}
	
	/// <summary>
	/// The method's type parameter is itself named FlatHexPoint and hides the grid type, so the
	/// result is cast through object; the map takes the cell prefab's dimensions with a zero-size
	/// window.
	/// </summary>
	public override WindowedMap<FlatHexPoint> CreateWindowedMap<FlatHexPoint>()
	{
		var tileGridBuilder = gameObject.GetComponent<FlatHexTileGridBuilder> ();

		return (WindowedMap<FlatHexPoint>)(object)new FlatHexMap (tileGridBuilder.CellPrefab.Dimensions).WithWindow (new Rect (0, 0, 0, 0));
	}
	
	void Start() 
	{
		if (trailPrefab) {
			PoolManager.WarmPool(trailPrefab.gameObject, 100);
		}
		
		var tileGridBuilder = gameObject.GetComponent<FlatHexTileGridBuilder> ();
		m_grid = tileGridBuilder.Grid;
		// This array is fixed here; Restart, Snapshot, Revive and FindPointAtPosition only ever
		// visit the cells that were active at this moment.
		celllist = FindObjectsOfType<HexCell> ();
		
		foreach (var c in celllist) {
			c.ResetFeatures();
			
			// The else means a cell with both features records only the start; with several start
			// cells, the last one visited wins.
			if (c.HasFeature<StartCell>()) 
			{
				m_startCellPoint = FindPoint(c);
			}
			else if (c.HasFeature<FinishCell>()) 
			{
				m_finishCellPoint = FindPoint(c);
			}
			
			if (c.HasFeature<BonusCell> ()) {
				bonusesCount++;
			}
		}
	}

	public void Restart() {
		foreach (var c in celllist) {
			c.ResetFeatures();
		}
	}

	public void Snapshot() {
		foreach (var c in celllist) {
			c.Snapshot();
		}
	}

	public void Revive() {
		foreach (var c in celllist) {
			c.Revive();
		}
	}
	
	/// <summary>
	/// First throws InvalidOperationException if the cell's TileCell is not in the grid.
	/// </summary>
	FlatHexPoint FindPoint(MonoBehaviour cell)		//плохая реализация - ишем по всей сетке
	{
		return m_grid.WhereCell(c => c == cell.GetComponent<TileCell>())
			.First();	//последовательность содержит один элемент
	}
	
	/// <summary>
	/// Works in two passes over horizontal distance. Example with zero jumpDirection and speed: pos
	/// (2,0,0) and a normal cell at (2.3,0,0) give delta (0.3,0,0), which is under 1, so that cell
	/// is chosen and currentVector becomes (-0.3,0,0). If nothing is within 1 unit, the result is
	/// point (0,0) and jumpDirection is set to zero.
	/// </summary>
	public FlatHexPoint FindPointAtPosition(Vector3 pos, ref Vector3 jumpDirection, float timing, Vector3 localAdditionalSpeed)
	{
		var movingCellsList = FindObjectsOfType<MovingCell> ();
		FlatHexPoint pointAnswer = new FlatHexPoint (0, 0);
		pos.y = 0;
		float minDist = 1.0f;
		Vector3 currentVector = new Vector3 (0, 0, 0);

		foreach (var c in celllist) {
			if (c.HasFeature<HoleCell> () || c.HasFeature<NormalCell> ()) {
				if(!c.HasFeature<MovingCell>()){
					var cellPos = c.transform.localPosition;
					cellPos.y = 0;
					var delta = cellPos - pos + jumpDirection - localAdditionalSpeed * timing;
					delta.y = 0;
					if (delta.magnitude < minDist) {
						minDist = delta.magnitude;
						pointAnswer = FindPoint(c);
						currentVector = pos - cellPos + localAdditionalSpeed * timing;
					}
				}
			}
		}

		// The threshold is reset, so any moving cell within 1 unit replaces the static result. The
		// moving cell is judged at its predicted spot, cellPos plus RealMovingDirection times
		// timing.
		minDist = 1.0f;
		foreach (var mc in movingCellsList) {
			var cellPos = mc.transform.localPosition;
			cellPos.y = 0;
			var delta = pos - jumpDirection * 1f - mc.RealMovingDirection*timing - cellPos + localAdditionalSpeed * timing;
			delta.y = 0;
			// Moving cells that sit under a MovingJumpCell parent are never chosen.
			if (delta.magnitude < minDist  && mc.GetComponentsInParent<MovingJumpCell>().Length == 0) {	
				minDist = delta.magnitude;
				pointAnswer = FindPoint(mc);
				currentVector = pos - cellPos - mc.RealMovingDirection*timing + localAdditionalSpeed * timing;
			}
		}
		
		jumpDirection = currentVector;
		
		return pointAnswer;
	}

	/// <summary>
	/// Returns the HexCell on the same GameObject as the grid's TileCell at that point.
	/// </summary>
	public HexCell this[FlatHexPoint point]
	{
		get
		{
			var block = Grid[point];

			return block.gameObject.GetComponent<HexCell>();
		} 
	}
}
