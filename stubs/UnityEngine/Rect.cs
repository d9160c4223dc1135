// Stand-in for the Unity engine: Rect (2D rectangle) and Resolution (screen size)
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public float xMin { get { return x; } }
        public float xMax { get { return x + width; } }
        public float yMin { get { return y; } }
        public float yMax { get { return y + height; } }

    }

    public struct Resolution
    {
        public int width, height;
    }
}
