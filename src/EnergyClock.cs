/*
 * Exposes the clock image's fill amount, 0 to 1 in Unity UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyClock : MonoBehaviour {
    [SerializeField]
    Image clockImage = null;

    public float fillAmount {
        get { return this.clockImage.fillAmount; }
        set { this.clockImage.fillAmount = value; }
    }
}
