/*
 * Hands the mod's setup to JotunnPatches.AddVariants as soon as the plugin's Awake runs.
 */
using BepInEx;
using RPStandalone.Patches;

namespace RPStandalone;

[BepInPlugin("dalraro.rpstandalone", "RPStandalone", "1.0.0")]
public class RPStandalonePlugin : BaseUnityPlugin
{
	private void Awake()
	{
		JotunnPatches.AddVariants();
	}
}
