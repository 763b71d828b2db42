// Stand-in for FXMaker (IGSoft): the effect base class and the manager that turns an effect tree on or off and changes its speed.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
	public virtual void OnSetActiveRecursively(bool bActive) { }

	public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { }
}

public class NsEffectManager : MonoBehaviour
{
	/// <summary>Tells the effect behaviours of the tree, then activates or deactivates the object and all its children.</summary>
	public static void SetActiveRecursively(GameObject target, bool bActive)
	{
		foreach (var effect in target.GetComponentsInChildren<NcEffectBehaviour>(true))
			effect.OnSetActiveRecursively(bActive);
		SetActive(target.transform, bActive);
	}

	static void SetActive(Transform t, bool bActive)
	{
		t.gameObject.SetActive(bActive);
		for (int i = 0; i < t.childCount; i++) SetActive(t.GetChild(i), bActive);
	}

	/// <summary>Sets the playing speed of the tree's animators and tells its effect behaviours.</summary>
	public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
	{
		foreach (var animator in target.GetComponentsInChildren<Animator>(true))
			animator.speed = fSpeedRate;
		foreach (var effect in target.GetComponentsInChildren<NcEffectBehaviour>(true))
			effect.OnUpdateEffectSpeed(fSpeedRate, true);
	}
}
