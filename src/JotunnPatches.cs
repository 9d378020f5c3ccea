/*
 * Registers extra items, recipes, pieces, status effects, vegetation and coin trades with Jotunn's
 * managers, building most of them either by cloning game prefabs by name or by loading prefabs
 * from eight asset bundles. AddVariants is the only public method: it loads the bundles into the
 * static fields and, only when all eight loaded, hooks the private setup methods onto
 * PrefabManager's two events. The handlers depend on each other by name rather than by reference.
 * For example, AddStatus looks up the Handcuffs item that AddBandage registers, and the drinks in
 * AddWineBeer point at status effects built earlier in the same method. Seven of the nine handlers
 * log their own exceptions and unsubscribe in a finally block, while EditResist and AddStatus have
 * no try and stay subscribed. Four small helpers at the end wrap the load-check-register pattern
 * for items, bare prefabs, materials and hammer pieces.
 */
using System;
using System.Linq;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;

namespace RPStandalone.Patches;

/// <summary>
/// Every member is static, so the class is never instantiated and its only state is the bundle
/// fields below, written by AddVariants and read later by the event handlers.
/// </summary>
internal class JotunnPatches
{
	/// <summary>
	/// Bundle used by the most handlers: coconut and juices, palm prefabs and vegetation, Floam and
	/// Gloam, the bandages, Handcuffs, CultivatorIron, Eyepatch and the sagetable piece. The
	/// handlers read it without a null check and rely on AddVariants subscribing nothing when it
	/// failed to load.
	/// </summary>
	public static AssetBundle Bandage;

	/// <summary>
	/// Source of TankardGold and BandGold, which AddMerchantItems loads through Addvrpitem.
	/// </summary>
	public static AssetBundle Goldbundle;

	/// <summary>
	/// Holds the Bonefire piece prefab that AddDisableItems loads by name.
	/// </summary>
	public static AssetBundle Bonefirebundle;

	/// <summary>
	/// Supplies the leather, troll and most spirit armor pieces in the second try block of
	/// AddArmor.
	/// </summary>
	public static AssetBundle Vrpbundle;
	
	/// <summary>
	/// Supplies only ValonHelm in AddArmor.
	/// </summary>
	public static AssetBundle Valonbundle;
	/// <summary>
	/// Supplies the five PartyHat colors in AddArmor.
	/// </summary>
	public static AssetBundle Phatbundle;
	/// <summary>
	/// Supplies the orange spirit chest and helm in AddArmor.
	/// </summary>
	public static AssetBundle Loraxbundle;
	/// <summary>
	/// Supplies the red, green and blue bronze helms that AddArmor registers at the forge.
	/// </summary>
	public static AssetBundle Bronzehelm;

	/// <summary>
	/// Loads the bundles and wires the handlers. It has to run before PrefabManager raises its
	/// events, because a handler added after an event has fired does not run for that firing.
	/// </summary>
	public static void AddVariants()
	{
		Bandage = AssetUtils.LoadAssetBundle("Dalraro-Rp-StandaloneAsset/Assets/bandage");
		Goldbundle = AssetUtils.LoadAssetBundle("Dalraro-Rp-StandaloneAsset/Assets/gold");
		Bonefirebundle = AssetUtils.LoadAssetBundle("Dalraro-Rp-StandaloneAsset/Assets/bonefire");
		Vrpbundle = AssetUtils.LoadAssetBundle("Dalraro-Rp-StandaloneAsset/Assets/stoneage");
		Valonbundle = AssetUtils.LoadAssetBundle("Dalraro-Rp-StandaloneAsset/Assets/valon");
		Phatbundle = AssetUtils.LoadAssetBundle("Dalraro-Rp-StandaloneAsset/Assets/phats");
		Loraxbundle = AssetUtils.LoadAssetBundle("Dalraro-Rp-StandaloneAsset/Assets/loraxia");
		Bronzehelm = AssetUtils.LoadAssetBundle("Dalraro-Rp-StandaloneAsset/Assets/bronzehelmsrgb");
		// Each operand uses Unity's object-to-bool conversion, which is false for a null or
		// destroyed object. So one bundle that fails to load skips every subscription below, and
		// nothing from this class gets registered, not just the content of that one bundle.
		if (Bandage && Goldbundle && Bonefirebundle && Vrpbundle && Valonbundle && Phatbundle && Loraxbundle && Bronzehelm)
		{
			Jotunn.Logger.LogInfo("We Loaded the assets trying to load em");
			// A multicast delegate calls its handlers in the order they were added, so on this
			// event AddArmor runs first and EditResist last. AddBandage registers Handcuffs here,
			// and AddStatus looks that item up by name on the other event and returns when it is
			// absent.
			PrefabManager.OnVanillaPrefabsAvailable += AddArmor;
			PrefabManager.OnVanillaPrefabsAvailable += AddDisableItems;
			PrefabManager.OnVanillaPrefabsAvailable += AddMerchantItems;
			PrefabManager.OnVanillaPrefabsAvailable += AddMushrooms;
			PrefabManager.OnVanillaPrefabsAvailable += AddBandage;
			PrefabManager.OnVanillaPrefabsAvailable += EditResist;
			// These three handlers run on the second event. AddWineBeer and AddFishItems remove
			// themselves in a finally block. AddStatus stays subscribed and relies on its Wounded
			// lookup to avoid adding its effects again.
			PrefabManager.OnPrefabsRegistered += AddWineBeer;
			PrefabManager.OnPrefabsRegistered += AddFishItems;
			PrefabManager.OnPrefabsRegistered += AddStatus;
		}
		else
		{
			// On this path no handler is subscribed, so none of the items, recipes, pieces or
			// effects in this class appear. The only trace is this log line.
			Jotunn.Logger.LogInfo("assets not loaded");
		}
	}

	/// <summary>
	/// Builds two SE_Stats effects from scratch, borrowing only the SoftDeath icon, and registers
	/// them through ItemManager. Then it gives the Handcuffs item the game's Harpooned effect as
	/// the status effect applied by its attack.
	/// </summary>
	private static void AddStatus()
	{
		// The hash is taken from the same string that is assigned to wounded.name below. Once
		// Wounded is in ObjectDB, every later call returns here. This early return also skips the
		// handcuff step, so the handcuffs keep whatever attack effect they already hold.
		if (ObjectDB.instance.GetStatusEffect("Wounded".GetStableHashCode()))
		{
			return;
		}
		// SoftDeath supplies nothing but the icon. When it is missing, neither Wounded nor Panic
		// is created, but execution still falls through to the handcuff step.
		StatusEffect softDeath = ObjectDB.instance.GetStatusEffect("SoftDeath".GetStableHashCode());
		if (softDeath)
		{
			SE_Stats wounded = ScriptableObject.CreateInstance<SE_Stats>();
			wounded.m_icon = softDeath.m_icon;
			wounded.m_name = "Wounded";
			wounded.name = "Wounded";
			// Wounded lasts 1800 and changes movement speed by -0.1, a ten percent slowdown, with
			// no repeat interval and no other stat changes.
			wounded.m_ttl = 1800f;
			wounded.m_repeatInterval = 0f;
			wounded.m_speedModifier = -0.1f;
			// fixReference is false because the effect is a fresh SE_Stats with its fields set
			// directly, so there are no mock references for Jotunn to resolve.
			ItemManager.Instance.AddStatusEffect(new CustomStatusEffect(wounded, fixReference: false));
			SE_Stats panic = ScriptableObject.CreateInstance<SE_Stats>();
			panic.m_icon = softDeath.m_icon;
			panic.m_name = "Panic";
			panic.name = "Panic";
			// Worked numbers: a ttl of 30 with one tick every 1 gives about 30 ticks of 5 health,
			// up to 150 health in all. The holder also gets 300 extra carry weight for the same
			// span.
			panic.m_ttl = 30f;
			panic.m_repeatInterval = 0f;
			panic.m_tickInterval = 1f;
			panic.m_healthPerTick = 5f;
			panic.m_addMaxCarryWeight = 300f;
			// The three mods below make the holder very resistant to blunt, pierce and slash. Each
			// mod is a separate DamageModPair added to the list.
			panic.m_mods.Add(new HitData.DamageModPair
			{
				m_modifier = HitData.DamageModifier.VeryResistant,
				m_type = HitData.DamageType.Blunt
			});
			panic.m_mods.Add(new HitData.DamageModPair
			{
				m_modifier = HitData.DamageModifier.VeryResistant,
				m_type = HitData.DamageType.Pierce
			});
			panic.m_mods.Add(new HitData.DamageModPair
			{
				m_modifier = HitData.DamageModifier.VeryResistant,
				m_type = HitData.DamageType.Slash
			});
			ItemManager.Instance.AddStatusEffect(new CustomStatusEffect(panic, fixReference: false));
		}
		// ItemManager.GetItem returns null when no custom item by that name was added, for example
		// when Addvrpitem could not find Handcuffs in the Bandage bundle. The method then ends
		// without touching Harpooned.
		CustomItem handcuffs = ItemManager.Instance.GetItem("Handcuffs");
		if (handcuffs == null)
		{
			return;
		}
		StatusEffect harpooned = ObjectDB.instance.GetStatusEffect("Harpooned".GetStableHashCode());
		// A missing Harpooned effect is only logged, and the handcuffs keep the attack effect they
		// came with from the bundle.
		if (!harpooned)
		{
			ZLog.LogError("didn't find harpooned");
		}
		else
		{
			// The handcuffs now reference the game's own Harpooned object rather than a copy, so
			// any later change made to that object also changes what the handcuffs apply.
			handcuffs.ItemDrop.m_itemData.m_shared.m_attackStatusEffect = harpooned;
		}
	}

