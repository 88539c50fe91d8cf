// Stand-in for UnityEngine.Resources: text assets are read from files under <program folder>/Resources/ (path + .txt, .json, .csv, .xml or .bytes); other asset types give a blank instance named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] Extensions = { ".txt", ".json", ".csv", ".xml", ".bytes" };

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            foreach (string ext in Extensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file) && type.IsAssignableFrom(typeof(TextAsset)))
                    return ReadText(file);
            }
            if (type == typeof(Object) || type == typeof(TextAsset) || type.IsAbstract || typeof(Component).IsAssignableFrom(type)
                || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            // Unity returns null when no asset exists at the path; this stub instead makes a blank
            // one for any non-component type with a parameterless constructor.
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> found = new List<T>();
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir) || !typeof(T).IsAssignableFrom(typeof(TextAsset)))
                return found.ToArray();
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (Array.IndexOf(Extensions, Path.GetExtension(file)) >= 0)
                    found.Add((T)(Object)ReadText(file));
            }
            return found.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload != null)
                assetToUnload.destroyed = true;
        }

        static TextAsset ReadText(string file)
        {
            TextAsset asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }
}
