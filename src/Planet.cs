using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A planet of the main menu's picker. MainMenu copies the save into the public fields and the
/// planet shows them every frame.
/// </summary>
public class Planet : MonoBehaviour {
    public bool isLocked;
    public bool clock;
    public bool drop;
    public bool fire;
    public int percentPassed;
    public bool unlockEnabled;

    [SerializeField]
    GameObject lockSign = null;
    [SerializeField]
    GameObject clockBadge = null;
    [SerializeField]
    GameObject dropBadge = null;
    [SerializeField]
    GameObject fireBadge = null;
    [SerializeField]
    Text percentText = null;
    [SerializeField]
    GameObject unlockButton = null;

    void Update() {
        this.lockSign.SetActive(this.isLocked);
        this.clockBadge.SetActive(this.clock);
        this.dropBadge.SetActive(this.drop);
        this.fireBadge.SetActive(this.fire);
        this.percentText.text = this.percentPassed.ToString() + "%";
        this.unlockButton.SetActive(this.unlockEnabled);
    }
}
