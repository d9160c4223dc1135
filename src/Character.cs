/*
 * Moves a player character cell by cell across a flat hex grid, driven each frame by Update.
 * Update adds speed-scaled distance to currentDistance and reacts to features of the current cell
 * (jump, moving-jump, gravity-shift, slippery, swamp). When the distance reaches the next cell it
 * checks reachability, switches cells, handles checkpoints, teleports and queued turns, and decays
 * the speed modifier. UpdatePosition then turns the shared distance fields and cell offset into a
 * world position, jump arc and facing. Input, Boost and Slow feed into that state; Start, Revive
 * and Restart rebuild it.
 */
#region Using Directives

using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Gamelogic.Grids;

/// <summary>
/// Each value selects one rotation in ChangeDirection; NoTurn means no input was read this frame
/// and matches no case there.
/// </summary>
public enum Turn { Right, Left, Right120, Left120, NoTurn }

// ========================================================
#endregion
public class Character : MonoBehaviour
{
    // Current character state management
    #region Fields
    [SerializeField]
	private Gameplay gameplay;
	[SerializeField]
    public FoxSounds foxSounds;
    [SerializeField]
	private GameObject tail;
	
	/// <summary>
	/// Scales speedModifier in Update's speed formula; with the default 0.15, each point of
	/// modifier adds or removes 15% of the speed.
	/// </summary>
	public float boostSlowPower
	{
		get { return m_boostSlowPower; }
	}

	private Coroutine disableBoostCoroutine;
	public bool isTutorialSlowActive;
	public float tutorialSpeedMP = 1.0f;
	/// <summary>
	/// Signed boost/slow amount: Boost adds boostSlowDuration, Slow subtracts, and each cell
	/// reached moves it one step toward zero.
	/// </summary>
	public float speedModifier;
	/// <summary>
	/// Extra downward height applied in UpdatePosition; it grows while crossing into the next cell
	/// from a SwampCell and goes back to zero otherwise.
	/// </summary>
	private float sinkHeightDelta;
	/// <summary>
	/// Set only while a MovingJumpCell jump is in flight; GetNextCellPoint and UpdatePosition then
	/// use the stored nextCellPoint and jumpDirectionVector instead of grid steps.
	/// </summary>
	private bool isInMovementJump;
	public bool isInTeleport;
	[SerializeField]
	private Vector2 startDirection;
	private float time;
	private float angle;

	private FlatHexPoint currentDirection;
	public FlatHexPoint currentCellPoint;
	private Vector3 jumpDirectionVector;
	public  Vector3 movingDirectionVector;
	/// <summary>
	/// World-space shift from the current cell's centre to where the last turn started, so movement
	/// can continue from mid-cell after a turn.
	/// </summary>
	private Vector3 currentCellPositionOffset;
	private FlatHexPoint nextCellPoint;
	private GameObject shadow;
	/// <summary>
	/// Distance travelled from lastCellPosition along the current direction; after a normal cell
	/// change the overshoot is carried over.
	/// </summary>
	private float currentDistance;
	/// <summary>
	/// Distance at which the character counts as leaving the current cell; immediate turns are
	/// allowed only before it.
	/// </summary>
	private float distanceToCellEnd;
	/// <summary>
	/// Distance from lastCellPosition to the next (or jump target) cell; reaching it triggers the
	/// cell change.
	/// </summary>
	private float distanceToNextCell;
	/// <summary>
	/// Allows one immediate turn per cell; ChangeCurrentCell sets it and ChangeDirection clears it.
	/// </summary>
	private bool isFastTurnAvailable;
	public bool isFinished;
	/// <summary>
	/// Moves from NoRevive to Revive at the first checkpoint; only Restart sets it back to
	/// NoRevive.
	/// </summary>
	public ReviveState reviveCount = ReviveState.NoRevive;
	public float lastReviveTime;
    public int LastReviveDrops;
    public FlatHexPoint lastRevivePoint;
	public Vector2 lastReviveDirection;
	private bool isJumping;
	private bool isShifJump;
    private bool isSlowJump;
	public FlatHexPoint jumpStartPoint;
	public int jumpLength;
	public int jumpShiftLength;
	[SerializeField]
	private int defaultJumpLength = 3;
	public float topMovingSpeed = 1.0f;
	public float movingSpeed = 1.0f;
	[SerializeField]
	private int boostSlowDuration = 4;
	[SerializeField]
	private float m_boostSlowPower = 0.15f;
	[SerializeField]
	private float sinkSpeed = 1;
	[SerializeField]
	private float sinkMaxDepth = -1f;
	[SerializeField]
	private float characterHeight = 1f;
	/// <summary>
	/// FIFO of turns that could not be applied at once; one is taken each time a cell is reached on
	/// a cell that is neither slippery nor rotating.
	/// </summary>
	private List<Turn> nextDirections = new List<Turn>();
	#endregion Fields

	public bool  isInputEnabled;
	[SerializeField]
	private ParticleSystem skrPS;

	[SerializeField]
	public GameObject jumpPS;

	[SerializeField]
	public GameObject bonusPS;

	[SerializeField]
	private GameObject boostPickupPS;

	[SerializeField]
	private GameObject boostPS;

    [SerializeField]
    private GameObject saveCheckpointPS;

    [SerializeField]
    private GameObject teleportStart;

