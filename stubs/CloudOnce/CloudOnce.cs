// Stand-in for CloudOnce (Trollpants): no cloud here; variables, currencies and achievements are kept locally in PlayerPrefs.
using UnityEngine;

namespace CloudOnce
{
	public enum PersistenceType : short { Latest }
}

namespace CloudOnce.CloudPrefs
{
	public sealed class CloudInt
	{
		readonly string key;
		readonly int defaultValue;

		/// <summary>
		/// persistenceType is ignored in this stub; CloudOnce uses it to decide which value wins
		/// when cloud and local data are merged.
		/// </summary>
		public CloudInt(string key, PersistenceType persistenceType, int value = 0)
		{
			this.key = "CloudOnce_" + key;
			defaultValue = value;
		}

		public int Value
		{
			get { return PlayerPrefs.GetInt(key, defaultValue); }
			set { PlayerPrefs.SetInt(key, value); }
		}
	}

	public sealed class CloudString
	{
		readonly string key;
		readonly string defaultValue;

		public CloudString(string key, PersistenceType persistenceType, string value = "")
		{
			this.key = "CloudOnce_" + key;
			defaultValue = value;
		}

		public string Value
		{
			get { return PlayerPrefs.GetString(key, defaultValue); }
			set { PlayerPrefs.SetString(key, value); }
		}
	}
}

namespace CloudOnce.Internal
{
	public static class DataManager
	{
		/// <summary>Creates the local record of a currency (nothing added or taken yet) unless it exists.</summary>
		public static void InitializeCurrency(string key)
		{
			foreach (string part in new[] { "_additions", "_subtractions" })
				if (!PlayerPrefs.HasKey("CloudOnce_" + key + part)) PlayerPrefs.SetFloat("CloudOnce_" + key + part, 0f);
		}
	}

	/// <summary>A currency whose value is its default plus everything added minus everything taken.</summary>
	public class PersistentCurrency
	{
		readonly string key;
		readonly bool allowNegative;

		public PersistentCurrency(string key, float defaultValue, bool allowNegative)
		{
			this.key = "CloudOnce_" + key;
			DefaultValue = defaultValue;
			this.allowNegative = allowNegative;
		}

		public float DefaultValue { get; private set; }
		public float Additions { get; private set; }
		public float Subtractions { get; private set; }

		public float Value
		{
			get { return DefaultValue + Additions - Subtractions; }
			set
			{
				if (!allowNegative && value < 0f) value = 0f;
				float change = value - Value;
				if (change > 0f) Additions += change;
				else Subtractions -= change;
				PlayerPrefs.SetFloat(key + "_additions", Additions);
				PlayerPrefs.SetFloat(key + "_subtractions", Subtractions);
			}
		}

		public void Load(bool force = false)
		{
			Additions = PlayerPrefs.GetFloat(key + "_additions", 0f);
			Subtractions = PlayerPrefs.GetFloat(key + "_subtractions", 0f);
		}
	}

	public class UnifiedAchievement
	{
		readonly string internalId;

		public UnifiedAchievement(string internalId, string id)
		{
			this.internalId = internalId;
			ID = id;
		}

		public string ID { get; private set; }

		public bool IsAchieved { get { return PlayerPrefs.GetInt("CloudOnce_achievement_" + internalId, 0) == 1; } }

		/// <summary>
		/// Only a local PlayerPrefs flag is set here, while CloudOnce would also report the unlock
		/// to the platform's achievement service.
		/// </summary>
		public void Unlock()
		{
			if (IsAchieved) return;
			PlayerPrefs.SetInt("CloudOnce_achievement_" + internalId, 1);
			Debug.Log("CloudOnce: achievement unlocked " + internalId + " (" + ID + ")");
		}
	}
}
