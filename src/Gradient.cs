/*
 * Recolors a UI graphic's vertices with a vertical blend from bottomColor at the lowest vertex to
 * topColor at the highest. Both ModifyMesh overloads find the vertices' y range and then color
 * each vertex by its height fraction. The VertexHelper overload rebuilds the vertex stream, and
 * the Mesh overload writes the colors back with SetColors. Inactive components and empty vertex
 * lists are left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	[SerializeField]
	public Color32 topColor = Color.white;
	[SerializeField]
	public Color32 bottomColor = Color.black;

	protected Gradient()
	{ }

	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
		{
			return;
		}

		var vertexList = new List<UIVertex>();
		vh.GetUIVertexStream(vertexList);

		int count = vertexList.Count;
		float bottomY, topY;
		int i;
		float y;
		float uiElementHeight;
		int index;
		UIVertex vertex;
			
		// An empty stream (an empty text) has no vertex to read.
		if ( count <= 0 )
			return;
		// The first vertex seeds both bounds, so the scan can start at 1.
		bottomY = vertexList[0].position.y;
		topY = vertexList[0].position.y;
		for (i = 1; i < count; i++)
		{
			y = vertexList[i].position.y;
			if (y > topY)
			{
				topY = y;
			}
			else if (y < bottomY)
			{
				bottomY = y;
			}
		}

		uiElementHeight = topY - bottomY;

		for ( index = 0; index < count; index++ )
		{
			vertex = vertexList[index];
			// The blend factor is the height fraction: with bottomY 0 and topY 20, a vertex at y 5
			// gets 0.25, a quarter of the way toward topColor.
			vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / (uiElementHeight));
			vertexList[index] = vertex;
		}

		// GetUIVertexStream returns a triangle list, so the helper is cleared and refilled as
		// triangles.
		vh.Clear();
		vh.AddUIVertexTriangleStream(vertexList);
	}
	
	public override void ModifyMesh ( Mesh mesh )
	{
		if (!IsActive())
		{
			return;
		}

		var vertices = mesh.vertices.ToList();
		var colors = mesh.colors.ToList();
		
		if ( vertices.Count <= 0 )
			return;
		
		int vertexCount = vertices.Count;
		float bottomY, topY;
		bottomY = vertices[0].y;
		topY = vertices[0].y;
		
		for ( int i = 1; i < vertexCount; i++ )
		{
			float y = vertices[i].y;
			if (y > topY) topY = y;
			else if(y < bottomY) bottomY = y;
		}
		
		float uiElementHeight = topY - bottomY;

		
		for ( int i = 0; i < vertexCount; i++ ) {
			colors[i] = Color32.Lerp(bottomColor, topColor, (vertices[i].y - bottomY) / ( uiElementHeight ) );
		}
		
		mesh.SetColors(colors);
	}
}
