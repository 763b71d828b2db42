using CloudOnce.Internal;

using UnityEngine;

namespace CloudOnce.CloudPrefs
{
	/// <summary>
	/// A persistent currency with a float value.
	/// </summary>
	public sealed class CloudCurrencyFloat : PersistentCurrency
	{
		public CloudCurrencyFloat(string key, float defaultValue = 0.0f, bool allowNegative = false) : base(key, defaultValue, allowNegative)
		{
			// The key is registered with DataManager before Load runs; keep this order.
			DataManager.InitializeCurrency(key);
			Load();
		}
	}
}
