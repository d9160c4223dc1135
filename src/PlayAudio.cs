using UnityEngine;

public class PlayAudio : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}

    void OnDestroy()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
