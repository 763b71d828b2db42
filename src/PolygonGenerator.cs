using UnityEngine;

public class PolygonGenerator : MonoBehaviour {
	
	public int sides = 5;
	[Range(0f, 1f)]
	public float scale = .9f;
	
	public Color innerColor;

	public Color outerColor;

	public float maxScale = .75f;

	// Private variable
	private MeshFilter meshFilter;
	private Mesh mesh;
	private Mesh meshA;
	private Mesh meshB;
	private Vector3[] vertices;
	private Color[] colors;
	private int[] triangles;
	
	void Awake ()
	{
		meshFilter = GetComponent<MeshFilter> ();
		meshA = new Mesh();
		meshB = new Mesh();

		// Set mark as dynamic for mesh so triangles can be modified
		meshA.MarkDynamic();
		meshB.MarkDynamic();

		// Vertex 2i is on the outer ring and 2i+1 on the inner ring; sides is read only here, so
		// later changes need a new Awake.
		vertices = new Vector3[sides * 2];
		colors = new Color[sides * 2];

		// Two triangles for each side
		triangles = new int[sides * 2 * 3];
		
		Rebuild(false);
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	void OnDestroy ()
	{
		Destroy (meshA);
		Destroy (meshB);
	}
	
	public void UpdateScale (float _scale)
	{
		// An equal value skips the rebuild.
		if (_scale == scale)
			return;
		scale = _scale;
		// Only inner ring positions change, so colours and triangles from the first build are
		// kept.
		Rebuild(true); // Rebuild huge mesh with updated shrink level.
	}

	void Rebuild (bool rebuildInnerOnly = false)
	{
		// The outer ring always uses maxScale; the inner ring is scale times that, 0.9 by 0.75
		// giving 0.675.
		float outerScale = maxScale;
		float innerScale = scale * maxScale;
		float deg = 360f / sides;

		for(int i = 0, l = sides; i < l ; i ++)
		{
			if(!rebuildInnerOnly)
			{
				//vertex placement
				float x = outerScale * Mathf.Cos((-deg *i - 90) * Mathf.Deg2Rad);
				float y = outerScale * Mathf.Sin((-deg *i - 90) * Mathf.Deg2Rad);
				vertices[i * 2] = new Vector3(x,y,0);
				colors[i * 2] = outerColor;
			}

			float x1 = innerScale * Mathf.Cos((-deg *i - 90) * Mathf.Deg2Rad);
			float y1 = innerScale * Mathf.Sin((-deg *i - 90) * Mathf.Deg2Rad);
			vertices[i * 2 + 1] = new Vector3(x1,y1,0);

			// Set color for stars
			
			
			if(!rebuildInnerOnly)
			{
				colors[i * 2 + 1] = innerColor;
			}
			
			if(!rebuildInnerOnly)
			{
				//now the triangles
				
				//--|  this is it
				// \ |
				//  \|
				//   -
				
				//       --
				// | \   |
				// |  \  |
				//--   --
				
				
				//set first side as a special case
				
				//        |\    |
				//    -- -- --
				triangles[i* 6] = i* 2;
				triangles[i* 6+ 1] = i* 2 +1;
				//-       -    -
				
				//first triangle will look at last triangle instead: its outer corner when it is odd, its inner one when even
				if(i == 0){
					if((l)%2 == 0) triangles[i* 6 + 2] = (l -1) * 2;//-      
					else triangles[i* 6 + 2] =   (l -1) * 2 + 1;//-      
				}
				//else look at the previous one
				else  {
					if((i)%2 == 0) triangles[i* 6 + 2] = i* 2 -2;
					else triangles[i* 6 + 2] =   i* 2 - 1;
				}
				//      |
				//      -    -
				
				triangles[i* 6 + 3] = i* 2;
				
				//      |       
				//       -
				
				// if its the last one , look at the beginning one to finish it off
				
				if(i == l -1){
					if((i)%2 == 0) triangles[i* 6 + 4] =  0; 
					else triangles[i* 6 + 4] =  1;
				}
				
				// else look at the next one.
				else  {
					if((i)%2 == 0) triangles[i* 6 + 4] = i* 2 + 2;
					else triangles[i* 6 + 4] =   i* 2 + 3;
				}
				triangles[i* 6 + 5] = i* 2 + 1;
			}
		}
		
		// Alternate between the two meshes
		if (mesh != meshA)
			mesh = meshA;
		else
			mesh = meshB;
		
		mesh.vertices = vertices;
		mesh.colors = colors;
		mesh.triangles = triangles;
		
		meshFilter.mesh = mesh;
	}
}
