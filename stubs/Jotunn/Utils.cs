// Stand-in for the Jotunn library's logger and asset loading.
using System.IO;
using BepInEx;
using UnityEngine;

namespace Jotunn
{
	/// <summary>
	/// Writes straight to the console with a level tag; Jotunn's logger goes through BepInEx's log
	/// instead.
	/// </summary>
	public static class Logger
	{
		public static void LogInfo(object data)
		{
			System.Console.WriteLine("[Info] " + data);
		}

		public static void LogError(object data)
		{
			System.Console.WriteLine("[Error] " + data);
		}
	}
}

namespace Jotunn.Utils
{
	// A relative path is taken under the plugin folder; a missing file logs an error and gives null.
	public static class AssetUtils
	{
		public static AssetBundle LoadAssetBundle(string bundlePath)
		{
			string path = FindFile(bundlePath);
			return path == null ? null : AssetBundle.LoadFromFile(path);
		}

		public static Texture2D LoadTexture(string texturePath)
		{
			string path = FindFile(texturePath);
			if (path == null)
			{
				return null;
			}
			Texture2D texture = new Texture2D(0, 0) { name = Path.GetFileNameWithoutExtension(path) };
			if (!texture.LoadImage(File.ReadAllBytes(path)))
			{
				Logger.LogError("Not an image: " + path);
				return null;
			}
			return texture;
		}

		public static Sprite LoadSpriteFromFile(string spritePath)
		{
			Texture2D texture = LoadTexture(spritePath);
			return texture ? new Sprite { name = texture.name, texture = texture } : null;
		}

		private static string FindFile(string path)
		{
			string fullPath = Path.IsPathRooted(path) ? path : Path.Combine(Paths.PluginPath, path);
			if (!File.Exists(fullPath))
			{
				Logger.LogError("File not found: " + fullPath);
				return null;
			}
			return fullPath;
		}
	}
}
