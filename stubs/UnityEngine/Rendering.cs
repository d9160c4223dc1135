// Stand-in for the Unity engine: Material, Renderer, MeshRenderer, TrailRenderer, Mesh, MeshFilter, Light, Sprite, StaticBatchingUtility
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal object owner;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { float v; floats.TryGetValue(property, out v); return v; }
        public void SetColor(string property, Color value) { colors[property] = value; }
        public Color GetColor(string property) { Color c; colors.TryGetValue(property, out c); return c; }

        // Renderer.material's rule: a copy that belongs to the renderer that asked.
        internal static Material InstanceFor(object renderer, Material m)
        {
            if (m == null || m.owner == (object)renderer) return m;
            Material copy = new Material(m);
            copy.name = m.name + " (Instance)";
            copy.owner = renderer;
            return copy;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] slots = new Material[0];

        public Material[] sharedMaterials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = (Material[])value.Clone(); }
        }

        public Material sharedMaterial
        {
            get { return slots.Length > 0 ? slots[0] : null; }
            set { Material[] s = slots.Length > 0 ? (Material[])slots.Clone() : new Material[1]; s[0] = value; slots = s; }
        }

        public Material[] materials
        {
            get
            {
                Material[] s = new Material[slots.Length];
                for (int i = 0; i < s.Length; i++) s[i] = Material.InstanceFor(this, slots[i]);
                slots = s;
                return (Material[])s.Clone();
            }
            set { sharedMaterials = value; }
        }

        public Material material
        {
            get
            {
                if (slots.Length == 0) return null;
                sharedMaterial = Material.InstanceFor(this, slots[0]);
                return slots[0];
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// Empty because this stub keeps no trail points; in Unity Clear removes every point of the
        /// trail.
        /// </summary>
        public void Clear() { }
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        int[] tris = new int[0];
        internal object owner;
        public Bounds bounds;

        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }

        // One submesh only.
        public int[] GetTriangles(int submesh) { return triangles; }
        /// <summary>
        /// The submesh index is ignored, so any index replaces the one triangle list; Unity keeps
        /// separate lists for each submesh.
        /// </summary>
        public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
        public void SetVertices(List<Vector3> inVertices) { verts = inVertices.ToArray(); }
        /// <summary>
        /// Only channel 0 is stored and other channels are dropped; Unity keeps separate UV sets
        /// for its further channels.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> inUVs) { if (channel == 0) uvs = inUVs.ToArray(); }

        public void RecalculateBounds()
        {
            if (verts.Length == 0) { bounds = new Bounds(); return; }
            Vector3 min = verts[0], max = verts[0];
            foreach (Vector3 v in verts)
            {
                min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>
        /// Empty because this stub keeps no normals; in Unity this call computes normals from the
        /// triangles.
        /// </summary>
        public void RecalculateNormals() { }
        public void MarkDynamic() { }

        internal Mesh CopyFor(object filter)
        {
            Mesh m = new Mesh();
            m.name = name + " Instance";
            m.verts = verts; m.uvs = uvs; m.tris = tris; m.bounds = bounds;
            m.owner = filter;
            return m;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        // Unity's rule: the first read gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) sharedMesh = new Mesh { owner = this };
                else if (sharedMesh.owner != (object)this) sharedMesh = sharedMesh.CopyFor(this);
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1, shadowStrength = 1;
    }

    public class Sprite : Object { }

    // Batching only saves draw calls; with nothing drawn there is nothing to combine.
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
