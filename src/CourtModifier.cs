/*
 * On Awake, resizes blackTexture bilinearly to the tool's size and inserts the floor texture at
 * index 0 of texturesInfo, centered at (0.5, 0.5) with unit scale.
 */
using UnityEngine;

public class CourtModifier : TextureCombineTool 
{
	public Texture2D floorTexture;
	public Texture2D blackTexture;

	void Awake()
	{
		Vector2 center = Vector2.one * 0.5f;
		
		TextureScale.Bilinear(blackTexture, size.IntX(), size.IntY());
		
		texturesInfo.Insert(0, new TextureInfo(floorTexture, center, Vector2.one, false, false));
	}
}
