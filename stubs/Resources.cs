// Stand-in for the engine's Resources (stubs/, see README): reads the Resources folder shipped beside the build.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Resources
{
    static readonly Dictionary<string, GameObject> prefabs = new();

    static string Folder(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path);

    // One sprite per image file in the folder, named after the file, in name order.
    public static T[] LoadAll<T>(string path) where T : Object
    {
        List<string> files = new();
        if (Directory.Exists(Folder(path)) && typeof(T).IsAssignableFrom(typeof(Sprite)))
        {
            foreach (string file in Directory.GetFiles(Folder(path)))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
                {
                    files.Add(Path.GetFileNameWithoutExtension(file));
                }
            }
        }
        files.Sort(StringComparer.Ordinal);
        return files.ConvertAll(f => (T)(Object)new Sprite { name = f }).ToArray();
    }

    // A prefab GameObject for a placeholder "path.prefab" file (one per path), else null.
    public static Object Load(string path, Type systemTypeInstance)
    {
        if (systemTypeInstance != typeof(GameObject) || !File.Exists(Folder(path + ".prefab")))
        {
            return null;
        }
        if (!prefabs.TryGetValue(path, out GameObject prefab))
        {
            prefab = prefabs[path] = EngineHost.Prefab(Path.GetFileName(path), null);
        }
        return prefab;
    }

    internal static void Reset() => prefabs.Clear();
}