    [SerializeField]
    private GameObject teleportEnd;

    // ========================================================
    #region Properties
    private Vector3 lastCellPosition {
		get {
			// Current cell's centre plus the turn offset; every distance and position is measured
			// from this point.
			return gameplay.field.Grid[currentCellPoint].transform.position + currentCellPositionOffset;
		}
	}
#endregion

	// ========================================================

	public void Awake()
	{
		// Pre-creates pooled effect instances (5, 2 and 10) so pickups and checkpoints do not
		// instantiate during play.
		if (boostPickupPS)
			PoolManager.WarmPool(boostPickupPS, 5);
        if (saveCheckpointPS)
            PoolManager.WarmPool(saveCheckpointPS, 2);
        if (bonusPS)
            PoolManager.WarmPool(bonusPS, 10);
	}

	// ========================================================
	private void Start()
	{
        if (transform.FindChild("Shadow") != null)
            shadow = transform.FindChild("Shadow").gameObject;
        // Resets queued turns and puts the character on the field's start cell, facing
        // startDirection converted to a hex step.
        nextDirections.Clear();
        isInputEnabled = true;
		ChangeCurrentCell(gameplay.field.StartCellPoint);

		FlatHexPoint direction = new FlatHexPoint((int)startDirection.x, (int)startDirection.y);
		nextCellPoint = gameplay.field.StartCellPoint.MoveBy(direction);
		currentDirection = direction;

        // Default speed is 4.667; levels below 4 use 3, level 4 uses 3.5, level 5 uses 4, level 6
        // uses 4.5, and hard mode overrides all of them with 5.4.
        topMovingSpeed = 4.667f;
        movingSpeed = 4.667f;
        if (gameplay.levelID < 4)
        {
            topMovingSpeed = 3f;
            movingSpeed = 3f;
        }
        if (gameplay.levelID == 4)
        {
            topMovingSpeed = 3.5f;
            movingSpeed = 3.5f;
        }

        if (gameplay.levelID == 5)
        {
            topMovingSpeed = 4f;
            movingSpeed = 4f;
        }

        if (gameplay.levelID == 6)
        {
            topMovingSpeed = 4.5f;
            movingSpeed = 4.5f;
        }

        if (LevelGameManager.GetInstance().GetSave().isHardMode)
        {
            topMovingSpeed = 5.4f;
            movingSpeed = 5.4f;
        }

        // Runs before the distance fields below are zeroed, so on Restart it places the character
        // using the values left from the previous run.
        UpdatePosition();

		tutorialSpeedMP = 1f;
		isTutorialSlowActive = false;

		// UpdateDistancesToNextCell must run after the offset reset because it measures from
		// lastCellPosition.
		currentDistance = 0.0f;
		distanceToCellEnd = 0.0f;
		distanceToNextCell = 0.0f;
		currentCellPositionOffset = new Vector3(0, 0, 0);
		
		UpdateDistancesToNextCell();
		
		// The 180° added matches the model's backward facing.
		float angle = 180f + Mathf.Rad2Deg * Mathf.Atan2 (movingDirectionVector.x, movingDirectionVector.z);
		gameplay.playerCamera.ResetArmYaw(angle);
		isShifJump = false;
	}

	/// <summary>
	/// Same setup as Start, but from the last checkpoint point and direction; reviveCount is left
	/// unchanged so the used state persists.
	/// </summary>
	public void Revive()
	{
        isInputEnabled = true;
        isInMovementJump = false;
        isJumping = false;
        speedModifier = 0;
        movingSpeed = topMovingSpeed;
        isJumping = false;
        // Rebind resets the animator to its default pose, clearing jump, slide and turn parameters
        // left from before death.
        var animator = this.gameObject.GetComponentInChildren<Animator>();
        animator.Rebind();
        nextDirections.Clear();
        isInputEnabled = true;
        ChangeCurrentCell(lastRevivePoint);

        FlatHexPoint direction = new FlatHexPoint((int)lastReviveDirection.x, (int)lastReviveDirection.y);
        nextCellPoint = gameplay.field.StartCellPoint.MoveBy(direction);
        currentDirection = direction;

        topMovingSpeed = 4.667f;
        movingSpeed = 4.667f;
        if (gameplay.levelID < 4)
        {
            topMovingSpeed = 3f;
            movingSpeed = 3f;
        }
        if (gameplay.levelID == 4)
        {
            topMovingSpeed = 3.5f;
            movingSpeed = 3.5f;
        }

        if (gameplay.levelID == 5)
        {
            topMovingSpeed = 4f;
            movingSpeed = 4f;
        }

        if (gameplay.levelID == 6)
        {
            topMovingSpeed = 4.5f;
            movingSpeed = 4.5f;
        }

        if (LevelGameManager.GetInstance().GetSave().isHardMode)
        {
            topMovingSpeed = 5.4f;
            movingSpeed = 5.4f;
        }

        UpdatePosition();

        tutorialSpeedMP = 1f;
        isTutorialSlowActive = false;

        currentDistance = 0.0f;
        distanceToCellEnd = 0.0f;
        distanceToNextCell = 0.0f;
        currentCellPositionOffset = new Vector3(0, 0, 0);

        UpdateDistancesToNextCell();

        float angle = 180f + Mathf.Rad2Deg * Mathf.Atan2(movingDirectionVector.x, movingDirectionVector.z);
        gameplay.playerCamera.ResetArmYaw(angle);
        isShifJump = false;
    }

    

