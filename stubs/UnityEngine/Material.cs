// Stand-in for the game engine's Material (UnityEngine): colours and texture settings by property
// name, no drawing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material()
        {
            colors["_Color"] = Color.white;
        }

        public Material(Material psource)
        {
            name = psource.name;
            colors = new Dictionary<string, Color>(psource.colors);
            mainTexture = psource.mainTexture;
            mainTextureOffset = psource.mainTextureOffset;
            mainTextureScale = psource.mainTextureScale;
        }

        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        /// <summary>
        /// Only colours that have been set count as properties here, while Unity answers from the
        /// material's shader, whether or not a value was ever set.
        /// </summary>
        public bool HasProperty(string pname) { return colors.ContainsKey(pname); }

        public Color GetColor(string pname)
        {
            Color c;
            return colors.TryGetValue(pname, out c) ? c : Color.clear;
        }

        public void SetColor(string pname, Color pcolor) { colors[pname] = pcolor; }
    }
}
