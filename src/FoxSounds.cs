/*
 * Plays the fox's sound effects. Each public method plays its AudioSource only while the saved
 * settings on the LevelGameManager instance have shotsEnabled set. Drop rises in pitch when drops
 * come in quick succession: each drop adds one to a timer that Update drains back toward zero.
 * IceStart and IceStop check isPlaying, so repeated calls neither restart nor re-stop the ice
 * sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class FoxSounds : MonoBehaviour {

	[SerializeField]
	private AudioSource jumpUp;

	[SerializeField]
	private AudioSource turn;

	[SerializeField]
	private AudioSource drop;

	[SerializeField]
	private AudioSource fast;

	[SerializeField]
	private AudioSource slow;

	[SerializeField]
	private AudioSource ice;

	[SerializeField]
	private AudioSource button;

	[SerializeField]
	private List<AudioSource> fails;

	[SerializeField]
	private AudioSource success;

	[SerializeField]
	private AudioSource teleport;

	/// <summary>
	/// Taken from the inspector pitch in Start, before any Drop changes it, so every later pitch is
	/// built on the original value.
	/// </summary>
	private float dropPitchBase;
	private float dropPitchTimer;

	[SerializeField]
	private float dropTimeOfReset = 1f;

	[SerializeField]
	private float dropPitchMultiplier = 0.1f;
	
	[SerializeField]
	private AudioSource taDam;

	// Use this for initialization
	void Start () 
	{
		dropPitchBase = drop.pitch;
		dropPitchTimer = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (dropPitchTimer > 0) {
			// Drains one unit every dropTimeOfReset seconds; it stops once it is at or below zero,
			// so it can end slightly negative.
			dropPitchTimer -= Time.deltaTime / dropTimeOfReset;
		}
	}
	
	public void Jump() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			jumpUp.Play ();	
		}
	}
	public void Turn() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			turn.Play ();
		}
	}
	/// <summary>
	/// Fall and Step do nothing; FoxAnimationSounds forwards animation step events to Step.
	/// </summary>
	public void Fall() {}
	public void Step() {
	}
	public void Drop() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			// Example with base 1 and multiplier 0.1: a first drop plays at 1.0; a second drop
			// right after plays near 1.1, because the timer is raised only after each Play.
			drop.pitch = dropPitchBase + dropPitchMultiplier * dropPitchTimer;
			drop.Play ();
			dropPitchTimer++;
		}
	}
	public void Fast() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			fast.Play ();
		}
	}
	public void Slow() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			slow.Play ();
		}
	}
	public void Button() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			button.Play ();
		}
	}
	public void Fail() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			// Random.Range with ints excludes the upper bound, so any entry can be picked; an
			// empty list throws.
			fails[Random.Range(0, fails.Count)].Play ();
		}
	}
	public void Success() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			success.Play ();
		}
	}
	public void IceStart() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			if (!ice.isPlaying) {
				ice.Play();
			}		
		}
	}
	public void IceStop() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			if (ice.isPlaying) {
				ice.Stop();
			}
		}
	}

	public void Teleport() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			teleport.Play ();
		}
	}
	
	public void TaDam() {
		if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().shotsEnabled) {
			taDam.Play ();
		}
	}
}