    public void Restart()
    {
        // Clears the checkpoint state and flags, then reuses Start to rebuild position, speed and
        // distances.
        reviveCount = ReviveState.NoRevive;
        isInputEnabled = true;
        isInMovementJump = false;
        isJumping = false;
        speedModifier = 0;
        movingSpeed = topMovingSpeed;
        isJumping = false;
        var animator = this.gameObject.GetComponentInChildren<Animator>();
        animator.Rebind();
        Start();
    }
    public bool IsJumping()
	{
		return isJumping;
	}

	private void Update()
	{
		// While paused the animator is stopped and no movement or input runs, so the character
		// freezes in place.
		if (gameplay.IsGamePaused()) {
			this.gameObject.GetComponentInChildren<Animator> ().enabled = false;
			return;
		}
		else {
			this.gameObject.GetComponentInChildren<Animator> ().enabled = true;
		}
		this.GetComponentInChildren<Animator>().SetBool("turnR", false);
		this.GetComponentInChildren<Animator>().SetBool("turnL", false);
		// Skips one frame after gameplay raises firstFrame, before any distance is added.
		if (gameplay.firstFrame) {
			gameplay.firstFrame = false;
			return;
		}

		if (isInputEnabled && !gameplay.IsGamePaused ())
			UpdateInput ();
		
		// Effective speed factor. Example: boostSlowPower 0.15, speedModifier 4, halfway through a
		// cell (ratio 0.5) gives 1 + 0.15 × 4.5 = 1.675; with speedModifier −4 it gives 0.475. The
		// tutorial multiplier scales the result.
		float limitedModifier = (1.0f + boostSlowPower * (speedModifier + currentDistance / distanceToNextCell));
        limitedModifier *= tutorialSpeedMP;
		currentDistance += movingSpeed * limitedModifier * Time.deltaTime;
		// Standing on a MovingCell for 1.8 units without jumping kills the character, and the
		// boost trail is detached and destroyed.
		if (gameplay.field[currentCellPoint].HasFeature<MovingCell>() && currentDistance >= 1.8f && !isInMovementJump && !isJumping)
				{
					gameplay.Die();
		            if (boostPS)
		            {
		                boostPS.GetComponent<ParticleTrailEmitter>().isActive = false;
		                boostPS.transform.parent = null;
		                Destroy(boostPS);
		                boostPS = null;
		            }
		        }

		// Cell features are checked once the character has walked a hex radius from the cell
		// centre; this repeats each frame until a jump starts.
		if (!isJumping && currentDistance >= FieldBehavior.HexagonRadius)
		{
			var currentCell = gameplay.field[currentCellPoint];
			if (currentCell.HasFeature<SlipperyCell>())
				{
                    GetComponentInChildren<Animator>().SetBool("isSlide", true);
                    foxSounds.IceStart();
                }
				else
				{
                    GetComponentInChildren<Animator>().SetBool("isSlide", false);
                    foxSounds.IceStop();
                }
			if (currentCell.HasFeature<JumpCell>())
			{
			        foxSounds.Jump();
			        LevelGameManager.GetInstance().GCJump();
			        JumpCell jc = currentCell.GetComponent<JumpCell>();
				    isSlowJump = jc.slowJump;

					isJumping = true;
					isShifJump = false;
			        if (skrPS != null) skrPS.Pause();
			        jumpStartPoint = currentCellPoint;
			        
			        // A nonzero modifier is pushed one further from zero before scaling, so any
			        // boost lengthens the jump more than a plain ratio would.
			        float modifier = speedModifier;
			        if (speedModifier != 0)
			            modifier += 1;

			        float progress = modifier / boostSlowDuration;
					// The 0.01 × Sign nudge rounds halves away from zero instead of to even. With
					// boostSlowDuration 4: modifier 4 → 5/4 = 1.25 → length 4; modifier −3 → −2/4
					// = −0.5 → −0.51 → −1 → length 2; modifier 0 → length 3.
					jumpLength = defaultJumpLength + Mathf.RoundToInt(progress + 0.01f * Mathf.Sign(progress) );

					nextCellPoint = jumpStartPoint.MoveBy(currentDirection * jumpLength);
					jumpDirectionVector = gameplay.field.Grid[jumpStartPoint].transform.localPosition - gameplay .field.Grid[nextCellPoint].transform.localPosition;
	                jumpDirectionVector.y = 0;
					distanceToNextCell = jumpDirectionVector.magnitude - FieldBehavior.HexagonRadius;
					// Because isJumping is already set, this recomputes the distances toward the
					// cell jumpLength steps ahead.
					UpdateDistancesToNextCell();
			}
			else if (currentCell.HasFeature<MovingJumpCell>())
			{
			        foxSounds.Jump();
			        LevelGameManager.GetInstance().GCJump();
			        isInMovementJump = true;
				    isJumping = true;
					isShifJump = false;
			        if (skrPS != null) skrPS.Pause();
			        jumpStartPoint = currentCellPoint;
			        
			        float modifier = speedModifier;
			        if (speedModifier != 0)
			            modifier += 1;

			        float progress = modifier / boostSlowDuration;
					jumpLength = defaultJumpLength + Mathf.RoundToInt(progress + 0.01f * Mathf.Sign(progress) );
					// The jump vector's length and direction are measured between this fixed grid
					// point and the point jumpLength steps from it in the current direction, not
					// from the character's own cell.
					var movingJumpCell = new FlatHexPoint(18, 8);
					var movingJumpEndCell = movingJumpCell.MoveBy(currentDirection * jumpLength);
					jumpDirectionVector = gameplay.field.Grid[movingJumpCell].transform.localPosition - gameplay .field.Grid[movingJumpEndCell].transform.localPosition;
	                jumpDirectionVector.y = 0;
					Vector3 jumpDirectionWoDistance = jumpDirectionVector;
					jumpDirectionWoDistance.Normalize();
					// Shortens the flight vector by one hex radius, since the jump starts from the
					// cell edge rather than its centre.
					jumpDirectionVector = jumpDirectionVector - jumpDirectionWoDistance * FieldBehavior.HexagonRadius;

                    // Takeoff point: the start cell centre moved one radius along the jump
                    // direction, flattened to y = 0 for the position lookup.
                    Vector3 startPos =  gameplay.field.Grid[jumpStartPoint].transform.localPosition - jumpDirectionWoDistance * FieldBehavior.HexagonRadius;
                    Vector3 movingDirectionWoDistance = new Vector3(0, 0, 0);
                    if (currentCell.HasFeature<MovingCell>())
                        movingDirectionWoDistance = currentCell.GetComponent<MovingCell>().RealMovingDirection;
                    startPos.y = 0;
					distanceToNextCell = jumpDirectionVector.magnitude;
					// Flight time at the current effective speed; the landing cell found below is
					// where the character will be after this time.
					float jumpTime = distanceToNextCell / (movingSpeed * limitedModifier);
                    // Finds the landing cell for a flight of jumpTime starting at startPos, taking
                    // into account the moving direction when the current cell is itself a
                    // MovingCell; it may overwrite jumpDirectionVector.
                    nextCellPoint = gameplay.field.FindPointAtPosition(startPos, ref jumpDirectionVector, jumpTime, movingDirectionWoDistance);
				    if (jumpDirectionVector.magnitude != 0)
                    {
                        // With a landing found, the flight distance gets the radius back, and
                        // speed is set so the flight still lasts exactly jumpTime.
                        distanceToNextCell = jumpDirectionVector.magnitude + FieldBehavior.HexagonRadius;
						distanceToCellEnd = distanceToNextCell / 2.0f;
						movingSpeed = jumpDirectionVector.magnitude / jumpTime;
                    }
					else 
				    {
						// No landing vector: the jump continues as a normal grid jump of the full
						// reference length.
						isInMovementJump = false;
						distanceToNextCell = (gameplay .field.Grid[movingJumpCell].transform.localPosition - gameplay .field.Grid[movingJumpEndCell].transform.localPosition).magnitude;
						distanceToCellEnd = distanceToNextCell / 2.0f;
			        }
			}
			 else if (currentCell.HasFeature<ShiftGravityCell>())
				{
					foxSounds.Jump();
			        LevelGameManager.GetInstance().GCJump();
					// Gravity-shift jumps use jumpShiftLength and set isShifJump, which removes
					// the vertical arc in UpdatePosition.
					isSlowJump = true;
					isShifJump = true;
					isJumping = true;
			        if (skrPS != null) skrPS.Pause();
			        jumpStartPoint = currentCellPoint;
			        
			        float modifier = speedModifier;
			        if (speedModifier != 0)
			            modifier += 1;

			        float progress = modifier / boostSlowDuration;
					jumpLength = jumpShiftLength + Mathf.RoundToInt(progress + 0.01f * Mathf.Sign(progress) );

					nextCellPoint = jumpStartPoint.MoveBy(currentDirection * jumpLength);
					jumpDirectionVector = gameplay.field.Grid[jumpStartPoint].transform.localPosition - gameplay .field.Grid[nextCellPoint].transform.localPosition;
	                jumpDirectionVector.y = 0;
					distanceToNextCell = jumpDirectionVector.magnitude - FieldBehavior.HexagonRadius;
					UpdateDistancesToNextCell();
				}
		}
		
		if (isJumping == true)
		{
		        GetComponentInChildren<Animator>().SetBool("isJump", true);
				// Matches the jump animation to flight time. Example: speed 7 and length 3 give 1;
				// speed 3.5 and length 3 give about 0.29.
				GetComponentInChildren<Animator>().speed = Mathf.Pow((movingSpeed / 7f), 1.8f) * Mathf.Pow(3f / jumpLength, 1.5f);
				if (shadow)
				       shadow.SetActive(false);
		}
		 else
        {
				if (shadow)
		             shadow.SetActive(true);
        }
		
		// Walking characters enter this block 0.1 past the cell end; jumping ones only on landing.
		// It then runs every frame until the cell actually changes.
		if ((!isJumping && currentDistance > distanceToCellEnd + 0.1f) || 
		    ((isJumping && currentDistance >= distanceToNextCell)))
		{
			// On level 0 only, a hole ahead turns the character automatically toward the path
			// spline's direction.
			if (gameplay.levelID == 0 && gameplay.field[GetNextCellPoint()].HasFeature<HoleCell>())
			{
				float ourSplinePoint = gameplay.pathSpline.GetClosestPoint(gameObject.transform.position, 5);
                Quaternion ourSplineRotation = gameplay.pathSpline.GetOrientationOnSpline(ourSplinePoint);
                Vector3 oldVector = new Vector3(1, 0, 0);
                Vector3 currentDirection = this.gameObject.transform.rotation * oldVector;
                Vector3 newDirection = ourSplineRotation * oldVector;
                // Yaw between the character's X axis and the spline's; above 180 the spline lies
                // to one side, so Turn.Left is used, otherwise Turn.Right.
                float angle = Quaternion.FromToRotation(currentDirection, newDirection).eulerAngles.y;
                if (angle > 180)
				{
					ChangeDirection(Turn.Left);
				}
				else
				{
					ChangeDirection(Turn.Right);
				}
			}

			var currentCell = gameplay.field[currentCellPoint];
			if (currentCell.HasFeature<SwampCell>())
			{
				// Sinking accumulates per frame only while inside this window, so depth depends on
				// how long it takes to reach the next cell.
				sinkHeightDelta -= sinkSpeed * Time.deltaTime;
			}
			else
			{
				sinkHeightDelta = 0;
			}

			nextCellPoint = GetNextCellPoint();
			// An unreachable next cell kills the character as soon as it crosses the cell end,
			// before it gets to the next cell.
			bool go = IsCellReachable(nextCellPoint);
			if (!go) {
				gameplay.Die ();

				if (boostPS) {
					boostPS.GetComponent<ParticleTrailEmitter> ().isActive = false;
					boostPS.transform.parent = null;
					Destroy (boostPS);
					boostPS = null;
				}
			}
			

			else if (currentDistance >= distanceToNextCell)
			{
                // ChangeCurrentCell runs first, so below nextCellPoint equals the cell just
                // reached until the teleport check replaces it.
                LevelGameManager.GetInstance().GCStep();
				ChangeCurrentCell(nextCellPoint);
				currentCell = gameplay.field[currentCellPoint];
				currentCell.CellReached(gameplay);

				// A checkpoint stores its point, direction, time and gold and snapshots gameplay,
				// for Revive to restore later.
				if (gameplay.field[nextCellPoint].HasFeature<ReviveCell>())
				{
						lastReviveDirection = gameplay.field[nextCellPoint].GetComponent<ReviveCell>().direction;
						lastRevivePoint = nextCellPoint;
						lastReviveTime = gameplay.levelTime;
                        LastReviveDrops = gameplay.gold;
						gameplay.Snapshot();

						foxSounds.TaDam();

						// The state only moves from NoRevive to Revive. A later checkpoint never
						// changes ReviveUsed back.
						if (reviveCount == ReviveState.NoRevive)
						{
							reviveCount = ReviveState.Revive;
						}
				}

				// Teleport: the character is hidden and moves at six times the speed toward the
				// destination cell; arrival in ChangeCurrentCell divides by 3 and shows it again.
				if (gameplay.field[nextCellPoint].HasFeature<TeleportCell>())
				{
                    TeleportCell teleportCell = gameplay.field[nextCellPoint].GetComponent<TeleportCell>();
					HexCell teleportTo = teleportCell.GetTeleportCell();
					if (teleportTo != null)
					{
							foxSounds.Teleport();
							isInTeleport = true;
						movingSpeed *= 6;
						// Looks up the grid point whose cell is the teleport target's TileCell;
						// First requires that one exists.
						nextCellPoint = gameplay.field.Grid.WhereCell(c => c == teleportTo.GetComponent<TileCell>()).First();
						gameObject.GetComponentInChildren<Renderer>().enabled = false;
                        if (teleportStart)
                            Instantiate(teleportStart, transform.position, new Quaternion(0, 0, 0, 0));

                    }
				}

				// Queued turns wait on slippery and rotating cells and resume on the next ordinary
				// cell.
				if (nextDirections.Count() > 0 && !currentCell.HasFeature<SlipperyCell>() && !currentCell.HasFeature<RotateCell>())
				{
					Turn newTurn = nextDirections.First();
					ChangeDirection(newTurn);
					nextDirections.RemoveAt(0);
				}
				isInMovementJump = false;
					
				if (skrPS != null)
	            	skrPS.Play();
				if (isJumping)
				{
					foxSounds.Fall();
				}
				isJumping = false;
		        GetComponentInChildren<Animator>().SetBool("isJump", false);
				GetComponentInChildren<Animator>().speed = 1;
				isShifJump = false;
				// Decays the modifier by one per cell toward zero and clamps at zero if it would
				// cross it, e.g. 4 → 3, and 0.5 → −0.5 → 0.
				if (speedModifier != 0)
	            {
	                int sgn = (int)Mathf.Sign(speedModifier);
	                speedModifier += -sgn;

	                if (sgn != (int)Mathf.Sign(speedModifier))
	                    speedModifier = 0;
	            }
	            else if (boostPS != null && disableBoostCoroutine == null)
		        {
		                // Once the modifier is zero, the trail is removed after a delay; the null
		                // check keeps a second coroutine from starting.
		                disableBoostCoroutine = StartCoroutine(StopBoostCoroutine());
		         }

				UpdateDistancesToNextCell();

				if (isJumping == false)
				{
					// Progress and finish checks run only after a landing or step, never mid-jump.
					UpdateProgress();

					if (currentCellPoint == gameplay.field.FinishCellPoint)
					{
						gameplay.Finish();
					}
				}
			}
		}

		UpdatePosition();
	}

