// Stand-in for NGUI (Tasharen): labels keep their text, sprites their sprite name, the grid lays out its children, AddChild instantiates under a parent,
// the UI camera sends OnClick to the widget collider under a tap.
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	/// <summary>Puts the sprite on whole pixels at its own size (scale 1).</summary>
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
		transform.localScale = Vector3.one;
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Cells per row; 0 puts every child on one row.</summary>
	public int maxPerLine = 0;

	/// <summary>Places the active children in sibling order, left to right, then row by row downwards.</summary>
	public void Reposition()
	{
		int index = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			int column = maxPerLine > 0 ? index % maxPerLine : index;
			int row = maxPerLine > 0 ? index / maxPerLine : 0;
			child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, child.localPosition.z);
			index++;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	/// <summary>Scrolls back to the start of the content.</summary>
	public void ResetPosition()
	{
		transform.localPosition = startPosition;
	}
}

/// <summary>On NGUI's camera: when the pointer is released, the object whose collider is under it gets OnClick.</summary>
public class UICamera : MonoBehaviour
{
	void Update()
	{
		RaycastHit hit;
		if (Input.GetMouseButtonUp(0) && Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit))
			hit.collider.gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	/// <summary>Instantiates the prefab as a child of parent, at the parent's origin, with its layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab, parent.transform);
		Transform t = go.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}
