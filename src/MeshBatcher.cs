/*
 * Combines this object's child meshes for static batching, optionally at Start.
 */
using UnityEngine;

public class MeshBatcher : MonoBehaviour
{
    public bool batchOnStart;

    void Start()
    {
        if (batchOnStart)
            Batch();
    }

    public void Batch()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
}