	// ========================================================
	public bool SetBoostPS(ref GameObject inBoostPS)
	{
				// Only one trail can be attached; the caller keeps its object when false is
				// returned.
				if(boostPS != null)
				{
						return false;
				}

				boostPS = inBoostPS;
		       	boostPS.transform.parent = transform;
		       	boostPS.GetComponent<ParticleTrailEmitter>().CharacterMode = true;
		        // Parents the trail and places it slightly above and behind the character, in
		        // local coordinates.
		        boostPS.transform.localPosition = new Vector3(0, 0.4f, -0.5f);
				return true;
	}
	void OnTriggerEnter(Collider other)
	{
		// Touching an object named FailTrigger kills the character and detaches and destroys the
		// boost trail, as in Update.
		if (other.gameObject.name == "FailTrigger") {

            gameplay.Die ();
			
			if (boostPS)
			{
				boostPS.GetComponent<ParticleTrailEmitter>().isActive = false;
				boostPS.transform.parent = null;
				Destroy(boostPS);
				boostPS = null;
			}
		}
	}
	// ========================================================
	private void UpdatePosition()
	{
		// Direction from the movement origin to the next cell's centre; its length is dropped by
		// Normalize below.
		movingDirectionVector = GetNextCellPosition() - lastCellPosition;
		if (isInMovementJump)
		{
			movingDirectionVector = jumpDirectionVector;
			// During a moving-jump the direction comes from the stored flight vector rotated by
			// −90° about Y.
			movingDirectionVector = Quaternion.Euler (0, -90, 0) * movingDirectionVector;
		}
		// Toward an unreachable cell the path stays level instead of sloping toward that cell's
		// height.
		if (!IsCellReachable(GetNextCellPoint()))
		{
			movingDirectionVector.y = 0;
		}

		movingDirectionVector.Normalize();

		// Position along the segment at currentDistance, raised by characterHeight and lowered by
		// any swamp sink.
		Vector3 offset = movingDirectionVector * currentDistance + new Vector3(0, characterHeight + sinkHeightDelta, 0);
		Vector3 position = lastCellPosition + offset;

		gameObject.transform.position = position;
		if (isJumping)
		{
			FlatHexPoint jumpToPoint = jumpStartPoint.MoveBy(currentDirection * jumpLength);
			if (isInMovementJump)
				jumpToPoint = nextCellPoint;

			var jumpTarget = gameplay.field.Grid[jumpToPoint];
			var jumpHexTarget = jumpTarget.gameObject.GetComponent<HexCell>();
			// Flight progress from 0 at takeoff (one radius from the start centre) to 1 at
			// landing.
			float progress = (currentDistance - FieldBehavior.HexagonRadius) / (distanceToNextCell - FieldBehavior.HexagonRadius);
			
			float targetY = jumpHexTarget.transform.position.y;
			
			float jumpTargetY = gameplay.field.Grid[jumpStartPoint].gameObject.GetComponent<HexCell>().transform.position.y;
			
				
				float height = jumpLength / 2.0f;
				float elasticity = 1;
				// Sine arc whose peak is half the jump length, plus a linear blend between cell
				// heights. Example: length 3, progress 0.5, equal heights gives +1.5.
				// Gravity-shift jumps get no offset.
				float jumpOffset =  isShifJump 
						? 0
						: Mathf.Sin(progress * elasticity * Mathf.PI) * height + (targetY - jumpTargetY) * progress;
			
			var newPos = jumpTargetY + characterHeight + jumpOffset;
			var oldPos = gameObject.transform.position;
			gameObject.transform.position = new Vector3(oldPos.x, newPos, oldPos.z);
		}
		else
		{
			// Outside jumps and teleports, speed goes back to the base value, undoing the
			// movement-jump speed change.
			if (!isInTeleport)
				movingSpeed  = topMovingSpeed;
		}

		if (movingDirectionVector.magnitude > 0)
		{
			// The extra 180° turn matches the model's backward facing, as in Start.
			gameObject.transform.rotation = Quaternion.LookRotation(movingDirectionVector);
			gameObject.transform.Rotate(new Vector3(0, 180, 0));
		}
	}

