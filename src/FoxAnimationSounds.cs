using UnityEngine;

public class FoxAnimationSounds : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	//Animation event
	private void Step()
	{
		// Needs a Character component in a parent.
		GetComponentInParent<Character>().foxSounds.Step();
	}
}
