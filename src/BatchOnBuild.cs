using UnityEngine;
 
public class BatchOnBuild : MonoBehaviour
{
 
  public void Start ()
  {
    MeshBatcher[] holderes = FindObjectsOfType(typeof(MeshBatcher)) as MeshBatcher[];
    foreach(MeshBatcher holder in holderes) {
      // Only batchers not set to batch on start are combined here.
      if(!holder.batchOnStart)
        holder.Batch();
    }
  }
}