	// ========================================================
    private void ChangeCurrentCell(FlatHexPoint nextCell)
	{
		// currentCellPoint is assigned first, so the two positions below both read the new cell.
		currentCellPoint = nextCell;
		Vector3 currentCellPosition = gameplay.field.Grid[currentCellPoint].transform.position;
		Vector3 newCellPosition = gameplay.field.Grid[nextCell].transform.position;
		Vector3 movingDirectionWoDistance = (newCellPosition - lastCellPosition);
		movingDirectionWoDistance.Normalize();

		currentCellPositionOffset.Set(0, 0, 0);
		// After a moving-jump or teleport, distances restart from zero, speed is divided by 3 and
		// the hidden model is shown again with an arrival effect.
		if (isInMovementJump || isInTeleport)
		{
            currentDistance = 0;
			distanceToNextCell = 0;
			isInTeleport = false;
			movingSpeed /= 3;
			gameObject.GetComponentInChildren<Renderer>().enabled = true;
            if (teleportEnd)
                Instantiate(teleportEnd, transform.position, new Quaternion(0, 0, 0, 0));
        }
		else
		{
			// Carries the overshoot into the new cell, e.g. 1.9 travelled over a 1.73 step leaves
			// 0.17.
			currentDistance = currentDistance - distanceToNextCell;
		}
		isFastTurnAvailable = true;
	}
		

