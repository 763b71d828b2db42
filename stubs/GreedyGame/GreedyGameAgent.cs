// Stand-in for the GreedyGame SDK (GreedyGame): no campaign is ever served, so no unit's texture ever comes back.
using System;
using UnityEngine;

namespace GreedyGame.Runtime
{
	public class GreedyGameAgent
	{
		static GreedyGameAgent instance;

		public static GreedyGameAgent Instance
		{
			get { return instance ?? (instance = new GreedyGameAgent()); }
		}

		public void getFloatUnitTexture(string unitId, Action<Texture2D> onTexture)
		{
			Debug.Log("GreedyGame float unit " + unitId + ": no campaign, no texture");
		}

		public void getNativeUnitTexture(string unitId, Action<Texture2D> onTexture)
		{
			Debug.Log("GreedyGame native unit " + unitId + ": no campaign, no texture");
		}

		public void showEngagementWindow(string unitId)
		{
			Debug.Log("GreedyGame engagement window for " + unitId + ": no campaign, nothing shown");
		}
	}
}
