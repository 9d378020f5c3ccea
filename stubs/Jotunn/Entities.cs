// Stand-in for the Jotunn library's entities: what a mod hands to the managers.
using Jotunn.Configs;
using Jotunn.Managers;
using UnityEngine;

namespace Jotunn.Entities
{
	// fixReference asks Jotunn to swap placeholder references in a prefab for the game's own;
	// the placeholder prefabs here hold none, so it changes nothing.
	public class CustomPrefab
	{
		public GameObject Prefab { get; }

		public CustomPrefab(GameObject prefab, bool fixReference)
		{
			Prefab = prefab;
		}
	}

	public class CustomItem
	{
		public GameObject ItemPrefab { get; }

		public ItemDrop ItemDrop { get; }

		// The recipe that the item's config gave, or null where it had none.
		public CustomRecipe Recipe { get; }

		public CustomItem(GameObject itemPrefab, bool fixReference)
		{
			ItemPrefab = itemPrefab;
			ItemDrop = itemPrefab.GetComponent<ItemDrop>();
		}

		public CustomItem(GameObject itemPrefab, bool fixReference, ItemConfig itemConfig)
			: this(itemPrefab, fixReference)
		{
			// Only name, description and icons are applied here; the config's StyleTex is never
			// put on the item's renderers, unlike Jotunn, which sets it on the item's materials.
			ItemDrop.ItemData.SharedData shared = ItemDrop.m_itemData.m_shared;
			shared.m_name = itemConfig.Name ?? shared.m_name;
			shared.m_description = itemConfig.Description ?? shared.m_description;
			shared.m_icons = itemConfig.Icons ?? shared.m_icons;
			Recipe = new CustomRecipe(new RecipeConfig
			{
				Name = "Recipe_" + itemPrefab.name,
				Item = itemPrefab.name,
				Amount = itemConfig.Amount,
				CraftingStation = itemConfig.CraftingStation,
				MinStationLevel = itemConfig.MinStationLevel,
				RepairStation = itemConfig.RepairStation,
				Enabled = itemConfig.Enabled,
				Requirements = itemConfig.Requirements
			});
		}

		public CustomItem(AssetBundle assetBundle, string assetName, bool fixReference, ItemConfig itemConfig)
			: this(assetBundle.LoadAsset<GameObject>(assetName), fixReference, itemConfig)
		{
		}

		// A copy of the game's prefab basePrefabName under the name name.
		public CustomItem(string name, string basePrefabName)
			: this(PrefabManager.Instance.CreateClonedPrefab(name, basePrefabName), fixReference: false)
		{
		}

		public CustomItem(string name, string basePrefabName, ItemConfig itemConfig)
			: this(PrefabManager.Instance.CreateClonedPrefab(name, basePrefabName), fixReference: false, itemConfig)
		{
		}
	}

	public class CustomPiece
	{
		public GameObject PiecePrefab { get; }

		public Piece Piece { get; }

		// The table, category and requirements stay here.
		public PieceConfig Config { get; }

		public CustomPiece(GameObject piecePrefab, bool fixReference, PieceConfig pieceConfig)
		{
			PiecePrefab = piecePrefab;
			Piece = piecePrefab.GetComponent<Piece>();
			Config = pieceConfig;
			Piece.m_name = pieceConfig.Name ?? Piece.m_name;
			Piece.m_description = pieceConfig.Description ?? Piece.m_description;
			Piece.m_icon = pieceConfig.Icon ?? Piece.m_icon;
		}

		public CustomPiece(AssetBundle assetBundle, string assetName, bool fixReference, PieceConfig pieceConfig)
			: this(assetBundle.LoadAsset<GameObject>(assetName), fixReference, pieceConfig)
		{
		}

		public CustomPiece(string name, string basePrefabName, PieceConfig pieceConfig)
			: this(PrefabManager.Instance.CreateClonedPrefab(name, basePrefabName), fixReference: false, pieceConfig)
		{
		}
	}

	public class CustomRecipe
	{
		public RecipeConfig Config { get; }

		public CustomRecipe(RecipeConfig recipeConfig)
		{
			Config = recipeConfig;
		}
	}

	public class CustomStatusEffect
	{
		public StatusEffect StatusEffect { get; }

		public CustomStatusEffect(StatusEffect statusEffect, bool fixReference)
		{
			StatusEffect = statusEffect;
		}
	}

	public class CustomItemConversion
	{
		public FermenterConversionConfig Config { get; }

		public CustomItemConversion(FermenterConversionConfig config)
		{
			Config = config;
		}
	}

	public class CustomVegetation
	{
		public GameObject Prefab { get; }

		public VegetationConfig Config { get; }

		public CustomVegetation(AssetBundle assetBundle, string assetName, bool fixReference, VegetationConfig config)
		{
			Prefab = assetBundle.LoadAsset<GameObject>(assetName);
			Config = config;
		}
	}
}
