/*
 * Swaps materials on every active Renderer in the scene using the oldMat → newMat pairs, on Start
 * and again whenever Restart is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialChanger : MonoBehaviour {
    [System.Serializable]
    public struct MaterialPair {
        public Material oldMat;
        public Material newMat;
    }

    public List<MaterialPair> materialPairs = new List<MaterialPair>();

    protected void Start() {
        this.ChangeMaterials();
    }
    public void Restart() {
        this.ChangeMaterials();
    }

    public void ChangeMaterials() {
        foreach (Renderer renderer in FindObjectsOfType<Renderer>()) {
            // sharedMaterials returns a copy of the array, so the edits only take effect through
            // the assignment at the end of the loop.
            Material[] materials = renderer.sharedMaterials;
            for (int i = 0; i < materials.Length; i++) {
                // Only the first matching pair applies, so pairs do not chain.
                foreach (MaterialPair pair in this.materialPairs) {
                    if (materials[i] == pair.oldMat) {
                        materials[i] = pair.newMat;
                        break;
                    }
                }
            }
            // Assigning sharedMaterials changes the renderer's material references without
            // creating per-renderer material instances.
            renderer.sharedMaterials = materials;
        }
    }
}
