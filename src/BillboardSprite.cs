/*
 * Each physics step, turns the object to match only the main camera's yaw, keeping it upright.
 */
using UnityEngine;
 
public class BillboardSprite : MonoBehaviour
{
 
  Camera cam;
 
  // Use this for initialization
  void Start ()
  {
    cam = Camera.main;
  }
 
  void FixedUpdate ()
  {
    Vector3 eu = cam.transform.rotation.eulerAngles;
    eu.x = 0;
    eu.z = 0;
    transform.rotation = Quaternion.Euler(eu);
  }
}
