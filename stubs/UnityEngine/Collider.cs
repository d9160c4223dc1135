// Stand-in for the Unity engine: Collider (a box: bounds from the transform's position and size times lossyScale).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = new Vector3(1, 1, 1);

        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
    }
}
