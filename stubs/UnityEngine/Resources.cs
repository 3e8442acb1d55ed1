// Stand-in for UnityEngine's Resources, TextAsset, AsyncOperation and ResourceRequest: assets the host registers, else files under Resources.Root (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; protected internal set; } = true;
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { data = bytes; }

		public byte[] bytes { get { return (byte[])data.Clone(); } }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Host side: the folder files are read from, and assets (prefabs, clips ...) given by path.
		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static void Register(string path, Object asset) { assets[Normalize(path)] = asset; }

		static string Normalize(string path) { return path.Replace('\\', '/').Trim('/'); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		static Object Load(string path, Type systemTypeInstance)
		{
			string key = Normalize(path);
			if (assets.TryGetValue(key, out Object found) && found && systemTypeInstance.IsInstanceOfType(found)) return found;
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string file = FindFile(key);
			if (file == null) return null;
			TextAsset asset = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(key) };
			assets[key] = asset;
			return asset;
		}

		static string FindFile(string key)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(key) ?? "");
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(key);
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) return f;
			return null;
		}

		/// <summary>
		/// Loading happens at once here and the request is already done, while Unity loads in the
		/// background and only sets isDone later.
		/// </summary>
		public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path) }; }
		/// <summary>
		/// Nothing is freed here, unlike Unity, which unloads assets that are no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
