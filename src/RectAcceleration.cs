/*
 * Declares movement fields for a RectTransform; its Awake, OnEnable, Pop and Update bodies change
 * no state.
 */
using UnityEngine;

public class RectAcceleration : MonoBehaviour {

	public bool 				willPop;
    RectTransform               rect;
    Vector2 origin;
    public float                mul;
    Vector3                     dir;
    public Vector3              dir2;
    float                       spd;

	void Awake() {
	}

    void OnEnable()
    {
    }

    public void Pop()
    {
		Vector2 up;
    }

	void Update()
	{
		Vector2 up;

	}
}
