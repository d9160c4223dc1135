/*
 * Fills the sibling Text with the manager's localized string for `key` on Start, on every enable,
 * and whenever UpdateText is called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour {
    [SerializeField]
    private string key;
    void Start() {
        this.UpdateText();
    }

    void OnEnable() {
        this.UpdateText();
    }
    void Update() {
    }

    public void UpdateText() {
        this.gameObject.GetComponent<Text>().text = BaseGameManager<LevelGameManager>.GetInstance().GetString(this.key);
    }
}
