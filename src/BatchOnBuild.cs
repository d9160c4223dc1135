/*
 * At start, batches each active MeshBatcher whose batchOnStart flag is off.
 */
using UnityEngine;
 
public class BatchOnBuild : MonoBehaviour
{
 
  public void Start ()
  {
    MeshBatcher[] batchers = FindObjectsOfType(typeof(MeshBatcher)) as MeshBatcher[];
    foreach(MeshBatcher batcher in batchers) {
      if(!batcher.batchOnStart)
        batcher.Batch();
    }
  }
}
