/*
 * Sets TakeOff to false on the Animator that GetComponentInParent finds.
 */
using UnityEngine;

public class ResetSpring : MonoBehaviour
{
    public void ResetAnimState()
    {
        GetComponentInParent<Animator>().SetBool("TakeOff", false);
    }
}
