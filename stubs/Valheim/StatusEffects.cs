// Stand-in for the game's status effects, damage types and object database; not the game.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StatusEffect : ScriptableObject
{
	public string m_name = "";

	public string m_tooltip = "";

	public Sprite m_icon;

	public float m_ttl;

	public float m_cooldown;

	public float m_repeatInterval;
}

public class SE_Stats : StatusEffect
{
	public float m_tickInterval;

	public float m_healthPerTick;

	public float m_healthOverTime;

	public float m_staminaOverTime;

	public float m_staminaOverTimeDuration;

	public float m_healthRegenMultiplier = 1f;

	public float m_staminaRegenMultiplier = 1f;

	public float m_runStaminaDrainModifier;

	public float m_jumpStaminaUseModifier;

	public float m_speedModifier;

	public float m_addMaxCarryWeight;

	public List<HitData.DamageModPair> m_mods = new List<HitData.DamageModPair>();
}

public class HitData
{
	public enum DamageType
	{
		Blunt,
		Slash,
		Pierce,
		Frost
	}

	public enum DamageModifier
	{
		Resistant,
		VeryResistant
	}

	public struct DamageModPair
	{
		public DamageType m_type;

		public DamageModifier m_modifier;
	}

	public struct DamageTypes
	{
		public float m_blunt;

		public float m_pierce;

		public float m_fire;

		public float m_frost;
	}
}

// The game's database of items and status effects. Here it also holds the game's pieces and
// pickables, which the game keeps elsewhere.
public class ObjectDB : MonoBehaviour
{
	public static ObjectDB instance { get; private set; }

	public List<GameObject> m_items = new List<GameObject>();

	public List<StatusEffect> m_StatusEffects = new List<StatusEffect>();

	private void Awake()
	{
		instance = this;
	}

	public StatusEffect GetStatusEffect(int nameHash)
	{
		return m_StatusEffects.FirstOrDefault(se => se.name.GetStableHashCode() == nameHash);
	}
}

public static class StringExtensionMethods
{
	// FNV-1a over the string's characters: the same number in every run.
	public static int GetStableHashCode(this string str)
	{
		uint hash = 2166136261u;
		foreach (char c in str)
		{
			hash = (hash ^ c) * 16777619u;
		}
		return (int)hash;
	}
}

public static class ZLog
{
	public static void Log(object o)
	{
		System.Console.WriteLine("[Info] " + o);
	}

	public static void LogWarning(object o)
	{
		System.Console.WriteLine("[Warning] " + o);
	}

	public static void LogError(object o)
	{
		System.Console.WriteLine("[Error] " + o);
	}
}
