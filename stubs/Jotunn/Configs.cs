// Stand-in for the Jotunn library's configs: plain settings that the entities read.
using UnityEngine;

namespace Jotunn.Configs
{
	public class RequirementConfig
	{
		public string Item { get; set; }

		public int Amount { get; set; } = 1;

		public int AmountPerLevel { get; set; } = 1;

		public bool Recover { get; set; } = true;
	}

	public class ItemConfig
	{
		public string Name { get; set; }

		public string Description { get; set; }

		public Sprite[] Icons { get; set; }

		public Texture2D StyleTex { get; set; }

		public int Amount { get; set; } = 1;

		public string CraftingStation { get; set; }

		public int MinStationLevel { get; set; } = 1;

		public string RepairStation { get; set; }

		public bool Enabled { get; set; } = true;

		public RequirementConfig[] Requirements { get; set; } = new RequirementConfig[0];
	}

	public class RecipeConfig
	{
		public string Name { get; set; }

		public string Item { get; set; }

		public int Amount { get; set; } = 1;

		public string CraftingStation { get; set; }

		public int MinStationLevel { get; set; } = 1;

		public string RepairStation { get; set; }

		public bool Enabled { get; set; } = true;

		public RequirementConfig[] Requirements { get; set; } = new RequirementConfig[0];
	}

	public class PieceConfig
	{
		public string Name { get; set; }

		public string Description { get; set; }

		public Sprite Icon { get; set; }

		public string PieceTable { get; set; }

		public string Category { get; set; }

		public bool Enabled { get; set; } = true;

		public RequirementConfig[] Requirements { get; set; } = new RequirementConfig[0];
	}

	public class FermenterConversionConfig
	{
		public string FromItem { get; set; }

		public string ToItem { get; set; }

		public int ProducedItems { get; set; } = 1;
	}

	/// <summary>
	/// Jotunn's VegetationConfig carries placement settings such as the biome and the amount; this
	/// stub holds none, so a vegetation's config is kept but says nothing.
	/// </summary>
	public class VegetationConfig
	{
	}
}
