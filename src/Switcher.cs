using UnityEngine;

public class Switcher : MonoBehaviour {
    public bool currentState;

    [SerializeField]
    GameObject onState = null;
    [SerializeField]
    GameObject offState = null;

    // The caller sets currentState first; this only shows it.
    public void Clicked() {
        this.onState.SetActive(this.currentState);
        this.offState.SetActive(!this.currentState);
    }
}
