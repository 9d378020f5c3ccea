// Stand-in for the Jotunn library's managers: each keeps what a mod adds, and the prefab manager
// raises the events that Jotunn raises at the game's moments.
using System;
using System.Collections.Generic;
using System.Linq;
using Jotunn.Entities;
using UnityEngine;

namespace Jotunn.Managers
{
	public class PrefabManager
	{
		public static PrefabManager Instance { get; } = new PrefabManager();

		public static event Action OnVanillaPrefabsAvailable;

		public static event Action OnPrefabsRegistered;

		public List<CustomPrefab> Prefabs { get; } = new List<CustomPrefab>();

		public void AddPrefab(CustomPrefab customPrefab)
		{
			Prefabs.Add(customPrefab);
		}

		public void AddPrefab(GameObject prefab)
		{
			AddPrefab(new CustomPrefab(prefab, fixReference: false));
		}

		// A custom prefab, else the game's prefab of that name, else null.
		public GameObject GetPrefab(string name)
		{
			return Prefabs.Select(p => p.Prefab).FirstOrDefault(p => p.name == name) ?? GamePrefab(name);
		}

		// A copy of the game's prefab baseName named name, or null where there is no such prefab.
		public GameObject CreateClonedPrefab(string name, string baseName)
		{
			GameObject source = GamePrefab(baseName);
			if (!source)
			{
				return null;
			}
			GameObject clone = UnityEngine.Object.Instantiate(source);
			clone.name = name;
			return clone;
		}

		// The game calls this once its prefabs are in memory, at the main menu.
		public void VanillaPrefabsLoaded()
		{
			Raise(OnVanillaPrefabsAvailable);
		}

		// The game calls this as a world loads: the custom status effects go into its ObjectDB,
		// then the mods hear that the prefabs are registered.
		public void WorldLoading()
		{
			List<StatusEffect> effects = ObjectDB.instance.m_StatusEffects;
			effects.AddRange(ItemManager.Instance.StatusEffects.Select(e => e.StatusEffect).Where(e => !effects.Contains(e)).ToList());
			Raise(OnPrefabsRegistered);
		}

		private static GameObject GamePrefab(string name)
		{
			return ObjectDB.instance ? ObjectDB.instance.m_items.FirstOrDefault(p => p.name == name) : null;
		}

		// Each handler runs on its own, so that one that throws does not stop the others.
		private static void Raise(Action handlers)
		{
			foreach (Action handler in handlers?.GetInvocationList() ?? new Delegate[0])
			{
				try
				{
					handler();
				}
				catch (Exception ex)
				{
					Logger.LogError(ex);
				}
			}
		}
	}

	public class ItemManager
	{
		public static ItemManager Instance { get; } = new ItemManager();

		public List<CustomItem> Items { get; } = new List<CustomItem>();

		public List<CustomRecipe> Recipes { get; } = new List<CustomRecipe>();

		public List<CustomStatusEffect> StatusEffects { get; } = new List<CustomStatusEffect>();

		public List<CustomItemConversion> ItemConversions { get; } = new List<CustomItemConversion>();

		public void AddItem(CustomItem customItem)
		{
			Items.Add(customItem);
		}

		public CustomItem GetItem(string name)
		{
			return Items.FirstOrDefault(i => i.ItemPrefab.name == name);
		}

		public void AddRecipe(CustomRecipe customRecipe)
		{
			Recipes.Add(customRecipe);
		}

		public void AddStatusEffect(CustomStatusEffect customStatusEffect)
		{
			StatusEffects.Add(customStatusEffect);
		}

		public void AddItemConversion(CustomItemConversion itemConversion)
		{
			ItemConversions.Add(itemConversion);
		}
	}

	public class PieceManager
	{
		public static PieceManager Instance { get; } = new PieceManager();

		public List<CustomPiece> Pieces { get; } = new List<CustomPiece>();

		public void AddPiece(CustomPiece customPiece)
		{
			Pieces.Add(customPiece);
		}
	}

	public class ZoneManager
	{
		public static ZoneManager Instance { get; } = new ZoneManager();

		public List<CustomVegetation> Vegetations { get; } = new List<CustomVegetation>();

		public void AddCustomVegetation(CustomVegetation customVegetation)
		{
			Vegetations.Add(customVegetation);
		}
	}
}
