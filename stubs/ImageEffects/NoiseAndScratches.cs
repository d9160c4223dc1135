// Replacement for the standard assets image effects: the film grain effect (only enabled is used)
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class NoiseAndScratches : MonoBehaviour
	{
	}
}
