// Stand-in for the game engine's Resources (UnityEngine): templates and assets registered with
// Engine.RegisterResource or Engine.CreatePrefab; missing art asked for by type is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static Object Load(string ppath)
        {
            Object found;
            return Engine.Resources.TryGetValue(ppath, out found) ? found : null;
        }

        public static T Load<T>(string ppath) where T : Object { return Load(ppath, typeof(T)) as T; }

        public static Object Load(string ppath, Type ptype)
        {
            Object found = Load(ppath);
            if (found != null)
                return ptype.IsInstanceOfType(found) ? found : null;
            // Materials, audio clips and textures not registered come back as blank placeholders
            // named after the path and cached per type and path, where Unity returns null.
            if (string.IsNullOrEmpty(ppath) || !(ptype == typeof(Material) || ptype == typeof(AudioClip) || typeof(Texture).IsAssignableFrom(ptype)))
                return null;
            string key = ptype.Name + ":" + ppath;
            if (!placeholders.TryGetValue(key, out found))
            {
                found = ptype == typeof(Material) ? new Material() : ptype == typeof(AudioClip) ? (Object)new AudioClip() : new Texture2D(1, 1);
                found.name = ppath;
                placeholders.Add(key, found);
            }
            return found;
        }
    }
}
