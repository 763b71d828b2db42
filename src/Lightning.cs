/*
 * Draws a wavy line between pos1 and pos2 with at least two LineRenderer points spaced evenly
 * along the segment; the ends stay fixed while each inner point rises and falls by a sine of time
 * and its position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lightning : MonoBehaviour {

	private LineRenderer line;

	public Transform pos1;
	public Transform pos2;
	public int vertexCount;
	
	// Use this for initialization
	void Awake () {
		line = GetComponent<LineRenderer> ();
		vertexCount = vertexCount > 2 ? vertexCount : 2;
		line.SetVertexCount (vertexCount);
	}
	
	// Update is called once per frame
	void Update () {
		line.SetVertexCount (vertexCount);

		for (int i=0, l=vertexCount; i<l; i++) {
					Vector3 pos = Vector3.Lerp (pos1.position, pos2.position, i / (l - 1f));
					if (i != 0 && i != l - 1) {
							float rate = i / (l - 1f);
							pos.y += Mathf.Sin ((Time.time + rate * 10f) * 10f);

					}
					line.SetPosition (i, pos);
			}
	}
}
