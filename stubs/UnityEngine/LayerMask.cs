// Stand-in for the game engine's LayerMask (UnityEngine): layer names get numbers on first use.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>() { { "Default", 0 } };

        public static int NameToLayer(string playerName)
        {
            int layer;
            if (!layers.TryGetValue(playerName, out layer))
            {
                layer = layers.Count + 7;
                layers.Add(playerName, layer);
            }
            return layer;
        }
    }
}
