// Replacement for the spline library: a polyline through the child transforms, parameterised by length
using UnityEngine;

public class Spline : MonoBehaviour
{
	private Vector3[] Nodes()
	{
		var nodes = new Vector3[transform.childCount];
		for (int i = 0; i < nodes.Length; i++)
			nodes[i] = transform.GetChild(i).position;
		return nodes;
	}

	private static float Length(Vector3[] nodes)
	{
		float length = 0;
		for (int i = 1; i < nodes.Length; i++)
			length += (nodes[i] - nodes[i - 1]).magnitude;
		return length;
	}

	// Exact projection on each segment, so the iteration count is not needed.
	public float GetClosestPoint(Vector3 position, int iterations)
	{
		var nodes = Nodes();
		float best = float.MaxValue, bestLength = 0, walked = 0;
		for (int i = 1; i < nodes.Length; i++)
		{
			Vector3 segment = nodes[i] - nodes[i - 1];
			Vector3 toPosition = position - nodes[i - 1];
			float length = segment.magnitude;
			float along = length > 0 ? Vector3.Dot(segment, toPosition) / length : 0;
			along = Mathf.Clamp(along, 0, length);
			float distance = (toPosition - segment * (length > 0 ? along / length : 0)).magnitude;
			if (distance < best)
			{
				best = distance;
				bestLength = walked + along;
			}
			walked += length;
		}
		return walked > 0 ? bestLength / walked : 0;
	}

	// The segment index and the fraction along it at parameter t (0..1 by length).
	private int Segment(Vector3[] nodes, float t, out float fraction)
	{
		float target = Mathf.Clamp01(t) * Length(nodes);
		int i = 1;
		float length = (nodes[1] - nodes[0]).magnitude;
		while (target > length && i < nodes.Length - 1)
		{
			target -= length;
			i++;
			length = (nodes[i] - nodes[i - 1]).magnitude;
		}
		fraction = length > 0 ? Mathf.Clamp01(target / length) : 0;
		return i;
	}

	public Vector3 GetPositionOnSpline(float t)
	{
		var nodes = Nodes();
		float fraction;
		int i = Segment(nodes, t, out fraction);
		return nodes[i - 1] + (nodes[i] - nodes[i - 1]) * fraction;
	}

	public Quaternion GetOrientationOnSpline(float t)
	{
		var nodes = Nodes();
		float fraction;
		int i = Segment(nodes, t, out fraction);
		// This is the direction of the segment holding t, so the orientation jumps at each node
		// instead of turning smoothly as it would along a curve.
		return Quaternion.LookRotation(nodes[i] - nodes[i - 1]);
	}
}
