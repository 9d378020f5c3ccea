// Stand-in for the BepInEx plugin loader's types; the loading itself is the example program's part.
using System;
using UnityEngine;

namespace BepInEx
{
	public abstract class BaseUnityPlugin : MonoBehaviour
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public string GUID { get; }

		public string Name { get; }

		public string Version { get; }

		public BepInPlugin(string GUID, string Name, string Version)
		{
			this.GUID = GUID;
			this.Name = Name;
			this.Version = Version;
		}
	}

	public static class Paths
	{
		// The folder the plugins and their files are loaded from; the loader sets it.
		public static string PluginPath { get; set; }
	}
}
