// Stand-in for the game's prefab components: items, pieces, plants, pickables, terrain ops, ships.
using UnityEngine;

public class Attack
{
	public string m_attackAnimation = "";

	public float m_attackEitr;
}

public class ItemDrop : MonoBehaviour
{
	public class ItemData
	{
		public enum ItemType
		{
			Material = 1,
			Consumable
		}

		public class SharedData
		{
			public string m_name = "";

			public string m_description = "";

			public ItemType m_itemType = ItemType.Material;

			public Sprite[] m_icons = new Sprite[0];

			public int m_maxStackSize = 1;

			public float m_food;

			public float m_foodStamina;

			public float m_foodEitr;

			public float m_foodBurnTime;

			public float m_foodRegen;

			public StatusEffect m_consumeStatusEffect;

			public StatusEffect m_attackStatusEffect;

			public HitData.DamageTypes m_damages;

			public HitData.DamageTypes m_damagesPerLevel;

			public float m_attackForce;

			public Attack m_attack = new Attack();

			public string m_ammoType = "";
		}

		public SharedData m_shared = new SharedData();

		/// <summary>
		/// Always the first icon here; in the game the icon is picked by the item's variant.
		/// </summary>
		public Sprite GetIcon()
		{
			return m_shared.m_icons[0];
		}
	}

	public ItemData m_itemData = new ItemData();
}

public class Piece : MonoBehaviour
{
	public string m_name = "";

	public string m_description = "";

	public Sprite m_icon;

	public bool m_allowAltGroundPlacement;
}

public class Plant : MonoBehaviour
{
	public string m_name = "";

	public GameObject[] m_grownPrefabs = new GameObject[0];

	public float m_minScale = 1f;

	public float m_maxScale = 1f;
}

public class Pickable : MonoBehaviour
{
	public int m_amount = 1;

	public float m_respawnTimeMinutes;

	public GameObject m_hideWhenPicked;
}

public class TerrainOp : MonoBehaviour
{
	public class Settings
	{
		public bool m_level;

		public bool m_smooth;
	}

	public Settings m_settings = new Settings();
}

public class Ship : MonoBehaviour
{
}
