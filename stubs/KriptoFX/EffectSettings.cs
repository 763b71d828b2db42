// Stand-in for the "Realistic Effects" pack (KriptoFX): the effect's settings component, which passes collision events on to the effect's parts.
using System;
using UnityEngine;

public class CollisionInfo : EventArgs { }

public class EffectSettings : MonoBehaviour
{
	public event EventHandler<CollisionInfo> CollisionEnter;

	public void OnCollisionHandler(CollisionInfo e)
	{
		if (CollisionEnter != null) CollisionEnter(this, e);
	}
}