	// ========================================================
	private void ChangeDirection(Turn newDirection)
	{
		
		// Captures the character's current ground point as an offset from the cell centre and
		// restarts the distance there, so the turn happens in place mid-cell.
		Vector3 currentCellPosition = gameplay.field.Grid[currentCellPoint].transform.position;
		Vector3 newCellPosition = GetNextCellPosition();

		Vector3 movingDirectionWoDistance = (newCellPosition - lastCellPosition);
		movingDirectionWoDistance.Normalize();
		currentCellPositionOffset = lastCellPosition + movingDirectionWoDistance * currentDistance - currentCellPosition;
		currentCellPositionOffset.y = 0;
		currentDistance = 0;
		switch (newDirection)
		{
			// Left rotates by 300 (−60) and Right by 60; the animator flags are set crosswise,
			// turnR for Left and turnL for Right.
			case Turn.Left:	   currentDirection = currentDirection.Rotate300(); GetComponentInChildren<Animator>().SetBool("turnR", true); break;
			case Turn.Right:	   currentDirection = currentDirection.Rotate60();  GetComponentInChildren<Animator>().SetBool("turnL", true); break;
			case Turn.Right120:	   currentDirection = currentDirection.Rotate120();  break;
			case Turn.Left120:	   currentDirection = currentDirection.Rotate240();  break;
		}

		UpdateDistancesToNextCell();

		// Uses up this cell's single immediate turn; queued turns still apply on arrival.
		isFastTurnAvailable = false;
	}
	

