/*
 * Base component for a cell's feature: subclasses override the empty material, reset, snapshot and
 * revive hooks, and reach their cell through GetHexCell.
 */
using UnityEngine;

public class CellFeature : MonoBehaviour {

	// HexCell applies only the material of the most important feature.
	public int importance = 0;

	protected bool m_isPassable = true;

	public virtual void Start(){
		m_isPassable = true;
	}

	public virtual void ResetMaterial(){
	}

	public virtual void ResetFeature(bool isInEditor){
	}

	public virtual void Snapshot(bool isInEditor = false){
	}

	public virtual void Revive(bool isInEditor = false){
	}

	public void SetMaterial(Material m){
		// Assigning sharedMaterial swaps the asset directly, without making a per-renderer copy.
		GetComponent<Renderer> ().sharedMaterial = m;
	}

	public HexCell GetHexCell(){
		return GetComponent<HexCell> ();
	}
}
