// The game's and BepInEx's part: the game's start with the prefabs and status effects that the mod
// reads, the loader starting the mod's plugin class, the main menu and two world loads; then a
// listing of what the mod added and changed.
using System;
using System.Linq;
using System.Reflection;
using BepInEx;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// Loaded by name when Game is first used; LoadPlugins looks in it for plugin classes, and
	/// Program takes its folder as the default plugin path.
	/// </summary>
	public static readonly Assembly Mod = Assembly.Load("RPStandalone");

	/// <summary>
	/// The order matters: the ObjectDB and game prefabs exist before the plugin's Awake runs, so
	/// that anything it does on load or in the events finds them through ObjectDB.instance.
	/// MainMenu raises OnVanillaPrefabsAvailable, and each LoadWorld copies the custom status
	/// effects into the ObjectDB before raising OnPrefabsRegistered. The second world load repeats
	/// the game's events, as a return to a world would.
	/// </summary>
	public static void Run(string pluginPath)
	{
		StartGame();
		LoadPlugins(pluginPath);
		MainMenu();
		LoadWorld();
		LoadWorld();
	}

	private static void StartGame()
	{
		// Adding ObjectDB runs its Awake, which sets ObjectDB.instance; Prefab and the prefab
		// manager's game lookups read that, so this step must come first.
		ObjectDB db = new GameObject("_GameMain").AddComponent<ObjectDB>();
		// SoftDeath gets an icon so that another effect can share it; the tests expect Wounded to
		// carry this very sprite.
		StatusEffect softDeath = Effect<StatusEffect>("SoftDeath", 0f);
		softDeath.m_icon = new Sprite { name = "SoftDeath" };
		db.m_StatusEffects.Add(softDeath);
		// Harpooned lasts 5 seconds; the tests expect it as the attack effect of the mod's
		// Handcuffs.
		db.m_StatusEffects.Add(Effect<StatusEffect>("Harpooned", 5f));
		// Plain game items, each given an ItemDrop whose shared name is the prefab name, for the
		// mod to copy or refer to by name.
		foreach (string name in new[] { "MeadBaseTasty", "BarleyWine", "Tankard", "SerpentStew", "BlackSoup", "WolfMeatSkewer", "FishCooked", "QueenDrop", "MeadHealthMedium", "MeadStaminaMedium", "MushroomMagecap", "MushroomYellow", "MushroomBlue", "StaffFireball", "StaffIceShards", "ArrowFlint", "ShieldWood", "ShieldWoodTower", "ShieldBanded", "ShieldIronTower" })
		{
			Item(name);
		}
		// The tests read this effect back after the mod has run and expect 600 seconds, 1.5 and no
		// damage mods, so the mod's drinks must be built on copies of it and not on the effect
		// itself.
		SE_Stats tasty = Effect<SE_Stats>("SE_MeadTasty", 600f);
		tasty.m_staminaRegenMultiplier = 1.5f;
		Item("MeadTasty").m_consumeStatusEffect = tasty;
		// Both resist meads start at 600 seconds; Print and the tests show the ttl the mod leaves
		// them with.
		Item("MeadPoisonResist").m_consumeStatusEffect = Effect<StatusEffect>("SE_PoisonResist", 600f);
		Item("MeadFrostResist").m_consumeStatusEffect = Effect<StatusEffect>("SE_FrostResist", 600f);
		// The Mushroom item's only icon; the tests expect the mod's mushroom sapling to use this
		// same sprite object.
		Item("Mushroom").m_icons = new[] { new Sprite { name = "Mushroom" } };
		// Game pieces the mod can copy by name through CreateClonedPrefab, each with the
		// components that its copy needs, such as Plant on the sapling and Ship on Karve.
		Prefab("sapling_carrot", typeof(Piece), typeof(Plant));
		Prefab("replant_v2", typeof(Piece));
		Prefab("guard_stone", typeof(Piece));
		Prefab("Karve", typeof(Piece), typeof(Ship));
		Prefab("Pickable_Mushroom", typeof(Pickable));
		// The paved road starts with alternative placement, levelling and smoothing all on; the
		// tests expect all three off once the mod has run.
		GameObject road = Prefab("paved_road_v2", typeof(Piece), typeof(TerrainOp));
		road.GetComponent<Piece>().m_allowAltGroundPlacement = true;
		road.GetComponent<TerrainOp>().m_settings = new TerrainOp.Settings { m_level = true, m_smooth = true };
	}

	// BepInEx's part: each plugin class in the mod's assembly is added to a game object, so that its Awake runs.
	private static void LoadPlugins(string pluginPath)
	{
		// Set before any plugin starts, so that relative asset paths given to AssetUtils resolve
		// under this folder.
		Paths.PluginPath = pluginPath;
		GameObject manager = new GameObject("BepInEx_Manager");
		// A type is loaded only if it both derives from BaseUnityPlugin and carries BepInPlugin.
		foreach (Type type in Mod.GetTypes().Where(t => t.IsSubclassOf(typeof(BaseUnityPlugin)) && t.GetCustomAttribute<BepInPlugin>() != null))
		{
			Console.WriteLine("Loading " + type.GetCustomAttribute<BepInPlugin>().Name);
			// AddComponent runs the plugin's Awake at once, before MainMenu or any world load
			// raises the prefab events.
			manager.AddComponent(type);
		}
	}

	/// <summary>
	/// Public so that the tests can bring the main menu back; the OnVanillaPrefabsAvailable
	/// handlers run here.
	/// </summary>
	public static void MainMenu()
	{
		PrefabManager.Instance.VanillaPrefabsLoaded();
	}

	/// <summary>
	/// Public so that the tests can load another world; each call raises OnPrefabsRegistered again.
	/// </summary>
	public static void LoadWorld()
	{
		PrefabManager.Instance.WorldLoading();
	}

	/// <summary>
	/// Lists what the mod registered with Jotunn's managers, then reads the changed game prefabs
	/// back. With empty managers only the headings are printed, which is what the missing-bundle
	/// test matches.
	/// </summary>
	public static void Print()
	{
		Console.WriteLine("Status effects:");
		foreach (StatusEffect effect in ItemManager.Instance.StatusEffects.Select(e => e.StatusEffect))
		{
			Console.WriteLine($"  {effect.name} \"{effect.m_name}\" ttl {effect.m_ttl}");
		}
		Console.WriteLine("Items:");
		foreach (CustomItem item in ItemManager.Instance.Items)
		{
			ItemDrop.ItemData.SharedData shared = item.ItemDrop.m_itemData.m_shared;
			// A missing consume effect, attack effect or recipe adds nothing; Unity's implicit
			// bool on Object is false for null.
			Console.WriteLine($"  {item.ItemPrefab.name} \"{shared.m_name}\""
				+ (shared.m_consumeStatusEffect ? ", consume " + shared.m_consumeStatusEffect.name : "")
				+ (shared.m_attackStatusEffect ? ", attack " + shared.m_attackStatusEffect.name : "")
				+ (item.Recipe != null ? ", recipe " + Recipe(item.Recipe.Config) : ""));
		}
		Console.WriteLine("Recipes:");
		foreach (CustomRecipe recipe in ItemManager.Instance.Recipes)
		{
			Console.WriteLine($"  {recipe.Config.Name}: {Recipe(recipe.Config)}");
		}
		Console.WriteLine("Pieces:");
		foreach (CustomPiece piece in PieceManager.Instance.Pieces)
		{
			Console.WriteLine($"  {piece.PiecePrefab.name} \"{piece.Piece.m_name}\" on {piece.Config.PieceTable}{(piece.Config.Category != null ? ", " + piece.Config.Category : "")}: {Requirements(piece.Config.Requirements)}");
		}
		Console.WriteLine("Fermenter conversions:");
		foreach (FermenterConversionConfig conversion in ItemManager.Instance.ItemConversions.Select(c => c.Config))
		{
			Console.WriteLine($"  {conversion.FromItem} -> {conversion.ProducedItems} {conversion.ToItem}");
		}
		Console.WriteLine("Vegetation: " + string.Join(", ", ZoneManager.Instance.Vegetations.Select(v => v.Prefab.name)));
		Console.WriteLine("Prefabs: " + string.Join(", ", PrefabManager.Instance.Prefabs.Select(p => p.Prefab.name)));
		Console.WriteLine("Changed game prefabs:");
		GameObject road = PrefabManager.Instance.GetPrefab("paved_road_v2");
		TerrainOp.Settings settings = road.GetComponent<TerrainOp>().m_settings;
		Console.WriteLine($"  paved_road_v2: alternative placement {road.GetComponent<Piece>().m_allowAltGroundPlacement}, level {settings.m_level}, smooth {settings.m_smooth}");
		foreach (string mead in new[] { "MeadPoisonResist", "MeadFrostResist" })
		{
			// These meads are game prefabs, so their ttl shows whether the mod changed the game's
			// own effect objects.
			Console.WriteLine($"  {mead}: ttl {PrefabManager.Instance.GetPrefab(mead).GetComponent<ItemDrop>().m_itemData.m_shared.m_consumeStatusEffect.m_ttl}");
		}
	}

	private static string Recipe(RecipeConfig recipe)
	{
		// A null or empty station prints as "no station". For example, Amount 100, Item Coins, no
		// station, level 1 and one TrophySGolem requirement give "100 Coins at no station level 1:
		// 1 TrophySGolem (+1 a level)".
		string station = string.IsNullOrEmpty(recipe.CraftingStation) ? "no station" : recipe.CraftingStation;
		return $"{recipe.Amount} {recipe.Item} at {station} level {recipe.MinStationLevel}{(recipe.Enabled ? "" : " (disabled)")}: {Requirements(recipe.Requirements)}";
	}

	private static string Requirements(RequirementConfig[] requirements)
	{
		// An empty array gives an empty string; a null one throws, though every config here
		// defaults to an empty array.
		return string.Join(", ", requirements.Select(r => $"{r.Amount} {r.Item} (+{r.AmountPerLevel} a level)"));
	}

	/// <summary>
	/// name is the Unity object name that ObjectDB.GetStatusEffect hashes and the tests match, and
	/// m_name is the shown name; both are set to the same value here.
	/// </summary>
	private static T Effect<T>(string name, float ttl) where T : StatusEffect, new()
	{
		T effect = ScriptableObject.CreateInstance<T>();
		effect.name = name;
		effect.m_name = name;
		effect.m_ttl = ttl;
		return effect;
	}

	/// <summary>
	/// Items and pieces alike go into ObjectDB.m_items, which is where the prefab manager looks up
	/// game prefabs; ObjectDB.instance must already be set.
	/// </summary>
	private static GameObject Prefab(string name, params Type[] components)
	{
		GameObject prefab = new GameObject(name);
		foreach (Type component in components)
		{
			prefab.AddComponent(component);
		}
		ObjectDB.instance.m_items.Add(prefab);
		return prefab;
	}

	/// <summary>
	/// Returns the shared data so that callers can set effects or icons; the prefab is already in
	/// the ObjectDB.
	/// </summary>
	private static ItemDrop.ItemData.SharedData Item(string name)
	{
		ItemDrop.ItemData.SharedData shared = Prefab(name, typeof(ItemDrop)).GetComponent<ItemDrop>().m_itemData.m_shared;
		shared.m_name = name;
		return shared;
	}
}
