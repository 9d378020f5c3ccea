using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;
using Xunit;

// The mod runs as the example program joins it: the plugin class started as BepInEx starts it, then
// the main menu and two world loads. The stand-ins' state is one game session's, so that run is made
// once and shared; a changed plugin folder runs in a process of its own.
public class ModTests
{
	/// <summary>
	/// Everything the session wrote to the console, including the mod's own messages and any
	/// [Error] lines from the logger stubs.
	/// </summary>
	private static readonly string Log;

	/// <summary>
	/// Runs once, before the first test, so the whole session and its log are shared. The console
	/// is restored even if Run throws, and in that case the type initializer fails and every test
	/// fails with it.
	/// </summary>
	static ModTests()
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			// The build output holds the asset folders, so it serves as the plugin folder.
			Game.Run(AppContext.BaseDirectory);
		}
		finally
		{
			Console.SetOut(console);
		}
		Log = log.ToString();
	}

	[Fact]
	public void Start_RunsTheHandlersWithAllBundles_AndAddsNothingWithoutOne()
	{
		// The normal run must reach this message and log no error at all.
		Assert.Contains("We Loaded the assets trying to load em", Log);
		Assert.DoesNotContain("[Error]", Log);

		// Without the bonefire bundle the run registers nothing, so every heading in Print's
		// listing is empty. The carriage returns are dropped so that the match also holds with
		// Windows line endings.
		string output = RunExample(assets => File.Delete(Path.Combine(assets, "bonefire")));
		Assert.Contains("assets not loaded", output);
		Assert.Contains("Status effects:\nItems:\nRecipes:\nPieces:\nFermenter conversions:\nVegetation: \nPrefabs: \n", output.Replace("\r", ""));
	}

	[Fact]
	public void AddArmor_AddsStoneArrowsStyledShieldsAndBundleArmour()
	{
		HitData.DamageTypes arrow = Shared("ArrowStone").m_damages;
		Assert.Equal((25f, 0f), (arrow.m_blunt, arrow.m_pierce));
		foreach (string shield in new[] { "vDalraro-Rp-woodshield", "vDalraro-Rp-woodtower", "vDalraro-Rp-ironbanded", "vDalraro-Rp-irontower" })
		{
			Sprite[] icons = Shared(shield).m_icons;
			// The icon order is checked at both ends: 16 in all, with varblack first and
			// varredwhite last.
			Assert.Equal(16, icons.Length);
			Assert.Equal(("varblack", 1), (icons[0].name, icons[0].texture.width));
			Assert.Equal("varredwhite", icons[15].name);
		}
		RecipeConfig troll = Item("TrollChestBlack").Recipe.Config;
		// Workbench level 2, with 5 troll hides and 5 more for each level.
		Assert.Equal(("piece_workbench", 2), (troll.CraftingStation, troll.MinStationLevel));
		Assert.Equal(("TrollHide", 5, 5), (troll.Requirements[0].Item, troll.Requirements[0].Amount, troll.Requirements[0].AmountPerLevel));
		Assert.NotNull(Item("OrangeSpiritHelm"));
		Assert.NotNull(Item("ValonHelm"));
		Assert.NotNull(Item("PartyHatPurple"));
		Assert.NotNull(Item("BronzeHelmBlue"));
	}

	[Fact]
	public void AddDisableItems_AddsWardBonefireAndKurve_AndStopsThePavedRoadShapingGround()
	{
		Assert.Equal("WardAdmin", Piece("vrp_ward_admin").Piece.m_name);
		Assert.Equal("_HammerPieceTable", Piece("Bonefire").Config.PieceTable);
		// Assert.True goes through Unity's implicit bool on the component, so this holds only when
		// Kurve kept a Ship component.
		Assert.True(Piece("Kurve").PiecePrefab.GetComponent<Ship>());
		GameObject road = PrefabManager.Instance.GetPrefab("paved_road_v2");
		TerrainOp.Settings settings = road.GetComponent<TerrainOp>().m_settings;
		// This is the game's own road prefab, not a copy: StartGame turns all three flags on, so
		// false shows that the mod changed the prefab in place.
		Assert.Equal((false, false, false), (road.GetComponent<Piece>().m_allowAltGroundPlacement, settings.m_level, settings.m_smooth));
	}

	[Fact]
	public void AddMerchantItems_AddsTradeRecipesAndGoldItems()
	{
		RecipeConfig golem = Recipe("vrp_merchantm2");
		Assert.Equal(("Coins", 100, "TrophySGolem"), (golem.Item, golem.Amount, golem.Requirements.Single().Item));
		RecipeConfig pearls = Recipe("vrp_merchantbb0");
		Assert.Equal(("AmberPearl", 5, "Coins", 50), (pearls.Item, pearls.Amount, pearls.Requirements.Single().Item, pearls.Requirements.Single().Amount));
		Assert.Equal(10000, Item("BandGold").Recipe.Config.Requirements.Single().Amount);
		Assert.NotNull(Item("TankardGold"));
		Assert.Equal("Talisman", Shared("Talisman").m_name);
		// QueenDrop keeps the name StartGame gave it, so the mod did not rename the game's item.
		Assert.Equal("QueenDrop", GameShared("QueenDrop").m_name);
	}

	[Fact]
	public void AddMushrooms_AddsMushroomSaplingRecipesSoupAndReplant()
	{
		CustomPiece sapling = Piece("sapling_mushroom_r");
		Plant plant = sapling.PiecePrefab.GetComponent<Plant>();
		// The sapling grows into exactly one prefab. Assert.Same checks that it is the prefab the
		// manager returns under that name, and the game's Pickable_Mushroom keeping amount 1 shows
		// the copy's change of amount to 4 did not reach it.
		GameObject grown = Assert.Single(plant.m_grownPrefabs);
		Assert.Equal(("CultivatedMushroomR", 4), (grown.name, grown.GetComponent<Pickable>().m_amount));
		Assert.Equal((2f, 3f), (plant.m_minScale, plant.m_maxScale));
		Assert.Same(grown, PrefabManager.Instance.GetPrefab("CultivatedMushroomR"));
		Assert.Equal(1, PrefabManager.Instance.GetPrefab("Pickable_Mushroom").GetComponent<Pickable>().m_amount);
		// The same sprite object, not a copy; Instantiate keeps references to other Unity objects
		// shared.
		Assert.Same(GameShared("Mushroom").m_icons[0], sapling.Piece.m_icon);
		foreach (string colour in new[] { "yellow", "black", "blue", "green" })
		{
			Assert.Equal("sagetable", Recipe("vrp_mushroom" + colour).CraftingStation);
		}
		Assert.Equal((38f, 38f), (Shared("MushroomSoup").m_food, Shared("MushroomSoup").m_foodStamina));
		Assert.Equal("_HoePieceTable", Piece("replant_vrp").Config.PieceTable);
	}

	[Fact]
	public void AddBandage_AddsPalmsMaterialsGearPotionsStaffsAndSagetable()
	{
		// Floam has no recipe at all, so Recipe is null rather than a disabled config.
		Assert.Null(Item("Floam").Recipe);
		Assert.NotNull(Item("Gloam"));
		Assert.Equal("_CultivatorPieceTable", Piece("palmtree_sapling").Config.PieceTable);
		Assert.Equal("_CultivatorPieceTable", Piece("palmertree_sapling").Config.PieceTable);
		// The order is checked too, so the seven vegetation prefabs must be added in this order.
		Assert.Equal(new[] { "palmtree", "palmertree", "palmtree_var", "palmtree_var2", "palmplant", "palmplant2", "palmplant3" }, ZoneManager.Instance.Vegetations.Select(v => v.Prefab.name));
		Assert.NotNull(Item("Handcuffs"));
		StatusEffect bandaged = Shared("Bandage").m_consumeStatusEffect;
		Assert.Equal(("Bandaged", 300f), (bandaged.name, bandaged.m_ttl));
		// The Bandaged effect's icon is the bandage item's own first icon object.
		Assert.Same(Shared("Bandage").m_icons[0], bandaged.m_icon);
		Assert.Equal(20, Shared("HealthPotion").m_maxStackSize);
		Assert.Equal(20, Shared("StaminaPotion").m_maxStackSize);
		ItemDrop.ItemData.SharedData ember = Shared("LesserEmberStaff");
		Assert.Equal((20f, 4f), (ember.m_damages.m_fire, ember.m_damagesPerLevel.m_fire));
		// The staff's fire damage must not reach the game's StaffFireball, which StartGame made
		// with none.
		Assert.Equal(0f, GameShared("StaffFireball").m_damages.m_fire);
		Assert.Equal(("Hammer", "Crafting"), (Piece("sagetable").Config.PieceTable, Piece("sagetable").Config.Category));
	}

	[Fact]
	public void AddWineBeer_AddsDrinkEffectsAsCopies_JuicesAndFermentedDrinks()
	{
		SE_Stats tasty = (SE_Stats)GameShared("MeadTasty").m_consumeStatusEffect;
		Assert.Equal(("SE_MeadTasty", 600f, 1.5f), (tasty.name, tasty.m_ttl, tasty.m_staminaRegenMultiplier));
		// An empty m_mods list shows that no damage mod was added to the game's list; Instantiate
		// gives each copy its own list.
		Assert.Empty(tasty.m_mods);
		string[] drinks = { "se_alcohol", "Musty", "Poozy", "se_juiced", "se_juiced2", "se_hot", "se_joy" };
		// The first seven custom status effects in order of registration; Take(7) lets others
		// follow them.
		Assert.Equal(drinks, ItemManager.Instance.StatusEffects.Select(e => e.StatusEffect.name).Take(7));
		HitData.DamageModPair frost = Assert.Single(((SE_Stats)Effect("se_hot")).m_mods);
		Assert.Equal((HitData.DamageType.Frost, HitData.DamageModifier.Resistant), (frost.m_type, frost.m_modifier));
		Assert.Equal(("RaspberryJuice", "se_juiced"), (Shared("cocodrinkpink").m_name, Shared("cocodrinkpink").m_consumeStatusEffect.name));
		Assert.Equal(("BlueberryJuice", "se_juiced2"), (Shared("cocodrinkblue").m_name, Shared("cocodrinkblue").m_consumeStatusEffect.name));
		Assert.False(Item("coconut").Recipe.Config.Enabled);
		// Two fermenter conversions, each turning one mush into 10 drinks, in this order.
		Assert.Equal(new[] { ("MushJoy", 10, "JoyWine"), ("MushSwamp", 10, "BeerSwamp") }, ItemManager.Instance.ItemConversions.Select(c => (c.Config.FromItem, c.Config.ProducedItems, c.Config.ToItem)));
		// The game's MeadBaseTasty keeps its own name while the mush items carry theirs.
		Assert.Equal(("Flower Mush", "Swamp Mush", "MeadBaseTasty"), (Shared("MushJoy").m_name, Shared("MushSwamp").m_name, GameShared("MeadBaseTasty").m_name));
		Assert.Equal("se_joy", Shared("JoyWine").m_consumeStatusEffect.name);
	}

	[Fact]
	public void AddFishItems_AddsThreeFishFoods()
	{
		Assert.Equal((30f, 60f, 3000f), (Shared("FishSoup").m_food, Shared("FishSoup").m_foodStamina, Shared("FishSoup").m_foodBurnTime));
		Assert.Equal((58f, 22f), (Shared("FishSkewer").m_food, Shared("FishSkewer").m_foodStamina));
		Assert.Equal((50f, 50f, 5f, 3600f), (Shared("FishFrozen").m_food, Shared("FishFrozen").m_foodStamina, Shared("FishFrozen").m_foodRegen, Shared("FishFrozen").m_foodBurnTime));
	}

	[Fact]
	public void AddStatus_AddsWoundedAndPanicOnce_AndHandcuffsHarpoon()
	{
		// Wounded can be found in the ObjectDB by its name hash only because a world load copied
		// ItemManager's status effects there.
		SE_Stats wounded = (SE_Stats)ObjectDB.instance.GetStatusEffect("Wounded".GetStableHashCode());
		Assert.Equal((1800f, -0.1f), (wounded.m_ttl, wounded.m_speedModifier));
		// The same sprite object that StartGame gave SoftDeath.
		Assert.Same(ObjectDB.instance.GetStatusEffect("SoftDeath".GetStableHashCode()).m_icon, wounded.m_icon);
		SE_Stats panic = (SE_Stats)Effect("Panic");
		// Only the very resistant mods are checked, in the order blunt, pierce, slash.
		Assert.Equal(new[] { HitData.DamageType.Blunt, HitData.DamageType.Pierce, HitData.DamageType.Slash }, panic.m_mods.Where(m => m.m_modifier == HitData.DamageModifier.VeryResistant).Select(m => m.m_type));
		Assert.Equal("Harpooned", Shared("Handcuffs").m_attackStatusEffect.name);
		// After two world loads Wounded is in the ObjectDB once, because WorldLoading skips
		// effects that are already there, and in ItemManager once, so it was registered a single
		// time.
		Assert.Single(ObjectDB.instance.m_StatusEffects, e => e.name == "Wounded");
		Assert.Single(ItemManager.Instance.StatusEffects, e => e.StatusEffect.name == "Wounded");
	}

	[Fact]
	public void EditResist_MakesTheResistMeadsLast360Seconds()
	{
		// StartGame gives both effects 600 seconds, so 360 shows that the mod changed the game's
		// own effect objects.
		Assert.Equal(360f, GameShared("MeadPoisonResist").m_consumeStatusEffect.m_ttl);
		Assert.Equal(360f, GameShared("MeadFrostResist").m_consumeStatusEffect.m_ttl);
	}

	[Fact]
	public void MissingBundlePrefab_IsLoggedAndTheItemsAfterItAreStillAdded()
	{
		string output = RunExample(assets =>
		{
			string stoneage = Path.Combine(assets, "stoneage");
			// Drops the TrollChestBlack line from the placeholder bundle; the trailing space
			// spares other prefabs whose names start the same way.
			File.WriteAllLines(stoneage, File.ReadAllLines(stoneage).Where(line => !line.StartsWith("TrollChestBlack ")));
		});
		// The mod logs the missing prefab and goes on. The two leading spaces match Print's item
		// lines, so the chest is absent from the listing while the items after it are still
		// listed.
		Assert.Contains("vrp did not find prefab TrollChestBlack", output);
		Assert.DoesNotContain("  TrollChestBlack ", output);
		Assert.Contains("  TrollChestBrown ", output);
		Assert.Contains("  BronzeHelmBlue ", output);
	}

	[Fact]
	public void HandlersThatUnsubscribe_RunOnce_WhenTheMainMenuAndAWorldComeAgain()
	{
		// Counts in every manager and in the ObjectDB's status effects; a handler that still ran
		// and added again on MainMenu or LoadWorld would make one of them grow.
		Func<int[]> counts = () => new[]
		{
			ItemManager.Instance.Items.Count, ItemManager.Instance.Recipes.Count, ItemManager.Instance.StatusEffects.Count,
			ItemManager.Instance.ItemConversions.Count, PieceManager.Instance.Pieces.Count, PrefabManager.Instance.Prefabs.Count,
			ZoneManager.Instance.Vegetations.Count, ObjectDB.instance.m_StatusEffects.Count
		};
		int[] before = counts();
		// Game.Run has already loaded two worlds, so this is a second main menu and a third world
		// load.
		Game.MainMenu();
		Game.LoadWorld();
		Assert.Equal(before, counts());
	}

	private static CustomItem Item(string name)
	{
		// Fails the test with the missing name instead of a null reference further on.
		return ItemManager.Instance.GetItem(name) ?? throw new Xunit.Sdk.XunitException("no item " + name);
	}

	private static ItemDrop.ItemData.SharedData Shared(string name)
	{
		return Item(name).ItemDrop.m_itemData.m_shared;
	}

	private static ItemDrop.ItemData.SharedData GameShared(string name)
	{
		// A custom prefab of that name would win, since GetPrefab looks at custom prefabs before
		// the game's.
		return PrefabManager.Instance.GetPrefab(name).GetComponent<ItemDrop>().m_itemData.m_shared;
	}

	private static RecipeConfig Recipe(string name)
	{
		// Single fails the test when a recipe name is missing or registered twice; Piece and
		// Effect below do the same.
		return ItemManager.Instance.Recipes.Single(r => r.Config.Name == name).Config;
	}

	private static CustomPiece Piece(string name)
	{
		return PieceManager.Instance.Pieces.Single(p => p.PiecePrefab.name == name);
	}

	private static StatusEffect Effect(string name)
	{
		return ItemManager.Instance.StatusEffects.Single(e => e.StatusEffect.name == name).StatusEffect;
	}

	// The built example, started on a copy of the plugin folder that change has altered.
	private static string RunExample(Action<string> change)
	{
		// A fresh temporary folder for each call, so that two runs never share files; it is
		// deleted once the child has exited.
		string folder = Directory.CreateTempSubdirectory().FullName;
		// The same layout as under the build folder, since the mod finds its assets relative to
		// the plugin folder passed as the argument.
		string assets = Path.Combine(folder, "Dalraro-Rp-StandaloneAsset", "Assets");
		Directory.CreateDirectory(assets);
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Dalraro-Rp-StandaloneAsset", "Assets")))
		{
			File.Copy(file, Path.Combine(assets, Path.GetFileName(file)));
		}
		change(assets);
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		start.ArgumentList.Add(folder);
		using Process process = Process.Start(start);
		// All output is read before WaitForExit, so the child never blocks on a full pipe.
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		Directory.Delete(folder, recursive: true);
		return output;
	}
}
