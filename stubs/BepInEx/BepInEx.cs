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
		public string Name { get; }

		// The id and version matter to the loader's ordering, which the example leaves out.
		public BepInPlugin(string GUID, string Name, string Version)
		{
			this.Name = Name;
		}
	}

	public static class Paths
	{
		// The folder the plugins and their files are loaded from; the loader sets it.
		public static string PluginPath { get; set; }
	}
}
