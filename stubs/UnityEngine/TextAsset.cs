// Stand-in for the Unity engine: TextAsset (a text file loaded as an asset)
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text) { this.text = text; }
    }
}
