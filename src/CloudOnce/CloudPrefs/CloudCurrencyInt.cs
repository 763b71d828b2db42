/*
 * Wraps an integer persistent currency. The constructor registers the key with DataManager and
 * then loads the stored value, and the properties cast the base values to int.
 */
using CloudOnce.Internal;

using UnityEngine;

namespace CloudOnce.CloudPrefs
{
	/// <summary>
	/// A persistent currency with an integer value.
	/// </summary>
	public sealed class CloudCurrencyInt : PersistentCurrency
	{
		public CloudCurrencyInt(string key, int defaultValue = 0, bool allowNegative = false) : base(key, defaultValue, allowNegative)
		{
			DataManager.InitializeCurrency(key);
			Load();
		}

		public int Additions { get { return (int) base.Additions; } }
		public int Subtractions { get { return (int) base.Subtractions; } }
		public int DefaultValue { get { return (int) base.DefaultValue; } }
		public int Value { get { return (int)base.Value; } set { base.Value = value; } }
	}
}
