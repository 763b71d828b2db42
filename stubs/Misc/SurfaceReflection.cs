// Stand-in for SurfaceReflection (Unity sample script, with the game's willDisable flag): nothing is rendered here; the component keeps its texture size and switches itself off when asked to.
using UnityEngine;

public class SurfaceReflection : MonoBehaviour
{
	public int m_TextureSize = 256;
	public bool willDisable;

	void LateUpdate()
	{
		if (willDisable) enabled = false;
	}
}