	// ========================================================
	private void UpdateDistancesToNextCell()
	{
		Vector3 currentCellPosition = gameplay.field.Grid[currentCellPoint].transform.position;
		Vector3 newCellPosition = GetNextCellPosition();
		// For an unreachable target the height difference is ignored, so the distance is measured
		// level.
		if (!IsCellReachable(GetNextCellPoint()))
			newCellPosition.y = currentCellPosition.y;

		// Centre-to-centre spacing; half of it is subtracted, so the cell end lies halfway between
		// the two cells. A moving-jump keeps the distanceToNextCell it set itself.
		float directionXZMagnitude = (currentCellPosition - newCellPosition).magnitude;
		if (!isInMovementJump)
			distanceToNextCell = (lastCellPosition - newCellPosition).magnitude;
		distanceToCellEnd = distanceToNextCell - directionXZMagnitude / 2.0f;
	}

	private bool IsCellReachable(FlatHexPoint cellPoint)
	{
		// Points outside the grid, or with no cell, cannot be entered.
		if 	(gameplay.field.Grid.Contains(cellPoint))
		{
			var block = gameplay.field.Grid[cellPoint];
			if (block == null)
				return false;
			var hexCell = block.gameObject.GetComponent<HexCell>();
			// Teleporting allows any cell. Otherwise the cell must be a NormalCell; when walking
			// it must also have level above −0.5, drop at most 1.1, rise under 0.55 and be active.
			// Example: from level 1, levels 0 and 1.5 pass and level 2 fails. Jumping skips all
			// but the NormalCell check.
			if (isInTeleport 
                || (hexCell.HasFeature<NormalCell>() && (isJumping || hexCell.cellLevel > -0.5f)
				&& (isJumping || gameplay.field[currentCellPoint].cellLevel - hexCell.cellLevel <= 1.1)
				&& (isJumping || hexCell.cellLevel - gameplay.field[currentCellPoint].cellLevel < 0.55f && hexCell.active 
                )))

			     	return true;
			 else
			 	return false;
		}
		else
			return false;
    }

	private void DebugPoint(Vector3 position)
	{
		// Marks a world position with a tenth-scale copy of the current cell's bonus prefab named
		// Test.
		var block = gameplay.field.Grid[currentCellPoint];
		var hexCell = block.gameObject.GetComponent<HexCell>();
		var point = Instantiate(hexCell.bonusPrefab);
		point.name = "Test";
		point.transform.position = position;
		float scale = 0.1f;
		point.transform.localScale = new Vector3(scale, scale, scale);
	}

    public void InstantiateRevivePS(Vector3 pos)
    {
        // Spawns the pooled checkpoint effect 0.7 above the given point.
        if (saveCheckpointPS)
            PoolManager.SpawnObject(saveCheckpointPS, pos + new Vector3(0, 0.7f, 0), new Quaternion(0, 0, 0, 0));
    }

    public void InstantiateBonusPS(Vector3 pos)
    {
        // Spawns the pooled bonus effect 0.7 above the given point.
        if (bonusPS)
            PoolManager.SpawnObject(bonusPS, pos + new Vector3(0, 0.7f, 0), new Quaternion(0,0,0,0));
    }

