// Stand-in for Unity's asset types: asset bundles, textures, sprites, materials and shaders, with no renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width;

		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Takes the image's size from a PNG file's header; false where the bytes are not a PNG.
		public bool LoadImage(byte[] data)
		{
			byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (data.Length < 24 || !data.Take(8).SequenceEqual(signature))
			{
				return false;
			}
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> Loaded = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (!Loaded.TryGetValue(name, out Shader shader))
			{
				shader = new Shader { name = name };
				Loaded[name] = shader;
			}
			return shader;
		}
	}

	public class Material : Object
	{
		public Shader shader;
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
	}

	// A placeholder bundle is a text file of one prefab a line: its name, then the components it
	// carries. An item's ItemDrop comes with one blank icon.
	public class AssetBundle : Object
	{
		private readonly Dictionary<string, GameObject> m_assets = new Dictionary<string, GameObject>();

		public static AssetBundle LoadFromFile(string path)
		{
			AssetBundle bundle = new AssetBundle { name = Path.GetFileName(path) };
			foreach (string line in File.ReadAllLines(path))
			{
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
				{
					continue;
				}
				GameObject prefab = new GameObject(words[0]);
				foreach (string componentName in words.Skip(1))
				{
					Component component = prefab.AddComponent(FindComponentType(componentName));
					if (component is ItemDrop itemDrop)
					{
						itemDrop.m_itemData.m_shared.m_icons = new Sprite[1] { new Sprite { name = words[0], texture = new Texture2D(1, 1) } };
					}
				}
				bundle.m_assets[words[0]] = prefab;
			}
			return bundle;
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return m_assets.TryGetValue(name, out GameObject asset) ? asset as T : null;
		}

		private static Type FindComponentType(string name)
		{
			return typeof(AssetBundle).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && t.IsSubclassOf(typeof(Component)))
				?? throw new InvalidDataException("unknown component " + name);
		}
	}
}