	/// <summary>
	/// Makes seven drink effects by copying MeadTasty's consume effect and overriding a few fields,
	/// then registers the coconut juices, two cauldron mushes and the fermented drinks made from
	/// them. The order matters because each drink reads StatusEffect from a CustomStatusEffect
	/// built earlier in this method.
	/// </summary>
	private static void AddWineBeer()
	{
		try
		{
			// If MeadTasty or its ItemDrop is not found, this line throws. The catch then logs the
			// error and nothing from this method is registered.
			ItemDrop meadTasty = PrefabManager.Instance.GetPrefab("MeadTasty").GetComponent<ItemDrop>();
			// Object.Instantiate makes a copy, so the edits below change only the new effect and
			// leave the mead's own buff untouched. Every field that is not overwritten, such as
			// the icon, keeps the mead's value.
			SE_Stats tipsy = UnityEngine.Object.Instantiate(meadTasty.m_itemData.m_shared.m_consumeStatusEffect) as SE_Stats;
			// The as cast yields null when the mead's effect is not an SE_Stats, and in that case
			// the settings block is skipped.
			if (!object.Equals(tipsy, null))
			{
				// name is the Unity object name, which is separate from m_name, the display title
				// set two lines below.
				tipsy.name = "se_alcohol";
				tipsy.m_cooldown = 3f;
				tipsy.m_name = "Tipsy";
				tipsy.m_tooltip = "Alcohol is great!";
				tipsy.m_healthOverTime = 0f;
				// Worked numbers: stamina regeneration is multiplied by 3 and health regeneration
				// by 0.5 for 10, with a cooldown of 3. Tipsy therefore trades healing speed for
				// stamina speed.
				tipsy.m_staminaRegenMultiplier = 3f;
				tipsy.m_healthRegenMultiplier = 0.5f;
				tipsy.m_ttl = 10f;
			}
			ItemManager.Instance.AddStatusEffect(new CustomStatusEffect(tipsy, fixReference: false));
			SE_Stats musty = UnityEngine.Object.Instantiate(meadTasty.m_itemData.m_shared.m_consumeStatusEffect) as SE_Stats;
			if (!object.Equals(musty, null))
			{
				musty.name = "Musty";
				// Musty lasts 600 with a 300 cooldown, and its regeneration multipliers are reset
				// to a neutral 1.
				musty.m_cooldown = 300f;
				musty.m_name = "Musty";
				musty.m_tooltip = "this feels strange";
				musty.m_healthOverTime = 0f;
				musty.m_staminaRegenMultiplier = 1f;
				musty.m_healthRegenMultiplier = 1f;
				musty.m_ttl = 600f;
			}
			ItemManager.Instance.AddStatusEffect(new CustomStatusEffect(musty, fixReference: false));
			// Poozy lasts only 20 but has the longest cooldown here, 600. Its wrapper goes into a
			// variable because both Swamp Mush and Poozle take poozyEffect.StatusEffect further
			// down.
			SE_Stats poozy = UnityEngine.Object.Instantiate(meadTasty.m_itemData.m_shared.m_consumeStatusEffect) as SE_Stats;
			if (!object.Equals(poozy, null))
			{
				poozy.name = "Poozy";
				poozy.m_cooldown = 600f;
				poozy.m_name = "Poozy";
				poozy.m_tooltip = "i have a sinking feeling about this";
				poozy.m_healthOverTime = 0f;
				poozy.m_staminaRegenMultiplier = 1f;
				poozy.m_healthRegenMultiplier = 1f;
				poozy.m_ttl = 20f;
			}
			CustomStatusEffect poozyEffect = new CustomStatusEffect(poozy, fixReference: false);
			ItemManager.Instance.AddStatusEffect(poozyEffect);
			// Juiced adds 0.2 to the speed modifier for 120. The pink coconut drink consumes it
			// through juicedEffect.
			SE_Stats juiced = UnityEngine.Object.Instantiate(meadTasty.m_itemData.m_shared.m_consumeStatusEffect) as SE_Stats;
			if (!object.Equals(juiced, null))
			{
				juiced.name = "se_juiced";
				juiced.m_cooldown = 15f;
				juiced.m_name = "Juiced";
				juiced.m_tooltip = "Sugar Rush zoom zoom!";
				juiced.m_healthOverTime = 0f;
				juiced.m_staminaRegenMultiplier = 1f;
				juiced.m_healthRegenMultiplier = 1f;
				juiced.m_speedModifier = 0.2f;
				juiced.m_ttl = 120f;
			}
			CustomStatusEffect juicedEffect = new CustomStatusEffect(juiced, fixReference: false);
			ItemManager.Instance.AddStatusEffect(juicedEffect);
			// Jacked has the same 120 ttl as Juiced but gives stamina instead of speed: 240
			// stamina spread over 120. The blue coconut drink uses it through jackedEffect.
			SE_Stats jacked = UnityEngine.Object.Instantiate(meadTasty.m_itemData.m_shared.m_consumeStatusEffect) as SE_Stats;
			if (!object.Equals(jacked, null))
			{
				jacked.name = "se_juiced2";
				jacked.m_cooldown = 15f;
				jacked.m_name = "Jacked";
				jacked.m_tooltip = "SWEET! You feel stamina returning slowly!";
				jacked.m_healthOverTime = 0f;
				jacked.m_staminaRegenMultiplier = 1f;
				jacked.m_healthRegenMultiplier = 1f;
				jacked.m_staminaOverTime = 240f;
				jacked.m_staminaOverTimeDuration = 120f;
				jacked.m_ttl = 120f;
			}
			CustomStatusEffect jackedEffect = new CustomStatusEffect(jacked, fixReference: false);
			ItemManager.Instance.AddStatusEffect(jackedEffect);
			// Hot lowers run stamina drain by 0.2 and adds a Resistant modifier against frost for
			// 120, with a 60 cooldown.
			SE_Stats hot = UnityEngine.Object.Instantiate(meadTasty.m_itemData.m_shared.m_consumeStatusEffect) as SE_Stats;
			if (!object.Equals(hot, null))
			{
				hot.name = "se_hot";
				hot.m_cooldown = 60f;
				hot.m_name = "HOT";
				hot.m_tooltip = "IT BURNS";
				hot.m_healthOverTime = 0f;
				hot.m_staminaRegenMultiplier = 1f;
				hot.m_healthRegenMultiplier = 1f;
				hot.m_runStaminaDrainModifier = -0.2f;
				hot.m_mods.Add(new HitData.DamageModPair
				{
					m_modifier = HitData.DamageModifier.Resistant,
					m_type = HitData.DamageType.Frost
				});
				hot.m_ttl = 120f;
			}
			ItemManager.Instance.AddStatusEffect(new CustomStatusEffect(hot, fixReference: false));
			// Joy adds 100 carry weight and sets the jump stamina use modifier to -1 for 240. Both
			// Flower Mush and Flower Wine apply it through joyEffect.
			SE_Stats joy = UnityEngine.Object.Instantiate(meadTasty.m_itemData.m_shared.m_consumeStatusEffect) as SE_Stats;
			if (!object.Equals(joy, null))
			{
				joy.name = "se_joy";
				joy.m_cooldown = 5f;
				joy.m_name = "Joy";
				joy.m_tooltip = "HAPPY HAPPY JOY JOY";
				joy.m_healthOverTime = 0f;
				joy.m_staminaRegenMultiplier = 1f;
				joy.m_healthRegenMultiplier = 1f;
				joy.m_addMaxCarryWeight = 100f;
				joy.m_jumpStaminaUseModifier = -1f;
				joy.m_ttl = 240f;
			}
			CustomStatusEffect joyEffect = new CustomStatusEffect(joy, fixReference: false);
			ItemManager.Instance.AddStatusEffect(joyEffect);
			// Coconut comes straight from the Bandage bundle with Enabled false, so its recipe is
			// switched off. It is registered so that the two juice recipes below can name coconut
			// as a requirement.
			ItemManager.Instance.AddItem(new CustomItem(Bandage, "coconut", fixReference: true, new ItemConfig
			{
				Name = "Coconut",
				Description = "it falls from the tree",
				Enabled = false
			}));
			// One craft turns 10 Raspberry and 5 coconut into 10 RaspberryJuice, with a stack size
			// of 10.
			ItemManager.Instance.AddItem(new CustomItem(Bandage, "cocodrinkpink", fixReference: true, new ItemConfig
			{
				Name = "RaspberryJuice",
				Description = "tropical drink pink!",
				Amount = 10,
				CraftingStation = "",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "Raspberry",
						Amount = 10
					},
					new RequirementConfig
					{
						Item = "coconut",
						Amount = 5
					}
				}
			})
			{
				// This nested initializer has no new, so it edits the ItemDrop the CustomItem
				// constructor already loaded rather than replacing it. It turns the drink into a
				// consumable with the drink emote that applies Juiced.
				ItemDrop = 
				{
					m_itemData = 
					{
						m_shared = 
						{
							m_itemType = ItemDrop.ItemData.ItemType.Consumable,
							m_ammoType = meadTasty.m_itemData.m_shared.m_ammoType,
							m_attack = 
							{
								m_attackAnimation = "emote_drink"
							},
							m_consumeStatusEffect = juicedEffect.StatusEffect,
							m_maxStackSize = 10
						}
					}
				}
			});
			// Mirrors the pink drink, but uses 10 Blueberries instead of Raspberry and applies
			// Jacked instead of Juiced.
			ItemManager.Instance.AddItem(new CustomItem(Bandage, "cocodrinkblue", fixReference: true, new ItemConfig
			{
				Name = "BlueberryJuice",
				Description = "tropical drink blue!",
				Amount = 10,
				CraftingStation = "",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "Blueberries",
						Amount = 10
					},
					new RequirementConfig
					{
						Item = "coconut",
						Amount = 5
					}
				}
			})
			{
				ItemDrop = 
				{
					m_itemData = 
					{
						m_shared = 
						{
							m_itemType = ItemDrop.ItemData.ItemType.Consumable,
							m_ammoType = meadTasty.m_itemData.m_shared.m_ammoType,
							m_attack = 
							{
								m_attackAnimation = "emote_drink"
							},
							m_consumeStatusEffect = jackedEffect.StatusEffect,
							m_maxStackSize = 10
						}
					}
				}
			});
			// Clones MeadBaseTasty as a cauldron-made intermediate. 5 each of Dandelion, Mums,
			// Thistle and Honey make one mush.
			CustomItem mushJoy = new CustomItem("MushJoy", "MeadBaseTasty", new ItemConfig
			{
				Description = "This mush smells quite pleasant, throw it in a fermenter?",
				Amount = 1,
				CraftingStation = "piece_cauldron",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[4]
				{
					new RequirementConfig
					{
						Item = "Dandelion",
						Amount = 5
					},
					new RequirementConfig
					{
						Item = "Mums",
						Amount = 5
					},
					new RequirementConfig
					{
						Item = "Thistle",
						Amount = 5
					},
					new RequirementConfig
					{
						Item = "Honey",
						Amount = 5
					}
				}
			});
			mushJoy.ItemDrop.m_itemData.m_shared.m_name = "Flower Mush";
			// Eating the mush itself also applies Joy, the same effect as the wine it ferments
			// into.
			mushJoy.ItemDrop.m_itemData.m_shared.m_consumeStatusEffect = joyEffect.StatusEffect;
			ItemManager.Instance.AddItem(mushJoy);
			// Cloned from BarleyWine. Its own recipe needs one SledgeCheat, while the fermenter
			// conversion below produces it from MushJoy. The Amount of 20 matches the stack size
			// of 20 set in the initializer.
			ItemManager.Instance.AddItem(new CustomItem("JoyWine", "BarleyWine", new ItemConfig
			{
				Description = "A robust, bittersweet liquor full of the pleasant flavors of hope and the subtle notes of sorrow.",
				Amount = 20,
				CraftingStation = "",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			})
			{
				// Same pattern as the juices: the clone's existing ItemDrop is edited to be a
				// drinkable consumable that applies Joy.
				ItemDrop = 
				{
					m_itemData = 
					{
						m_shared = 
						{
							m_name = "Flower Wine",
							m_itemType = ItemDrop.ItemData.ItemType.Consumable,
							m_ammoType = meadTasty.m_itemData.m_shared.m_ammoType,
							m_attack = 
							{
								m_attackAnimation = "emote_drink"
							},
							m_consumeStatusEffect = joyEffect.StatusEffect,
							m_maxStackSize = 20
						}
					}
				}
			});
			// Worked numbers: the 20 flower and honey items in one MushJoy become 10 JoyWine in
			// the fermenter. Both names must match the CustomItem names registered above.
			ItemManager.Instance.AddItemConversion(new CustomItemConversion(new FermenterConversionConfig
			{
				FromItem = "MushJoy",
				ToItem = "JoyWine",
				ProducedItems = 10
			}));
			// Swamp counterpart of MushJoy: 2 Pukeberries, 2 Ooze and 5 Dandelion make one Swamp
			// Mush at the cauldron.
			CustomItem mushSwamp = new CustomItem("MushSwamp", "MeadBaseTasty", new ItemConfig
			{
				Description = "Well we mushed up some stuff, lets ferment it and see what happens",
				Amount = 1,
				CraftingStation = "piece_cauldron",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "Pukeberries",
						Amount = 2
					},
					new RequirementConfig
					{
						Item = "Ooze",
						Amount = 2
					},
					new RequirementConfig
					{
						Item = "Dandelion",
						Amount = 5
					}
				}
			});
			mushSwamp.ItemDrop.m_itemData.m_shared.m_name = "Swamp Mush";
			// The mush applies Poozy when eaten, just like the beer it turns into.
			mushSwamp.ItemDrop.m_itemData.m_shared.m_consumeStatusEffect = poozyEffect.StatusEffect;
			ItemManager.Instance.AddItem(mushSwamp);
			// Cloned from Tankard and renamed Poozle, stacking to 30. Its direct recipe needs 2
			// SledgeCheat, and the fermenter conversion below is the other way to make it.
			ItemManager.Instance.AddItem(new CustomItem("BeerSwamp", "Tankard", new ItemConfig
			{
				Description = "Cloudy, Murky, I guess it's still drinkable right?",
				Amount = 1,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 2
					}
				}
			})
			{
				ItemDrop = 
				{
					m_itemData = 
					{
						m_shared = 
						{
							m_name = "Poozle",
							m_itemType = ItemDrop.ItemData.ItemType.Consumable,
							m_ammoType = meadTasty.m_itemData.m_shared.m_ammoType,
							m_attack = 
							{
								m_attackAnimation = "emote_drink"
							},
							m_consumeStatusEffect = poozyEffect.StatusEffect,
							m_maxStackSize = 30
						}
					}
				}
			});
			// Worked numbers: 1 Swamp Mush becomes 10 BeerSwamp. That is 9 gathered ingredients
			// for 10 drinks.
			ItemManager.Instance.AddItemConversion(new CustomItemConversion(new FermenterConversionConfig
			{
				FromItem = "MushSwamp",
				ToItem = "BeerSwamp",
				ProducedItems = 10
			}));
		}
		catch (Exception ex)
		{
			// Items and effects registered before the throw stay registered. Everything after the
			// failing line in the try is skipped.
			ZLog.LogError(ex);
		}
		finally
		{
			// Removing a handler while its event is running does not change the invocation list
			// already in use, and finally runs even after a logged exception, so this method runs
			// once.
			PrefabManager.OnPrefabsRegistered -= AddWineBeer;
		}
	}

	/// <summary>
	/// Sets the duration of two vanilla resist meads to 360 by editing the status effect object
	/// that each prefab already holds. There is no try block and no unsubscribe, so it runs on
	/// every firing of the event and writes the same value each time.
	/// </summary>
	private static void EditResist()
	{
		GameObject poisonResist = PrefabManager.Instance.GetPrefab("MeadPoisonResist");
		// The static object.Equals returns false for any non-null reference without calling
		// Unity's Equals override, so this is a plain reference check. A destroyed Unity object
		// would still pass it.
		if (!object.Equals(poisonResist, null))
		{
			ItemDrop poisonResistDrop = poisonResist.GetComponent<ItemDrop>();
			if (!object.Equals(poisonResistDrop, null))
			{
				// The new ttl is stored on the effect object, so every item that references the
				// same effect gets 360 too.
				poisonResistDrop.m_itemData.m_shared.m_consumeStatusEffect.m_ttl = 360f;
			}
		}
		GameObject frostResist = PrefabManager.Instance.GetPrefab("MeadFrostResist");
		if (!object.Equals(frostResist, null))
		{
			ItemDrop frostResistDrop = frostResist.GetComponent<ItemDrop>();
			if (!object.Equals(frostResistDrop, null))
			{
				// Same edit for the frost mead, done separately so that a missing poison prefab
				// does not block it.
				frostResistDrop.m_itemData.m_shared.m_consumeStatusEffect.m_ttl = 360f;
			}
		}
	}

	/// <summary>
	/// Adds a cultivator mushroom sapling that grows into a pickable clone, sagetable recipes for
	/// colored mushrooms, a mushroom soup and a hoe piece. Everything comes from vanilla prefabs
	/// looked up by name.
	/// </summary>
	private static void AddMushrooms()
	{
		try
		{
			// Clones the carrot sapling into a cultivator piece. The icon is read from the
			// Mushroom item, so a missing Mushroom prefab throws here and the catch skips
			// everything in this method.
			CustomPiece sapling = new CustomPiece("sapling_mushroom_r", "sapling_carrot", new PieceConfig
			{
				PieceTable = "_CultivatorPieceTable",
				Name = "Mushroom",
				Description = "grow mushrooms with this quick trick!",
				Icon = PrefabManager.Instance.GetPrefab("Mushroom").GetComponent<ItemDrop>().m_itemData.GetIcon(),
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "Mushroom",
						Amount = 1
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 2
					},
					new RequirementConfig
					{
						Item = "GreydwarfEye",
						Amount = 2
					}
				}
			});
			// The clone is edited before AddPrefab registers it. When cloning fails, nothing is
			// registered and the plant below still receives the null reference in its array.
			GameObject cultivatedMushroom = PrefabManager.Instance.CreateClonedPrefab("CultivatedMushroomR", "Pickable_Mushroom");
			if (!object.Equals(cultivatedMushroom, null))
			{
				Pickable pickable = cultivatedMushroom.GetComponent<Pickable>();
				if (!object.Equals(pickable, null))
				{
					// Each pick gives 4 mushrooms, with a respawn time of 0 and no child object
					// hidden when picked.
					pickable.m_amount = 4;
					pickable.m_respawnTimeMinutes = 0;
					pickable.m_hideWhenPicked = null;
				}
				PrefabManager.Instance.AddPrefab(cultivatedMushroom);
			}
			// The edits apply only when the cloned sapling carries a Plant component. Without one,
			// the piece keeps the carrot sapling's growth settings.
			Plant plant = sapling.PiecePrefab.GetComponent<Plant>();
			if (!object.Equals(plant, null))
			{
				plant.m_name = "Mushroom";
				// When grown, the plant is scaled to a value between 2 and 3.
				plant.m_minScale = 2f;
				plant.m_maxScale = 3f;
				plant.m_grownPrefabs = null;
				// With one entry in the array, every sapling grows into CultivatedMushroomR.
				// Worked numbers: 1 Mushroom, 2 BoneFragments and 2 GreydwarfEye plant one
				// sapling, which can be picked for 4 Mushrooms.
				plant.m_grownPrefabs = new GameObject[1] { cultivatedMushroom };
			}
			PieceManager.Instance.AddPiece(sapling);
			// The four sagetable recipes each turn 5 Mushroom plus a second input into 5 colored
			// mushrooms. The sagetable is the piece that additionalBandageSetup loads from the
			// Bandage bundle.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_mushroomyellow",
				Item = "MushroomYellow",
				CraftingStation = "sagetable",
				Amount = 5,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "Mushroom",
						Amount = 5
					},
					new RequirementConfig
					{
						Item = "Dandelion",
						Amount = 20
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_mushroomblack",
				Item = "MushroomBlack",
				CraftingStation = "sagetable",
				Amount = 5,
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "Mushroom",
						Amount = 5
					},
					new RequirementConfig
					{
						Item = "Coal",
						Amount = 10
					},
					new RequirementConfig
					{
						Item = "Resin",
						Amount = 10
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_mushroomblue",
				Item = "MushroomBlue",
				CraftingStation = "sagetable",
				Amount = 5,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "Mushroom",
						Amount = 5
					},
					new RequirementConfig
					{
						Item = "Thistle",
						Amount = 20
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_mushroomgreen",
				Item = "MushroomGreen",
				CraftingStation = "sagetable",
				Amount = 5,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "Mushroom",
						Amount = 5
					},
					new RequirementConfig
					{
						Item = "Guck",
						Amount = 5
					}
				}
			}));
			// Cloned from SerpentStew, with health and stamina both set to 38. 2 MushroomYellow, 2
			// Mushroom and 2 Honey make 2 soups, and the yellow input can come from the recipe
			// above.
			ItemManager.Instance.AddItem(new CustomItem("MushroomSoup", "SerpentStew", new ItemConfig
			{
				Description = "a hearty earthy smelling soup",
				Amount = 2,
				CraftingStation = "piece_cauldron",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "MushroomYellow",
						Amount = 2
					},
					new RequirementConfig
					{
						Item = "Mushroom",
						Amount = 2
					},
					new RequirementConfig
					{
						Item = "Honey",
						Amount = 2
					}
				}
			})
			{
				ItemDrop = 
				{
					m_itemData = 
					{
						m_shared = 
						{
							m_name = "Mushroom Soup",
							m_food = 38f,
							m_foodStamina = 38f
						}
					}
				}
			});
			// A hoe piece cloned from replant_v2 and shown as Grass. No requirements are set in
			// its config.
			PieceManager.Instance.AddPiece(new CustomPiece("replant_vrp", "replant_v2", new PieceConfig
			{
				PieceTable = "_HoePieceTable",
				Name = "Grass",
				Description = "grass come back!"
			}));
		}
		catch (Exception ex)
		{
			ZLog.LogError("error adding mushrooms");
			ZLog.LogError(ex);
		}
		finally
		{
			// The handler is unsubscribed even after a logged exception, so it runs once.
			PrefabManager.OnVanillaPrefabsAvailable -= AddMushrooms;
		}
	}

	/// <summary>
	/// Builds three fish foods from vanilla food clones at the cauldron, each from 4 FishRaw
	/// yielding 2 items. It overrides their food values and registers all three together at the
	/// end.
	/// </summary>
	private static void AddFishItems()
	{
		try
		{
			// Cloned from BlackSoup and set to 30 health, 60 stamina and a burn time of 3000. Any
			// value not overwritten stays as BlackSoup's.
			CustomItem fishSoup = new CustomItem("FishSoup", "BlackSoup", new ItemConfig
			{
				Description = "smells strongly of fish with shiny bits",
				Amount = 2,
				CraftingStation = "piece_cauldron",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "FishRaw",
						Amount = 4
					},
					new RequirementConfig
					{
						Item = "MushroomBlue",
						Amount = 1
					},
					new RequirementConfig
					{
						Item = "Thistle",
						Amount = 2
					}
				}
			});
			fishSoup.ItemDrop.m_itemData.m_shared.m_name = "Fish Soup";
			fishSoup.ItemDrop.m_itemData.m_shared.m_food = 30f;
			fishSoup.ItemDrop.m_itemData.m_shared.m_foodStamina = 60f;
			fishSoup.ItemDrop.m_itemData.m_shared.m_foodBurnTime = 3000f;

			var fishSkewer = new CustomItem("FishSkewer", "WolfMeatSkewer", new ItemConfig
			{
				Description = "crispy, sweet, and salty!",
				Amount = 2,
				CraftingStation = "piece_cauldron",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "FishRaw",
						Amount = 4
					},
					new RequirementConfig
					{
						Item = "Mushroom",
						Amount = 2
					},
					new RequirementConfig
					{
						Item = "Carrot",
						Amount = 2
					}
				}
			});
			
			// Updating properties
			fishSkewer.ItemDrop.m_itemData.m_shared.m_name = "Fish Skewer";
			// The skewer favors health: 58 health against 22 stamina. Its burn time and
			// regeneration stay as WolfMeatSkewer's.
			fishSkewer.ItemDrop.m_itemData.m_shared.m_food = 58f;
			fishSkewer.ItemDrop.m_itemData.m_shared.m_foodStamina = 22f;

			var fishFrozen = new CustomItem("FishFrozen", "FishCooked", new ItemConfig
			{
				Description = "fish thats been frozen so it stays fresh longer!",
				Amount = 2,
				CraftingStation = "piece_cauldron",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "FishRaw",
						Amount = 4
					},
					new RequirementConfig
					{
						Item = "FreezeGland",
						Amount = 2
					}
				}
			});
			
			// Updating properties
			fishFrozen.ItemDrop.m_itemData.m_shared.m_name = "Fish Freeze";
			// FishCooked clone with 50 health, 50 stamina, 5 regeneration and a burn time of 3600,
			// longer than the soup's 3000.
			fishFrozen.ItemDrop.m_itemData.m_shared.m_food = 50f;
			fishFrozen.ItemDrop.m_itemData.m_shared.m_foodStamina = 50f;
			fishFrozen.ItemDrop.m_itemData.m_shared.m_foodRegen = 5f;
			fishFrozen.ItemDrop.m_itemData.m_shared.m_foodBurnTime = 3600f;
			// Registration waits until all three items are built, so a throw in any constructor or
			// edit leaves none of the fish items added.
			ItemManager.Instance.AddItem(fishSoup);
			ItemManager.Instance.AddItem(fishSkewer);
			ItemManager.Instance.AddItem(fishFrozen);
		}
		catch (Exception ex)
		{
			ZLog.LogError("error adding fishitems");
			ZLog.LogError(ex);
		}
		finally
		{
			// As in the other handlers, the finally block unsubscribes even after a failure, so
			// this runs once.
			PrefabManager.OnPrefabsRegistered -= AddFishItems;
		}
	}

	/// <summary>
	/// Adds coin trades and assorted recipes. Trophies and gems sell for Coins, and Coins buy gems,
	/// bait, gear and rare materials back. It also adds two gold items from Goldbundle, a Talisman
	/// clone, and workbench recipes for vanilla hats, tunics and dresses.
	/// </summary>
	private static void AddMerchantItems()
	{
		try
		{
			// The trade recipes set no CraftingStation, unlike the workbench and forge recipes
			// further down. Each spends one trophy for the listed Coins, from 2 for TrophyBoar up
			// to 100 for TrophySGolem or TrophyGjall.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant1",
				Item = "Coins",
				Amount = 2,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyBoar", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant2",
				Item = "Coins",
				Amount = 2,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyNeck", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant0",
				Item = "Coins",
				Amount = 5,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyDeer", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant3",
				Item = "Coins",
				Amount = 5,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophySkeleton", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant4",
				Item = "Coins",
				Amount = 5,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyGreydwarf", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant5",
				Item = "Coins",
				Amount = 10,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyGreydwarfBrute", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant6",
				Item = "Coins",
				Amount = 10,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyGreydwarfShaman", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant7",
				Item = "Coins",
				Amount = 15,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyForestTroll", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant8",
				Item = "Coins",
				Amount = 25,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophySkeletonPoison", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchants0",
				Item = "Coins",
				Amount = 15,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyBlob", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchants1",
				Item = "Coins",
				Amount = 15,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyDraugr", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchants2",
				Item = "Coins",
				Amount = 25,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyDraugrElite", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchants3",
				Item = "Coins",
				Amount = 25,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyLeech", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchants4",
				Item = "Coins",
				Amount = 15,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophySurtling", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchants5",
				Item = "Coins",
				Amount = 25,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyWraith", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantm0",
				Item = "Coins",
				Amount = 20,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyHatchling", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantm1",
				Item = "Coins",
				Amount = 10,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyWolf", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantm2",
				Item = "Coins",
				Amount = 100,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophySGolem", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantm3",
				Item = "Coins",
				Amount = 50,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyFenring", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantm4",
				Item = "Coins",
				Amount = 30,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyCultist", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantm5",
				Item = "Coins",
				Amount = 20,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyUlv", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantp0",
				Item = "Coins",
				Amount = 50,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyDeathsquito", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantp1",
				Item = "Coins",
				Amount = 25,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyGoblin", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantp2",
				Item = "Coins",
				Amount = 50,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyGoblinBrute", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantp3",
				Item = "Coins",
				Amount = 25,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyGoblinShaman", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantp4",
				Item = "Coins",
				Amount = 20,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyGrowth", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantml0",
				Item = "Coins",
				Amount = 100,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyGjall", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantml1",
				Item = "Coins",
				Amount = 20,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyHare", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantml2",
				Item = "Coins",
				Amount = 50,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophySeeker", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantml3",
				Item = "Coins",
				Amount = 75,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophySeekerBrute", Amount = 1 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantml4",
				Item = "Coins",
				Amount = 30,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "TrophyTick", Amount = 1 } }
			}));

			// Gems sell in lots of five: 5 AmberPearl for 50 Coins, 5 Ruby for 100 and 5 Amber for
			// 25. A single SilverNecklace sells for 50.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantb0",
				Item = "Coins",
				Amount = 50,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "AmberPearl", Amount = 5 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantb1",
				Item = "Coins",
				Amount = 100,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Ruby", Amount = 5 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantb3",
				Item = "Coins",
				Amount = 25,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Amber", Amount = 5 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantb4",
				Item = "Coins",
				Amount = 50,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "SilverNecklace", Amount = 1 } }
			}));

			// Add reverse recipes
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantbb0",
				Item = "AmberPearl",
				Amount = 5,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 50 } }
			}));

			// The buy-back prices equal the sell prices. For example, 100 Coins buy 5 Ruby and 5
			// Ruby sell for 100, so a round trip neither gains nor loses coins.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantbb1",
				Item = "Ruby",
				Amount = 5,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 100 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchantbb3",
				Item = "Amber",
				Amount = 5,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 25 } }
			}));

			// From here on, Coins are the input: 10 Coins buy 20 FishingBait, 100 buy a
			// FishingRod, and 500 buy BeltStrength or HelmetDverger.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant9",
				Item = "FishingBait",
				Amount = 20,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 10 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant10",
				Item = "FishingRod",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 100 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant11",
				Item = "HelmetYule",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 100 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant12",
				Item = "BeltStrength",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 500 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant13",
				Item = "HelmetDverger",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 500 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant14",
				Item = "Thunderstone",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 100 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant15",
				Item = "YmirRemains",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 100 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant17",
				Item = "Floam",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 50 } }
			}));

			// Gloam costs 500 Coins against 50 for Floam. Both are items that AddBandage registers
			// from the Bandage bundle.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant170",
				Item = "Gloam",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 500 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant171",
				Item = "Guck",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 50 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant18",
				Item = "Crystal",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 50 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_merchant19",
				Item = "Tar",
				Amount = 1,
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 50 } }
			}));

			// TankardGold needs a Tankard plus 200 Coins. Addvrpitem only logs a missing prefab or
			// an exception and never rethrows, so the recipes after it still run.
			Addvrpitem("TankardGold", ref Goldbundle, new ItemConfig
			{
				Requirements = new RequirementConfig[]
				{
					new RequirementConfig { Item = "Tankard", Amount = 1 },
					new RequirementConfig { Item = "Coins", Amount = 200 }
				}
			});

			// BandGold has a single requirement of 10000 Coins.
			Addvrpitem("BandGold", ref Goldbundle, new ItemConfig
			{
				Requirements = new RequirementConfig[]
				{
					new RequirementConfig { Item = "Coins", Amount = 10000 }
				}
			});

			// Cloned from QueenDrop with no ItemConfig, so only the name and description change
			// through the nested initializer.
			ItemManager.Instance.AddItem(new CustomItem("Talisman", "QueenDrop")
			{
				ItemDrop =
				{
					m_itemData =
					{
						m_shared =
						{
							m_name = "Talisman",
							m_description = "magic seeps from this object (create a ticket)"
						}
					}
				}
			});

			// The BarberKit is made at the workbench from 5 Tin, 10 AmberPearl, 5 DeerHide and 50
			// Feathers.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_barbkit",
				Item = "BarberKit",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[]
				{
					new RequirementConfig { Item = "Tin", Amount = 5 },
					new RequirementConfig { Item = "AmberPearl", Amount = 10 },
					new RequirementConfig { Item = "DeerHide", Amount = 5 },
					new RequirementConfig { Item = "Feathers", Amount = 50 }
				}
			}));

			// Ironpit costs 10 Iron at the forge.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_ironpit",
				Item = "Ironpit",
				Amount = 1,
				CraftingStation = "forge",
				Requirements = new RequirementConfig[]
				{
					new RequirementConfig { Item = "Iron", Amount = 10 }
				}
			}));

			// A white firework costs 50 Coins at the workbench, and the Sparkler below costs 150.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_firework",
				Item = "FireworksRocket_White",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 50 } }
			}));

			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_sparkler",
				Item = "Sparkler",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[] { new RequirementConfig { Item = "Coins", Amount = 150 } }
			}));

			// The hat recipes share a base of 6 DeerHide plus 2 per level, along with 2 of a
			// second item at 2 per level. Hats 3, 8, 4 and 9 instead take 1 of a rarer item at 1
			// per level.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_hat5",
				Item = "HelmetHat5",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Raspberry",
						Amount = 2,
						AmountPerLevel = 2
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_hat10",
				Item = "HelmetHat10",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Mums",
						Amount = 2,
						AmountPerLevel = 2
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_hat1",
				Item = "HelmetHat1",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Blueberries",
						Amount = 2,
						AmountPerLevel = 2
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_hat6",
				Item = "HelmetHat6",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Dandelion",
						Amount = 2,
						AmountPerLevel = 2
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_hat2",
				Item = "HelmetHat2",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Pukeberries",
						Amount = 2,
						AmountPerLevel = 2
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_hat7",
				Item = "HelmetHat7",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Bloodbag",
						Amount = 2,
						AmountPerLevel = 2
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_hat3",
				Item = "HelmetHat3",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "WolfPelt",
						Amount = 1,
						AmountPerLevel = 1
					}
				}
			}));
			// HelmetHat8 has exactly the same requirements as HelmetHat3.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_hat8",
				Item = "HelmetHat8",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "WolfPelt",
						Amount = 1,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_hat4",
				Item = "HelmetHat4",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "BlackMetalScrap",
						Amount = 1,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_hat9",
				Item = "HelmetHat9",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Bilebag",
						Amount = 1,
						AmountPerLevel = 1
					}
				}
			}));
			// Tunics and dresses all start from 8 DeerHide plus 2 per level. Variants 1, 10, 4 and
			// 7 add 5 of a single item with 5 more per level.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_tunic1",
				Item = "ArmorTunic1",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Blueberries",
						Amount = 5,
						AmountPerLevel = 5
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_tunic10",
				Item = "ArmorTunic10",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "LeatherScraps",
						Amount = 5,
						AmountPerLevel = 5
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_tunic4",
				Item = "ArmorTunic4",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Raspberry",
						Amount = 5,
						AmountPerLevel = 5
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_tunic7",
				Item = "ArmorTunic7",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Dandelion",
						Amount = 5,
						AmountPerLevel = 5
					}
				}
			}));
			// Variants 2, 5 and 8 add 5 Chitin, and variants 3, 6 and 9 add 2 Silver. In these,
			// the berry or Dandelion cost drops to 1 per level.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_tunic2",
				Item = "ArmorTunic2",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Blueberries",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Chitin",
						Amount = 5,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_tunic5",
				Item = "ArmorTunic5",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Raspberry",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Chitin",
						Amount = 5,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_tunic8",
				Item = "ArmorTunic8",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Dandelion",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Chitin",
						Amount = 5,
						AmountPerLevel = 1
					}
				}
			}));
			// Worked numbers for ArmorTunic3: the first craft costs 8 DeerHide, 5 Blueberries and
			// 2 Silver, and each upgrade costs 2 DeerHide, 1 Blueberry and 1 Silver.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_tunic3",
				Item = "ArmorTunic3",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Blueberries",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Silver",
						Amount = 2,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_tunic6",
				Item = "ArmorTunic6",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Raspberry",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Silver",
						Amount = 2,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_tunic9",
				Item = "ArmorTunic9",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Dandelion",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Silver",
						Amount = 2,
						AmountPerLevel = 1
					}
				}
			}));
			// The dress recipes repeat the tunic costs number for number, variant by variant.
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_dress1",
				Item = "ArmorDress1",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Blueberries",
						Amount = 5,
						AmountPerLevel = 5
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_dress10",
				Item = "ArmorDress10",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "LeatherScraps",
						Amount = 5,
						AmountPerLevel = 5
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_dress4",
				Item = "ArmorDress4",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Raspberry",
						Amount = 5,
						AmountPerLevel = 5
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_dress7",
				Item = "ArmorDress7",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Dandelion",
						Amount = 5,
						AmountPerLevel = 5
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_dress2",
				Item = "ArmorDress2",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Blueberries",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Chitin",
						Amount = 5,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_dress5",
				Item = "ArmorDress5",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Raspberry",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Chitin",
						Amount = 5,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_dress8",
				Item = "ArmorDress8",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Dandelion",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Chitin",
						Amount = 5,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_dress3",
				Item = "ArmorDress3",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Blueberries",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Silver",
						Amount = 2,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_dress6",
				Item = "ArmorDress6",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Raspberry",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Silver",
						Amount = 2,
						AmountPerLevel = 1
					}
				}
			}));
			ItemManager.Instance.AddRecipe(new CustomRecipe(new RecipeConfig
			{
				Name = "vrp_dress9",
				Item = "ArmorDress9",
				Amount = 1,
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 8,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Dandelion",
						Amount = 5,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "Silver",
						Amount = 2,
						AmountPerLevel = 1
					}
				}
			}));
		}
		catch (Exception ex)
		{
			// The recipes added before the failure stay registered, and the ones after it are
			// skipped.
			ZLog.LogError("error AddMerchantItems");
			ZLog.LogError(ex);
		}
		finally
		{
			PrefabManager.OnVanillaPrefabsAvailable -= AddMerchantItems;
		}
	}

	/// <summary>
	/// Adds an admin ward clone and the Bonefire piece to the hammer, edits the vanilla paved road
	/// piece in place, and adds a Karve clone costing Floam.
	/// </summary>
	private static void AddDisableItems()
	{
		try
		{
			// Clones guard_stone. The only requirement is one SwordCheat with Recover false, so
			// removing the piece does not give it back.
			CustomPiece wardAdmin = new CustomPiece("vrp_ward_admin", "guard_stone", new PieceConfig
			{
				Name = "WardAdmin",
				Description = "Protect your area admin",
				PieceTable = "_HammerPieceTable",
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SwordCheat",
						Amount = 1,
						Recover = false
					}
				}
			});
			if (wardAdmin != null)
			{
				PieceManager.Instance.AddPiece(wardAdmin);
			}
			// Unity's LoadAsset returns null when the bundle holds no GameObject of that name.
			GameObject bonefire = Bonefirebundle.LoadAsset<GameObject>("Bonefire");
			// fixReference is false, so the bundle prefab is used as it is. It costs 4
			// WitheredBone, 4 LeatherScraps and 1 Guck under Misc.
			PieceManager.Instance.AddPiece(new CustomPiece(bonefire, fixReference: false, new PieceConfig
			{
				PieceTable = "_HammerPieceTable",
				Category = "Misc",
				Requirements = new RequirementConfig[3]
				{
					new RequirementConfig
					{
						Item = "WitheredBone",
						Amount = 4,
						Recover = true
					},
					new RequirementConfig
					{
						Item = "LeatherScraps",
						Amount = 4
					},
					new RequirementConfig
					{
						Item = "Guck",
						Amount = 1
					}
				}
			}));
			// GetPrefab returns the game's own paved_road_v2 prefab, so the edits below change the
			// piece for every later placement, not a copy.
			GameObject pavedRoad = PrefabManager.Instance.GetPrefab("paved_road_v2");
			if (!object.Equals(pavedRoad, null))
			{
				Piece piece = pavedRoad.GetComponent<Piece>();
				if (piece)
				{
					// Turns off alternate ground placement for the road piece.
					piece.m_allowAltGroundPlacement = false;
				}
				TerrainOp terrainOp = pavedRoad.GetComponent<TerrainOp>();
				if (terrainOp)
				{
					// With smoothing and leveling off, placing the road no longer smooths or
					// levels the ground through its TerrainOp.
					terrainOp.m_settings.m_smooth = false;
					terrainOp.m_settings.m_level = false;
				}
			}
			// Karve clone costing 10 Wood and 4 Floam. Floam is the bundle item that AddBandage
			// registers later on the same event.
			PieceManager.Instance.AddPiece(new CustomPiece("Kurve", "Karve", new PieceConfig
			{
				Name = "Kurve",
				PieceTable = "Hammer",
				Category = "Misc",
				Enabled = true,
				Description = "an ocean faring ship made of wood and floam... somehow? when destroyed it poofs",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "Wood",
						Amount = 10
					},
					new RequirementConfig
					{
						Item = "Floam",
						Amount = 4
					}
				}
			}));
		}
		catch (Exception ex)
		{
			ZLog.LogError("vrp error AddDisableItems");
			ZLog.Log(ex);
		}
		finally
		{
			PrefabManager.OnVanillaPrefabsAvailable -= AddDisableItems;
		}
	}

	/// <summary>
	/// Registers the Bandage bundle's materials, prefabs, palm saplings, palm vegetation and tools,
	/// then calls additionalBandageSetup for potions, staffs, the sagetable and the Bandaged
	/// effect.
	/// </summary>
	private static void AddBandage()
	{
		try
		{
			// AddMaterial registers bundle prefabs as items with no config. This makes Floam and
			// Gloam exist as items for the recipes in this and other handlers that name them.
			AddMaterial(Bandage, "Floam");
			AddMaterial(Bandage, "Gloam");
			// These are registered as bare prefabs with PrefabManager, without any item or piece
			// wrapper.
			AddPrefab(Bandage, "BubbleSpawnerHuge");
			AddPrefab(Bandage, "BubbleSpawnerBig");
			AddPrefab(Bandage, "BubbleSpawnerSmall");
			AddPrefab(Bandage, "palm_log");
			AddPrefab(Bandage, "palm_log2");
			AddPrefab(Bandage, "palm_loghalf");
			AddPrefab(Bandage, "palm_loghalf2");
			AddPrefab(Bandage, "palm_stub");
			AddPrefab(Bandage, "palm_stub2");
			// The seed is registered before the sapling that names it as its only requirement.
			AddMaterial(Bandage, "palm_seed");
			// The sapling costs one palm_seed, not recovered, on the cultivator table.
			// palmertree_sapling below follows the same pattern with palmer_seed.
			CustomPiece palmtreeSapling = new CustomPiece(Bandage, "palmtree_sapling", fixReference: true, new PieceConfig
			{
				PieceTable = "_CultivatorPieceTable",
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "palm_seed",
						Amount = 1,
						Recover = false
					}
				}
			});
			if (palmtreeSapling != null)
			{
				ZLog.Log("vrp added palmtree_sapling");
				PieceManager.Instance.AddPiece(palmtreeSapling);
			}
			AddMaterial(Bandage, "palmer_seed");
			CustomPiece palmertreeSapling = new CustomPiece(Bandage, "palmertree_sapling", fixReference: true, new PieceConfig
			{
				PieceTable = "_CultivatorPieceTable",
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "palmer_seed",
						Amount = 1,
						Recover = false
					}
				}
			});
			if (palmertreeSapling != null)
			{
				ZLog.Log("vrp added palmertree_sapling");
				PieceManager.Instance.AddPiece(palmertreeSapling);
			}
			// A single default VegetationConfig is shared by all seven palm entries, so they all
			// get the same placement settings.
			VegetationConfig vegConfig = new VegetationConfig();
			ZoneManager.Instance.AddCustomVegetation(new CustomVegetation(Bandage, "palmtree", fixReference: true, vegConfig));
			ZoneManager.Instance.AddCustomVegetation(new CustomVegetation(Bandage, "palmertree", fixReference: true, vegConfig));
			ZoneManager.Instance.AddCustomVegetation(new CustomVegetation(Bandage, "palmtree_var", fixReference: true, vegConfig));
			ZoneManager.Instance.AddCustomVegetation(new CustomVegetation(Bandage, "palmtree_var2", fixReference: true, vegConfig));
			ZoneManager.Instance.AddCustomVegetation(new CustomVegetation(Bandage, "palmplant", fixReference: true, vegConfig));
			ZoneManager.Instance.AddCustomVegetation(new CustomVegetation(Bandage, "palmplant2", fixReference: true, vegConfig));
			ZoneManager.Instance.AddCustomVegetation(new CustomVegetation(Bandage, "palmplant3", fixReference: true, vegConfig));
			// CultivatorIron needs forge level 2 and is repaired at the forge. The first craft
			// costs 10 Iron and 1 Guck, and each upgrade costs 2 Iron and 1 Guck.
			Addvrpitem("CultivatorIron", ref Bandage, new ItemConfig
			{
				CraftingStation = "forge",
				MinStationLevel = 2,
				RepairStation = "forge",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "Iron",
						Amount = 10,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Guck",
						Amount = 1,
						AmountPerLevel = 1
					}
				}
			});
			// AddStatus later finds this item by name and sets its attack status effect.
			Addvrpitem("Handcuffs", ref Bandage, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 1
					},
					new RequirementConfig
					{
						Item = "Gloam",
						Amount = 1
					}
				}
			});
			// additionalBandageSetup later reads this item's icon and attaches the Bandaged effect
			// to it.
			Addvrpitem("Bandage", ref Bandage, new ItemConfig
			{
				CraftingStation = "sagetable",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 1
					},
					new RequirementConfig
					{
						Item = "Floam",
						Amount = 1
					}
				}
			});
			// Same recipe as Bandage except that Gloam replaces Floam.
			Addvrpitem("BandageShiny", ref Bandage, new ItemConfig
			{
				CraftingStation = "sagetable",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 1
					},
					new RequirementConfig
					{
						Item = "Gloam",
						Amount = 1
					}
				}
			});
			Addvrpitem("Eyepatch", ref Bandage, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 1
					},
					new RequirementConfig
					{
						Item = "Gloam",
						Amount = 1
					}
				}
			});
			Jotunn.Logger.LogInfo("Entering bandage setup");
			// Called last, after Bandage, Floam and Gloam are registered. An exception inside it
			// reaches the catch below, and everything added before the exception stays registered.
			additionalBandageSetup();
		}
		catch (Exception ex)
		{
			Jotunn.Logger.LogError(ex);
		}
		finally
		{
			PrefabManager.OnVanillaPrefabsAvailable -= AddBandage;
		}
	}

	/// <summary>
	/// Adds sagetable potions, transmuted mushrooms and two lesser staffs by cloning vanilla items.
	/// It then registers the sagetable piece itself, and finally creates the Bandaged effect and
	/// attaches it. It has no try of its own and relies on AddBandage's catch.
	/// </summary>
	private static void additionalBandageSetup()
	{
		// Creating ItemConfig
		ItemConfig bloodPotionConfig = new ItemConfig
		{
			Description = "Sage created potion that restores your health",
			Amount = 5,
			CraftingStation = "sagetable",
			MinStationLevel = 1,
			Requirements = new RequirementConfig[3]
			{
				new RequirementConfig
				{
					Item = "Bloodbag",
					Amount = 2
				},
				new RequirementConfig
				{
					Item = "Mums",
					Amount = 5
				},
				new RequirementConfig
				{
					Item = "Chitin",
					Amount = 5
				}
			}
		};

		Jotunn.Logger.LogInfo("Attempting to make potion");

		// Cloned from MeadHealthMedium, so it keeps that mead's effect. 2 Bloodbag, 5 Mums and 5
		// Chitin make 5 potions, which stack to 20.
		CustomItem bloodPotionItem = new CustomItem("HealthPotion", "MeadHealthMedium", bloodPotionConfig);
		bloodPotionItem.ItemDrop.m_itemData.m_shared.m_name = "HealthPotion";
		bloodPotionItem.ItemDrop.m_itemData.m_shared.m_maxStackSize = 20;
		ItemManager.Instance.AddItem(bloodPotionItem);

		Jotunn.Logger.LogInfo("Attempting to make Stamina");

		// Creating ItemConfig
		ItemConfig staminaPotionConfig = new ItemConfig
		{
			Description = "Sage created potion that restores your stamina",
			Amount = 5,
			CraftingStation = "sagetable",
			MinStationLevel = 1,
			Requirements = new RequirementConfig[3]
			{
				new RequirementConfig
				{
					Item = "Ooze",
					Amount = 2
				},
				new RequirementConfig
				{
					Item = "Dandelion",
					Amount = 5
				},
				new RequirementConfig
				{
					Item = "Chitin",
					Amount = 5
				}
			}
		};

		// Stamina counterpart built the same way: 2 Ooze, 5 Dandelion and 5 Chitin make 5 potions
		// that keep MeadStaminaMedium's effect.
		CustomItem staminaPotionItem = new CustomItem("StaminaPotion", "MeadStaminaMedium", staminaPotionConfig);
		staminaPotionItem.ItemDrop.m_itemData.m_shared.m_name = "StaminaPotion";
		staminaPotionItem.ItemDrop.m_itemData.m_shared.m_maxStackSize = 20;
		ItemManager.Instance.AddItem(staminaPotionItem);

		Jotunn.Logger.LogInfo("Attempting to make magecap recipe");

		// Creating ItemConfig
		ItemConfig mcapConfig = new ItemConfig
		{
			Description = "A magecap that has been.... altered, still looks the same but it feels different",
			Amount = 5,
			CraftingStation = "sagetable",
			MinStationLevel = 1,
			Requirements = new RequirementConfig[3]
			{
				new RequirementConfig
				{
					Item = "Ruby",
					Amount = 5
				},
				new RequirementConfig
				{
					Item = "Floam",
					Amount = 5
				},
				new RequirementConfig
				{
					Item = "MushroomMagecap",
					Amount = 5
				}
			}
		};

		// Clones the magecap and sets its eitr to 50. 5 Ruby, 5 Floam and 5 MushroomMagecap make 5
		// of them.
		CustomItem magecapItem = new CustomItem("TransmutedMagecap", "MushroomMagecap", mcapConfig);
		magecapItem.ItemDrop.m_itemData.m_shared.m_name = "TransmutedMagecap";
		magecapItem.ItemDrop.m_itemData.m_shared.m_foodEitr = 50f;
		ItemManager.Instance.AddItem(magecapItem);

		Jotunn.Logger.LogInfo("Attempting to make mushroom 3 recipe");

		// Creating ItemConfig
		ItemConfig mushroomYellowConfig = new ItemConfig
		{
			Description = "A mushroom that has been.... altered, still looks the same but it feels different",
			Amount = 5,
			CraftingStation = "sagetable",
			MinStationLevel = 1,
			Requirements = new RequirementConfig[3]
			{
				new RequirementConfig
				{
					Item = "Amber",
					Amount = 5
				},
				new RequirementConfig
				{
					Item = "Floam",
					Amount = 5
				},
				new RequirementConfig
				{
					Item = "MushroomYellow",
					Amount = 5
				}
			}
		};

		// The yellow variant gives 25 eitr and the blue one below gives 35. Both are made from 5
		// Amber, 5 Floam and 5 of the source mushroom.
		CustomItem mushroomYellowItem = new CustomItem("TransmutedYeller", "MushroomYellow", mushroomYellowConfig);
		mushroomYellowItem.ItemDrop.m_itemData.m_shared.m_name = "TransmutedYeller";
		mushroomYellowItem.ItemDrop.m_itemData.m_shared.m_foodEitr = 25f;
		ItemManager.Instance.AddItem(mushroomYellowItem);

		Jotunn.Logger.LogInfo("Attempting to make bluer recipe");

		// Creating ItemConfig
		ItemConfig mushroomBConfig = new ItemConfig
		{
			Description = "A mushroom that has been.... altered, still looks the same but it feels different",
			Amount = 5,
			CraftingStation = "sagetable",
			MinStationLevel = 1,
			Requirements = new RequirementConfig[3]
			{
				new RequirementConfig
				{
					Item = "Amber",
					Amount = 5
				},
				new RequirementConfig
				{
					Item = "Floam",
					Amount = 5
				},
				new RequirementConfig
				{
					Item = "MushroomBlue",
					Amount = 5
				}
			}
		};

		CustomItem mushroomBItem = new CustomItem("TransmutedBluey", "MushroomBlue", mushroomBConfig);
		mushroomBItem.ItemDrop.m_itemData.m_shared.m_name = "TransmutedBluey";
		mushroomBItem.ItemDrop.m_itemData.m_shared.m_foodEitr = 35f;
		ItemManager.Instance.AddItem(mushroomBItem);

		Jotunn.Logger.LogInfo("Attempting to make staff");

		ItemConfig staffFireConfig = new ItemConfig
		{
			Description = "a staff created to make fires?",
			Amount = 1,
			CraftingStation = "sagetable",
			MinStationLevel = 1,
			Requirements = new RequirementConfig[4]
			{
				new RequirementConfig
				{
					Item = "SurtlingCore",
					Amount = 2,
					AmountPerLevel = 2
				},
				new RequirementConfig
				{
					Item = "Coal",
					Amount = 20,
					AmountPerLevel = 20
				},
				new RequirementConfig
				{
					Item = "Gloam",
					Amount = 1
				},
				new RequirementConfig
				{
					Item = "RoundLog",
					Amount = 5,
					AmountPerLevel = 5
				}
			}
		};

		// Fire staff with 20 fire plus 4 per level, 10 blunt, an attack force of 50 and 15 eitr
		// per attack. Each upgrade costs 2 SurtlingCore, 20 Coal and 5 RoundLog. All other values
		// come from StaffFireball.
		CustomItem staffFireItem = new CustomItem("LesserEmberStaff", "StaffFireball", staffFireConfig);
		staffFireItem.ItemDrop.m_itemData.m_shared.m_name = "LesserEmberStaff";
		staffFireItem.ItemDrop.m_itemData.m_shared.m_damages.m_fire = 20f;
		staffFireItem.ItemDrop.m_itemData.m_shared.m_damages.m_blunt = 10f;
		staffFireItem.ItemDrop.m_itemData.m_shared.m_attackForce = 50f;
		staffFireItem.ItemDrop.m_itemData.m_shared.m_damagesPerLevel.m_fire = 4f;
		staffFireItem.ItemDrop.m_itemData.m_shared.m_attack.m_attackEitr = 15f;
		ItemManager.Instance.AddItem(staffFireItem);

		ItemConfig staffIceConfig = new ItemConfig
		{
			Description = "a staff created to make ice?",
			Amount = 1,
			CraftingStation = "sagetable",
			MinStationLevel = 1,
			Requirements = new RequirementConfig[4]
			{
				new RequirementConfig
				{
					Item = "Crystal",
					Amount = 2,
					AmountPerLevel = 1
				},
				new RequirementConfig
				{
					Item = "FreezeGland",
					Amount = 2,
					AmountPerLevel = 1
				},
				new RequirementConfig
				{
					Item = "Gloam",
					Amount = 1
				},
				new RequirementConfig
				{
					Item = "RoundLog",
					Amount = 5,
					AmountPerLevel = 5
				}
			}
		};

		// Ice staff with 15 frost plus 2 per level and 4 eitr per attack. The remaining damage
		// values come from StaffIceShards.
		CustomItem staffIceItem = new CustomItem("LesserIceStaff", "StaffIceShards", staffIceConfig);
		staffIceItem.ItemDrop.m_itemData.m_shared.m_name = "LesserIceStaff";
		staffIceItem.ItemDrop.m_itemData.m_shared.m_damages.m_frost = 15f;
		staffIceItem.ItemDrop.m_itemData.m_shared.m_damagesPerLevel.m_frost = 2f;
		staffIceItem.ItemDrop.m_itemData.m_shared.m_attack.m_attackEitr = 4f;
		ItemManager.Instance.AddItem(staffIceItem);

		Jotunn.Logger.LogInfo("Attempting to make floam ward stuff");

		// Registers the sagetable that many recipes in this class name as their station. Placing
		// it costs 5 Floam, 10 Stone and 10 Resin, none recovered, in the Crafting category.
		AddPiece(Bandage, "sagetable", new RequirementConfig[3]
		{
			new RequirementConfig
			{
				Item = "Floam",
				Amount = 5,
				Recover = false
			},
			new RequirementConfig
			{
				Item = "Stone",
				Amount = 10,
				Recover = false
			},
			new RequirementConfig
			{
				Item = "Resin",
				Amount = 10,
				Recover = false
			}
		}, "Crafting");

		// GetItem returns null when Addvrpitem could not load Bandage, and the status step is then
		// skipped.
		CustomItem bandageItem = ItemManager.Instance.GetItem("Bandage");
		if (bandageItem == null)
		{
			return;
		}
		// The effect's icon is the item's first icon. An empty icon array would throw here, and
		// AddBandage's catch would log it.
		Sprite sprite = bandageItem.ItemDrop.m_itemData.m_shared.m_icons[0];
		if (sprite)
		{
			SE_Stats bandaged = ScriptableObject.CreateInstance<SE_Stats>();
			bandaged.m_icon = sprite;
			bandaged.m_name = "Bandaged";
			bandaged.name = "Bandaged";
			bandaged.m_ttl = 300f;
			bandaged.m_repeatInterval = 0f;
			// Added directly to ObjectDB.instance.m_StatusEffects rather than through ItemManager,
			// which is how AddStatus registers its effects.
			ObjectDB.instance.m_StatusEffects.Add(bandaged);
			// The lookup hashes the same string that was set as bandaged.name, so it returns the
			// object just added. The bandage then applies it when consumed.
			bandageItem.ItemDrop.m_itemData.m_shared.m_consumeStatusEffect = ObjectDB.instance.GetStatusEffect("Bandaged".GetStableHashCode());
		}
	}

	/// <summary>
	/// Has two independent try blocks. The first builds stone arrows and four styled shields, and
	/// the second adds bundle armor through Addvrpitem. A failure in the first is logged and the
	/// second still runs, and only the second block's finally unsubscribes.
	/// </summary>
	private static void AddArmor()
	{
		try {
			// One craft makes 20 arrows from 5 Stone, 5 Feathers and 8 Wood.
			var arrowStoneConfig = new ItemConfig
			{
				Description = "the stone is not very sharp, needs extra feathers",
				Amount = 20,
				CraftingStation = "piece_workbench",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[]
				{
					new RequirementConfig { Item = "Stone", Amount = 5 },
					new RequirementConfig { Item = "Feathers", Amount = 5 },
					new RequirementConfig { Item = "Wood", Amount = 8 }
				}
			};

			var arrowStone = new CustomItem("ArrowStone", "ArrowFlint", arrowStoneConfig);
			arrowStone.ItemDrop.m_itemData.m_shared.m_name = "Stone Arrow";
			// Pierce is zeroed and blunt set to 25, so the clone deals blunt damage instead of the
			// flint arrow's pierce.
			arrowStone.ItemDrop.m_itemData.m_shared.m_damages.m_pierce = 0f;
			arrowStone.ItemDrop.m_itemData.m_shared.m_damages.m_blunt = 25f;

			ItemManager.Instance.AddItem(arrowStone);

			// Sixteen icons loaded from image files next to the bundles. All four shield configs
			// list them in the same order.
			Sprite spriteBlack = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varblack.png");
			Sprite spriteGreen = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/vargreen.png");
			Sprite spriteBlue = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varblue.png");
			Sprite spriteRed = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varred.png");
			Sprite spriteTree = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/vartree.png");
			Sprite spriteSkull = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varskull.png");
			Sprite spriteOcto = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varocto.png");
			Sprite spriteSpider = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varspider.png");
			Sprite spriteRunes = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varrunes.png");
			Sprite spriteVes = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varves.png");
			Sprite spriteBlueStripe = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varbluestripe.png");
			Sprite spriteRwb = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varrwb.png");
			Sprite spriteX = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varx.png");
			Sprite spriteCir = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varcir.png");
			Sprite spriteSquare = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varsquare.png");
			Sprite spriteRedWhite = AssetUtils.LoadSpriteFromFile("Dalraro-Rp-StandaloneAsset/Assets/varredwhite.png");

			// A single style texture, given to every shield config together with the icon list.
			Texture2D tex = AssetUtils.LoadTexture("Dalraro-Rp-StandaloneAsset/Assets/var_vrp.png");

			// Icons and StyleTex together give the shield its selectable styles. Upgrades cost the
			// same as the first craft: 10 Wood, 1 Crystal and 5 LeatherScraps per level.
			var woodShieldConfig = new ItemConfig
			{
				Name = "Wooden shield",
				Description = "shield design",
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[]
				{
					new RequirementConfig
					{
						Item = "Wood",
						Amount = 10,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "Crystal",
						Amount = 1,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "LeatherScraps",
						Amount = 5,
						AmountPerLevel = 5
					}
				},
				Icons = new[] { spriteBlack, spriteGreen, spriteBlue, spriteRed, spriteTree, spriteSkull, spriteOcto, spriteSpider, spriteRunes, spriteVes, spriteBlueStripe, spriteRwb, spriteX, spriteCir, spriteSquare, spriteRedWhite },
				StyleTex = tex
			};

			// The shield is registered as a ShieldWood clone under its own prefab name. The three
			// shields below follow the same pattern with other base shields.
			ItemManager.Instance.AddItem(new CustomItem("vDalraro-Rp-woodshield", "ShieldWood", woodShieldConfig));

			var woodTowerConfig = new ItemConfig
			{
				Name = "Wooden Tower shield",
				Description = "shield design",
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[]
				{
					new RequirementConfig
					{
						Item = "Wood",
						Amount = 10,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "Crystal",
						Amount = 1,
						AmountPerLevel = 1
					},
					new RequirementConfig
					{
						Item = "LeatherScraps",
						Amount = 5,
						AmountPerLevel = 5
					}
				},
				Icons = new[] { spriteBlack, spriteGreen, spriteBlue, spriteRed, spriteTree, spriteSkull, spriteOcto, spriteSpider, spriteRunes, spriteVes, spriteBlueStripe, spriteRwb, spriteX, spriteCir, spriteSquare, spriteRedWhite },
				StyleTex = tex
			};

			ItemManager.Instance.AddItem(new CustomItem("vDalraro-Rp-woodtower", "ShieldWoodTower", woodTowerConfig));

			// The banded shield costs 10 FineWood, 8 Iron and 1 Crystal, with the same amounts
			// again for each level.
			var bandedShieldConfig = new ItemConfig
			{
				Name = "Banded shield",
				Description = "shield design - thanks Brackenvale",
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[]
				{
					new RequirementConfig
					{
						Item = "FineWood",
						Amount = 10,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "Iron",
						Amount = 8,
						AmountPerLevel = 8
					},
					new RequirementConfig
					{
						Item = "Crystal",
						Amount = 1,
						AmountPerLevel = 1
					}
				},
				Icons = new[] { spriteBlack, spriteGreen, spriteBlue, spriteRed, spriteTree, spriteSkull, spriteOcto, spriteSpider, spriteRunes, spriteVes, spriteBlueStripe, spriteRwb, spriteX, spriteCir, spriteSquare, spriteRedWhite },
				StyleTex = tex
			};

			ItemManager.Instance.AddItem(new CustomItem("vDalraro-Rp-ironbanded", "ShieldBanded", bandedShieldConfig));

			// The iron tower shield starts at 15 FineWood and 8 Iron, then takes 10 of each per
			// level.
			var ironTowerConfig = new ItemConfig
			{
				Name = "Iron Tower shield",
				Description = "shield design - thanks Brackenvale",
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[]
				{
					new RequirementConfig
					{
						Item = "FineWood",
						Amount = 15,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "Iron",
						Amount = 8,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "Crystal",
						Amount = 1,
						AmountPerLevel = 1
					}
				},
				Icons = new[] { spriteBlack, spriteGreen, spriteBlue, spriteRed, spriteTree, spriteSkull, spriteOcto, spriteSpider, spriteRunes, spriteVes, spriteBlueStripe, spriteRwb, spriteX, spriteCir, spriteSquare, spriteRedWhite },
				StyleTex = tex
			};

			ItemManager.Instance.AddItem(new CustomItem("vDalraro-Rp-irontower", "ShieldIronTower", ironTowerConfig));
		}
		catch (Exception ex)
		{
			ZLog.LogError("error adding stone arrows and shields");
			ZLog.LogError(ex);
		}

		try
		{
			// Each leather piece costs 6 DeerHide. BoneFragments has Amount 0, so bones are needed
			// only for upgrades: 10 per level, alongside 10 DeerHide.
			Addvrpitem("LeatherChestRed", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 0,
						AmountPerLevel = 10
					}
				}
			});
			Addvrpitem("LeatherChestGreen", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 0,
						AmountPerLevel = 10
					}
				}
			});
			Addvrpitem("LeatherChestBlue", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 0,
						AmountPerLevel = 10
					}
				}
			});
			Addvrpitem("LeatherTrousersRed", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 0,
						AmountPerLevel = 10
					}
				}
			});
			Addvrpitem("LeatherTrousersGreen", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 0,
						AmountPerLevel = 10
					}
				}
			});
			Addvrpitem("LeatherTrousersBlue", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 0,
						AmountPerLevel = 10
					}
				}
			});
			Addvrpitem("LeatherHelmRed", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 0,
						AmountPerLevel = 10
					}
				}
			});
			Addvrpitem("LeatherHelmBlue", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 0,
						AmountPerLevel = 10
					}
				}
			});
			Addvrpitem("LeatherHelmGreen", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 6,
						AmountPerLevel = 10
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 0,
						AmountPerLevel = 10
					}
				}
			});
			// Troll pieces need workbench level 2. The first craft costs 5 TrollHide and 2
			// BoneFragments, and each upgrade costs 5 of each.
			Addvrpitem("TrollChestBlack", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 2,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "TrollHide",
						Amount = 5,
						AmountPerLevel = 5
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 2,
						AmountPerLevel = 5
					}
				}
			});
			Addvrpitem("TrollChestBrown", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 2,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "TrollHide",
						Amount = 5,
						AmountPerLevel = 5
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 2,
						AmountPerLevel = 5
					}
				}
			});
			Addvrpitem("TrollChestWhite", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 2,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "TrollHide",
						Amount = 5,
						AmountPerLevel = 5
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 2,
						AmountPerLevel = 5
					}
				}
			});
			Addvrpitem("TrollHoodBlack", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 2,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "TrollHide",
						Amount = 5,
						AmountPerLevel = 5
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 2,
						AmountPerLevel = 5
					}
				}
			});
			Addvrpitem("TrollHoodBrown", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 2,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "TrollHide",
						Amount = 5,
						AmountPerLevel = 5
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 2,
						AmountPerLevel = 5
					}
				}
			});
			Addvrpitem("TrollHoodWhite", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 2,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "TrollHide",
						Amount = 5,
						AmountPerLevel = 5
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 2,
						AmountPerLevel = 5
					}
				}
			});
			Addvrpitem("TrollLegsBlack", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 2,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "TrollHide",
						Amount = 5,
						AmountPerLevel = 5
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 2,
						AmountPerLevel = 5
					}
				}
			});
			Addvrpitem("TrollLegsBrown", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 2,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "TrollHide",
						Amount = 5,
						AmountPerLevel = 5
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 2,
						AmountPerLevel = 5
					}
				}
			});
			Addvrpitem("TrollLegsWhite", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 2,
				Requirements = new RequirementConfig[2]
				{
					new RequirementConfig
					{
						Item = "TrollHide",
						Amount = 5,
						AmountPerLevel = 5
					},
					new RequirementConfig
					{
						Item = "BoneFragments",
						Amount = 2,
						AmountPerLevel = 5
					}
				}
			});
			// From here, the spirit sets, the Valon helm and the party hats all require workbench
			// level 99 and one SledgeCheat.
			Addvrpitem("BWspiritChest", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("BWspiritLegs", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("BWspiritHood", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("GoldSpiritChest", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("GoldSpiritLegs", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("GoldSpiritHelm", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("RedSpiritChest", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("RedSpiritLegs", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("RedSpiritHelm", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("WarSpiritChest", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("WarSpiritHelm", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("WarSpiritLegs", ref Vrpbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			// The orange spirit pieces come from Loraxbundle, unlike the Vrpbundle sets above.
			Addvrpitem("OrangeSpiritChest", ref Loraxbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("OrangeSpiritHelm", ref Loraxbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});

			// ValonHelm is the only item loaded from Valonbundle.
			Addvrpitem("ValonHelm", ref Valonbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});

			// Five party hat colors from Phatbundle, all with the same requirements.
			Addvrpitem("PartyHatRed", ref Phatbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("PartyHatGreen", ref Phatbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("PartyHatBlue", ref Phatbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("PartyHatYellow", ref Phatbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			Addvrpitem("PartyHatPurple", ref Phatbundle, new ItemConfig
			{
				CraftingStation = "piece_workbench",
				MinStationLevel = 99,
				Requirements = new RequirementConfig[1]
				{
					new RequirementConfig
					{
						Item = "SledgeCheat",
						Amount = 1
					}
				}
			});
			// Forge level 1. Crystal has AmountPerLevel 0, so it is paid only on the first craft,
			// while Bronze, DeerHide and LeatherScraps are charged at 2 per level.
			Addvrpitem("BronzeHelmRed", ref Bronzehelm, new ItemConfig
			{
				CraftingStation = "forge",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[4]
				{
					new RequirementConfig
					{
						Item = "Bronze",
						Amount = 5,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 2,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "LeatherScraps",
						Amount = 2,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Crystal",
						Amount = 1,
						AmountPerLevel = 0
					}
				}
			});
			Addvrpitem("BronzeHelmGreen", ref Bronzehelm, new ItemConfig
			{
				CraftingStation = "forge",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[4]
				{
					new RequirementConfig
					{
						Item = "Bronze",
						Amount = 5,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 2,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "LeatherScraps",
						Amount = 2,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Crystal",
						Amount = 1,
						AmountPerLevel = 0
					}
				}
			});
			Addvrpitem("BronzeHelmBlue", ref Bronzehelm, new ItemConfig
			{
				CraftingStation = "forge",
				MinStationLevel = 1,
				Requirements = new RequirementConfig[4]
				{
					new RequirementConfig
					{
						Item = "Bronze",
						Amount = 5,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "DeerHide",
						Amount = 2,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "LeatherScraps",
						Amount = 2,
						AmountPerLevel = 2
					},
					new RequirementConfig
					{
						Item = "Crystal",
						Amount = 1,
						AmountPerLevel = 0
					}
				}
			});
		}
		catch (Exception ex)
		{
			Jotunn.Logger.LogError(ex);
		}
		finally
		{
			PrefabManager.OnVanillaPrefabsAvailable -= AddArmor;
		}
	}

	/// <summary>
	/// Loads a GameObject prefab from the bundle and registers it as an item with the given config.
	/// A missing prefab is only a warning and any exception is logged, so a run of calls continues
	/// past a single failure.
	/// </summary>
	private static void Addvrpitem(string prefabname, ref AssetBundle bundle, ItemConfig itemConfig)
	{
		try
		{
			// Every caller passes one of the static bundle fields, and AddVariants subscribes the
			// handlers only after all of them loaded.
			GameObject gameObject = bundle.LoadAsset<GameObject>(prefabname);
			if (gameObject)
			{
				// fixReference true asks Jotunn to resolve the prefab's mock references to game
				// assets before the item is used.
				ItemManager.Instance.AddItem(new CustomItem(gameObject, fixReference: true, itemConfig));
				ZLog.Log("vrp added item " + prefabname);
			}
			else
			{
				ZLog.LogWarning("vrp did not find prefab " + prefabname);
			}
		}
		catch (Exception ex)
		{
			// The logged text is the prefab name followed directly by the exception message, with
			// no separator and no stack trace.
			Jotunn.Logger.LogError(prefabname + ex.Message);
		}
	}

	/// <summary>
	/// Uses the same load-and-check pattern as Addvrpitem, but registers a bare CustomPrefab with
	/// no item, piece or recipe.
	/// </summary>
	private static void AddPrefab(AssetBundle bundle, string prefabname)
	{
		try
		{
			GameObject gameObject = bundle.LoadAsset<GameObject>(prefabname);
			if (gameObject)
			{
				// fixReference true has the same meaning here as in Addvrpitem.
				PrefabManager.Instance.AddPrefab(new CustomPrefab(gameObject, fixReference: true));
				ZLog.Log("vrp added prefab " + prefabname);
			}
			else
			{
				ZLog.LogWarning("vrp did not find prefab " + prefabname);
			}
		}
		catch (Exception e)
		{
			Jotunn.Logger.LogError("vrp failed to add prefab " + prefabname);
			Jotunn.Logger.LogError(e);
		}
	}

	/// <summary>
	/// Registers the bundle prefab as an item with no ItemConfig. The result is an item without a
	/// recipe, which other recipes can use as an ingredient.
	/// </summary>
	private static void AddMaterial(AssetBundle bundle, string prefabname)
	{
		try
		{
			GameObject gameObject = bundle.LoadAsset<GameObject>(prefabname);
			if (gameObject)
			{
				ItemManager.Instance.AddItem(new CustomItem(gameObject, fixReference: true));
				ZLog.Log("vrp added material " + prefabname);
			}
			else
			{
				ZLog.LogWarning("vrp did not find prefab " + prefabname);
			}
		}
		catch (Exception e)
		{
			Jotunn.Logger.LogError("vrp failed to add item " + prefabname);
			Jotunn.Logger.LogError(e);
		}
	}

	/// <summary>
	/// Loads a piece prefab from a bundle and adds it to the Hammer table under the given category,
	/// Misc unless the caller passes another. A missing prefab returns without any log.
	/// </summary>
	private static void AddPiece(AssetBundle bundle, string prefabname, RequirementConfig[] reqs, string category = "Misc")
	{
		try
		{
			GameObject gameObject = bundle.LoadAsset<GameObject>(prefabname);
			if (!gameObject)
			{
				return;
			}
			// Only prefabs that carry a Ship component get the sail material treatment. Other
			// prefabs go straight to building the piece.
			if (gameObject.GetComponent<Ship>())
			{
				// Searches every child transform and takes the first one named sail_full, or null
				// when there is none.
				Transform sail = gameObject.GetComponentsInChildren<Transform>().Where((Transform k) => k.gameObject.name == "sail_full").FirstOrDefault();
				if (sail)
				{
					SkinnedMeshRenderer skinnedMeshRenderer = sail.gameObject.GetComponent<SkinnedMeshRenderer>();
					if (skinnedMeshRenderer)
					{
						foreach (Material material in skinnedMeshRenderer.sharedMaterials)
						{
							// Shader.Find looks up a shader by the material's own shader name and
							// assigns the result back, so the sail uses whatever shader the
							// running game returns for that name.
							material.shader = Shader.Find(material.shader.name);
						}
					}
				}
			}
			// The requirements are passed in unchanged, so any Recover flags are the caller's. The
			// sagetable call sets Recover to false on each one.
			CustomPiece customPiece = new CustomPiece(gameObject, fixReference: true, new PieceConfig
			{
				PieceTable = "Hammer",
				Category = category,
				Requirements = reqs
			});
			if (customPiece != null)
			{
				ZLog.Log("vrp added piece " + prefabname);
				PieceManager.Instance.AddPiece(customPiece);
			}
		}
		catch (Exception e)
		{
			Jotunn.Logger.LogError("vrp failed to add piece " + prefabname);
			Jotunn.Logger.LogError(e);
		}
	}
}