	private void UpdateInput()
	{
		FlatHexPoint newDirection = currentDirection;

		FlatHexPoint resultDirection = newDirection;
		Turn resultDirectionTurn = Turn.NoTurn;

		// Left arrow maps to Turn.Right and right arrow to Turn.Left; when several inputs arrive
		// in one frame, the last one read wins.
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			resultDirectionTurn = Turn.Right;
			resultDirection = newDirection.Rotate60();
		}
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			resultDirectionTurn = Turn.Left;
			resultDirection = newDirection.Rotate300();
		}
		
		// Each touch that began this frame picks a side; touches override keys, and later touches
		// override earlier ones.
		foreach (var touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				// Touches left of half the screen resolution's width map to Turn.Right, all others
				// to Turn.Left.
				Resolution res = Screen.currentResolution;
				if (touch.position.x < res.width / 2)
				{
					resultDirectionTurn = Turn.Right;
					resultDirection = newDirection.Rotate60();
				}
				else
				{
					resultDirectionTurn = Turn.Left;
					resultDirection = newDirection.Rotate300();
				}
			}
		}
		if (resultDirectionTurn != Turn.NoTurn)
		{				
			// A turn applies at once only when walking, before the cell end, with no queued turns,
			// this cell's turn unused, and the cell neither slippery nor rotating.
			if (!isJumping && isFastTurnAvailable && currentDistance < distanceToCellEnd  
				&& nextDirections.Count == 0 && !gameplay.field[currentCellPoint].HasFeature<SlipperyCell>() && !gameplay.field[currentCellPoint].HasFeature<RotateCell>())
			{
				ChangeDirection(resultDirectionTurn);
			}
			else
			{
				// Otherwise it waits in the queue for the next cell arrival in Update.
				nextDirections.Add(resultDirectionTurn);
			}
		}
	}

	// ========================================================
	FlatHexPoint GetNextCellPoint()
	{
		// Steps jumpLength cells while jumping and one otherwise; moving-jumps and teleports use
		// the stored target.
		int stepX = isJumping ? jumpLength : 1;
		if (isInMovementJump || isInTeleport)
			return nextCellPoint;
		return currentCellPoint.MoveBy(currentDirection * stepX);
	}

	public Vector3 GetNextCellPosition()
	{
		
		Vector3 nextCellPosition;
		FlatHexPoint point = GetNextCellPoint();
		if (gameplay.field .Grid.Contains(point))
		{
			nextCellPosition = gameplay.field.Grid[point].transform.position;
		}
		else
		{
			// Off the grid, extrapolates one more step from the cell behind, keeping the current
			// cell's height.
			Vector3 currentCellPosition = gameplay.field.Grid[currentCellPoint].transform.position;	
			Vector3 oldPosition = gameplay.field.Grid[currentCellPoint - currentDirection].transform.position;
			oldPosition.y = currentCellPosition.y;
			nextCellPosition = currentCellPosition + (currentCellPosition - oldPosition);
		}
		return nextCellPosition;
	}

	private void UpdateProgress()
	{
		// Reads the level completion percentage after each step or landing.
		int percent = gameplay.GetLevelPercent();
	}

	public void TurnRight()
	{
		// Same mapping as the right arrow: Turn.Left, a 300 rotation.
		ChangeDirection(Turn.Left);
	}

	public void TurnLeft()
	{
		// Same mapping as the left arrow: Turn.Right, a 60 rotation.
		ChangeDirection(Turn.Right);
	}

	public void Rotate120()
    {
        // Turns 120 in place and plays the turn sound; no animator flag is set for this case.
        ChangeDirection(Turn.Right120);
        foxSounds.Turn();
    }
	
	public void Rotate240()
    {
        ChangeDirection(Turn.Left120);
        foxSounds.Turn();
    }
	
	public void Boost()
	{
		// A new boost cancels pending trail removal, so the current trail stays attached.
		if (disableBoostCoroutine != null)
        {
			StopCoroutine (disableBoostCoroutine);
			disableBoostCoroutine = null;
		}

        foxSounds.Fast();
		if (boostPickupPS)
           PoolManager.SpawnObject(boostPickupPS, transform.position, new Quaternion(0, 0, 0, 0));
        
		// Adds boostSlowDuration, e.g. 4, which with the default power raises speed 60% and decays
		// by one per cell.
		speedModifier += boostSlowDuration;
	}

	public void Slow()
	{
		foxSounds.Slow();

		// Slow is weaker the further the modifier is from zero. Example: top 4.667, modifier 0
		// gives −4; modifier 4 or −4 gives int(4 × 0.667 / 4.667) = 0, so no change.
		speedModifier -= (int)(boostSlowDuration * Mathf.Abs(topMovingSpeed - Mathf.Abs(speedModifier))/topMovingSpeed);
	}

    private IEnumerator StopBoostCoroutine()
    {
        // Waits 0.8 s, then detaches and destroys the trail so SetBoostPS can accept a new one.
        yield return new WaitForSeconds(0.8f);
        if (boostPS)
        {
            boostPS.GetComponent<ParticleTrailEmitter>().isActive = false;
            boostPS.transform.parent = null;
            Destroy(boostPS);
        }

        // Clears the handle so Update can schedule a new removal later.
        boostPS = null;
        disableBoostCoroutine = null;
        yield break;
    }
    public void ClearInput()
    {
        // Drops all queued turns; turns already applied stay.
        nextDirections.Clear();
    }
}
