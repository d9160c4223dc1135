// Stand-in for the Unity engine: RectTransform (anchors, offsets, anchored position and rect of a UI element).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 aMin = new Vector2(0.5f, 0.5f), aMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        // Changing the anchors keeps anchoredPosition and sizeDelta, as in Unity.
        public Vector2 anchorMin { get { return aMin; } set { Vector2 a = anchoredPosition; aMin = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get { return aMax; } set { Vector2 a = anchoredPosition; aMax = value; anchoredPosition = a; } }

        // A RectTransform without a RectTransform parent stands for a canvas covering the screen.
        public Rect rect
        {
            get
            {
                var p = parentT as RectTransform;
                // The root rect is always the raw screen size in pixels, whatever a CanvasScaler
                // on the object is set to; in Unity a Scale With Screen Size scaler changes the
                // size of a root canvas's rect.
                if (p == null) return new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);
                Rect pr = p.rect;
                float w = pr.width * (aMax.x - aMin.x) + sizeDelta.x, h = pr.height * (aMax.y - aMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        Vector2 AnchorReference()
        {
            var p = parentT as RectTransform;
            if (p == null) return new Vector2(0, 0);
            Rect pr = p.rect;
            return new Vector2(pr.x + pr.width * (aMin.x + (aMax.x - aMin.x) * pivot.x), pr.y + pr.height * (aMin.y + (aMax.y - aMin.y) * pivot.y));
        }

        public Vector2 anchoredPosition
        {
            get { Vector2 r = AnchorReference(); return new Vector2(lp.x - r.x, lp.y - r.y); }
            set { Vector2 r = AnchorReference(); lp = new Vector3(value.x + r.x, value.y + r.y, lp.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, lp.z); }
            set { anchoredPosition = new Vector2(value.x, value.y); lp.z = value.z; }
        }

        public Vector2 offsetMin
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x - sizeDelta.x * pivot.x, a.y - sizeDelta.y * pivot.y); }
            set
            {
                Vector2 d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += new Vector2(d.x * (1 - pivot.x), d.y * (1 - pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x + sizeDelta.x * (1 - pivot.x), a.y + sizeDelta.y * (1 - pivot.y)); }
            set
            {
                Vector2 d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += new Vector2(d.x * pivot.x, d.y * pivot.y);
            }
        }

        // AddComponent<RectTransform>(): the object's Transform is replaced, keeping its place, children and pose.
        internal static RectTransform ReplaceTransform(GameObject g)
        {
            Transform old = g.transform;
            var rt = new RectTransform { go = g, lp = old.lp, lr = old.lr, ls = old.ls, parentT = old.parentT, children = old.children };
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            foreach (Transform c in rt.children) c.parentT = rt;
            g.components[g.components.IndexOf(old)] = rt;
            g.transform = rt;
            old.destroyed = true;
            return rt;
        }
    }
}
