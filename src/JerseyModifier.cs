/*
 * Paints a player's jersey number and last name, and the color bands of skin accessories, into
 * textures built at runtime, and puts each on a per-instance copy of the jersey or skin material
 * as _DecalTex. The UpdateTextureInfo overloads pick the home or away material and colors from a
 * team, then UpdateTexture renders each string glyph by glyph from its font texture and blends it
 * onto a transparent 256x256 decal. The UpdateSkinInfo overloads set the skin material and four
 * accessories, then UpdateAccessory paints bands on a 128x128 decal. Both rebuilds destroy the
 * decal and material copy they replace.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class JerseyModifier : MonoBehaviour
{
	public Font numberFont;
	public Font nameFont;
	public Color fontColor;
	public Color nameColor;
	public Material jerseyMaterial;
	public Material skinMaterial;
	public string number;
	public string name;
	public Renderer jerseyRenderer;
	public Renderer skinRenderer;
	/// <summary>
	/// Pixel width given to any character whose glyph has zero width or height, such as a space;
	/// Awake sets it to 10.
	/// </summary>
	private int spacebarW;
	/// <summary>
	/// Per-instance copies owned by this component; each is destroyed when a later rebuild replaces
	/// it.
	/// </summary>
	private Material playerJerseyMaterial;
	private Material playerSkinMaterial;
	private Texture2D playerSkinDecal;
	public Accessory leftArmAccessory;
	public Accessory rightArmAccessory;
	public Accessory leftLegAccessory;
	public Accessory rightLegAccessory;
	
	public Material[] bodyMaterials;

	void Awake ()
	{
		spacebarW = 10;
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	/// <summary>
	/// Stores the skin material and accessories, then rebuilds the skin decal at once; a null
	/// accessory leaves its bands transparent.
	/// </summary>
	public void UpdateSkinInfo(Material _skinMaterial, Accessory _leftArm, Accessory _rightArm, Accessory _leftLeg, Accessory _rightLeg)
	{
		skinMaterial = _skinMaterial;
		leftArmAccessory = _leftArm;
		rightArmAccessory = _rightArm;
		leftLegAccessory = _leftLeg;
		rightLegAccessory = _rightLeg;
		
		UpdateAccessory();
	}

	/// <summary>
	/// Players flagged isCreatedPlayer take their material by index from
	/// BodyMaterialsCollectionBox; others load it from Resources by path, which yields null when
	/// nothing is at that path.
	/// </summary>
	public void UpdateSkinInfo (BasketPlayer player)
	{
		if (!player.isCreatedPlayer) {
			skinMaterial = Resources.Load<Material> (player.bodyMaterialLocation);
		} else {
			skinMaterial = BodyMaterialsCollectionBox.Instance.bodyMaterials [player.materialIndex];
		}

		UpdateSkinInfo (skinMaterial, player.leftArmAccessory, player.rightArmAccessory, player.leftLegAccessory, player.rightLegAccessory);
	}

	public void UpdateTextureInfo (BasketballTeam team, BasketPlayer player, bool isHome = true, bool updateSkin = true)
	{
		// The jersey number is read from the player's data for this team's TeamID.
		TeamPlayerData teamPlayerData = player.getTeamPlayerData (team.TeamID);

		UpdateTextureInfo (team, teamPlayerData.jerseyNumber, player.lastName, isHome);
		// for skin change
		if (updateSkin) {
			UpdateSkinInfo (player);
		}
	}

	/// <summary>
	/// Picks the home or away jersey material path and the number and name colors, then rebuilds
	/// the decal; the path is logged only when it is non-empty.
	/// </summary>
	public void UpdateTextureInfo (BasketballTeam team, int jerseyNumber, string lastName, bool isHome = true)
	{
		if (isHome) {
			if (team.homeJerseyLocation != string.Empty) {
				Debug.Log (team.homeJerseyLocation);
			}
			jerseyMaterial = Resources.Load<Material> (team.homeJerseyLocation);
			fontColor = team.homeFontColor;
			nameColor = team.homeNameColor;
		} else {
			if (team.awayJerseyLocation != string.Empty) {
				Debug.Log (team.awayJerseyLocation);
			}
			jerseyMaterial = Resources.Load<Material> (team.awayJerseyLocation);
			fontColor = team.awayFontColor;
			nameColor = team.awayNameColor;
		}

		number = jerseyNumber.ToString ();
		name = lastName;
		UpdateTexture ();
	}

	public void UpdateAccessory()
	{
		// Every pixel starts as transparent white; only the accessory bands below are painted over
		// it.
		Texture2D texture = new Texture2D (128, 128, TextureFormat.ARGB32, false, false);
		Color[] colors = texture.GetPixels();
		for (int i=0, l=colors.Length;i<l;i++) {
			colors[i] = new Color(1f, 1f, 1f, 0f);
		}
		
		Color blackColor = new Color(0f, 0f, 0f, 0f);
		
		// Each accessory paints three stacked bands with color1, color2 and color3; for the right
		// leg these are columns 0-41 and rows 108-127, 92-107 and 64-91, with rows counted from
		// the bottom as GetPixels orders them.
		if(rightLegAccessory != null)
		{
			UpdateAccessoryColors(colors, 0, 128 - 20, 42, 128, rightLegAccessory.color1);
			UpdateAccessoryColors(colors, 0, 128 - 36, 42, 128 - 20, rightLegAccessory.color2);
			UpdateAccessoryColors(colors, 0, 128 - 64, 42, 128 - 36, rightLegAccessory.color3);
		}
		
		if(leftLegAccessory != null)
		{
			UpdateAccessoryColors(colors, 0, 44, 42, 64, leftLegAccessory.color1);
			UpdateAccessoryColors(colors, 0, 28, 42, 44, leftLegAccessory.color2);
			UpdateAccessoryColors(colors, 0, 0, 42, 28, leftLegAccessory.color3);
		}
		
		// Both arms use rows 44-61, 62-79 and 80-93; the right arm covers columns 42-83 and the
		// left arm columns 84-127.
		if(rightArmAccessory != null)
		{
			UpdateAccessoryColors(colors, 42, 44, 84, 44+18, rightArmAccessory.color1);
			UpdateAccessoryColors(colors, 42, 44+18, 84, 44+36, rightArmAccessory.color2);
			UpdateAccessoryColors(colors, 42, 44+36, 84, 44+50, rightArmAccessory.color3);
		}
		
		if(leftArmAccessory != null)
		{
			UpdateAccessoryColors(colors, 84, 44, 128, 44+18, leftArmAccessory.color1);
			UpdateAccessoryColors(colors, 84, 44+18, 128, 44+36, leftArmAccessory.color2);
			UpdateAccessoryColors(colors, 84, 44+36, 128, 44+50, leftArmAccessory.color3);
		}
		
		// Apply uploads the pixels before Compress converts the texture to a compressed format at
		// normal quality.
		texture.SetPixels(colors);
		texture.Apply();
		texture.Compress(false);
		// The decal and the material copy of an earlier call are destroyed as they are replaced.
		if(playerSkinDecal != null)
		{
			Destroy(playerSkinDecal);
		}
		playerSkinDecal = texture;
		
		// Without a skin material no new copy is made, and the previous copy, if any, is what the
		// renderer gets below.
		if(skinMaterial != null)
		{
			if(playerSkinMaterial != null)
			{
				Destroy(playerSkinMaterial);
			}
			playerSkinMaterial = Instantiate (skinMaterial);
		}
		
		if(skinRenderer != null)
		{
			skinRenderer.sharedMaterial = playerSkinMaterial;
			// The decal is set on the per-instance copy, so the skinMaterial asset itself is left
			// unchanged.
			skinRenderer.sharedMaterial.SetTexture ("_DecalTex", texture);
		}

		// Only in the scene named PlayerPersonalizeView is CMPStep4and5Manager told to update the
		// face after the skin decal changes.
		if (SceneManager.GetActiveScene ().name == "PlayerPersonalizeView") {
			CMPStep4and5Manager.Instance.UpdateFace ();
		}
	}

	public void CallSample ()
	{
		Debug.Log ("skemberlu");
	}

	/// <summary>
	/// x and y are the first column and row, while w and h are the exclusive end column and row,
	/// not sizes; for example, (0, 108, 42, 128) fills a block 42 wide and 20 high.
	/// </summary>
	private void UpdateAccessoryColors(Color[] colors, int x, int y, int w, int h, Color color)
	{
		for (int i=x, l = w; i<l; i++) {
			for (int j=y, k = h; j<k; j++) {
				colors[GetIndexFromXY(i, j, 128)] = color;
			}
		}
	}

	public void UpdateTexture ()
	{
		// 256x256 decal that starts fully transparent; the number and then the name are blended
		// onto it.
		Texture2D texture = new Texture2D (256, 256, TextureFormat.ARGB32, false, false);
		Color[] colors = texture.GetPixels ();
		for (int i = 0, l = colors.Length; i < l; i++) {
			colors [i] = new Color (1f, 1f, 1f, 0f);
		}
		Vector2 numberSize = Vector2.zero;
		Color[] numberText = GetTextColorsFromFont (numberFont, number, out numberSize);
		// Offsets are fractions of the texture size that mark where each string's center lands:
		// 0.225 x 256 = 57.6 across and 0.64 x 256 = 163.84 up.
		Vector2 numberOffset = new Vector2 (0.225f, 0.64f);
		colors = MergeTextureColors (colors, numberText, new Vector2 (texture.width, texture.height), new Vector2 (numberSize.x, numberSize.y), numberOffset, fontColor);
		
		// Same column as the number, centered at 0.775 x 256 = 198.4, about 35 rows above it.
		Vector2 nameOffset = new Vector2 (0.225f, 0.775f);
		
		Vector2 nameSize = Vector2.zero;
		Color[] nameText = GetTextColorsFromFont (nameFont, name, out nameSize);
		colors = MergeTextureColors (colors, nameText, new Vector2 (texture.width, texture.height), new Vector2 (nameSize.x, nameSize.y), nameOffset, nameColor);
		
		texture.SetPixels (colors);
		texture.Apply ();
		texture.Compress (false);
		
		// A new material per call keeps each player's decal apart from the shared jersey material;
		// the previous call's material and decal are destroyed.
		if (playerJerseyMaterial != null) {
			Destroy (playerJerseyMaterial.GetTexture ("_DecalTex"));
			Destroy (playerJerseyMaterial);
		}
		playerJerseyMaterial = Instantiate (jerseyMaterial);
		jerseyRenderer.sharedMaterial = playerJerseyMaterial;
		jerseyRenderer.sharedMaterial.SetTexture ("_DecalTex", texture);
	}

	/// <summary>
	/// Downsamples by keeping the pixel at every even x and y; size is halved with integer division
	/// and written back through ref, so 40x30 becomes 20x15, built from pixels (0,0), (2,0) through
	/// (38,28). The result length is the input length divided by four.
	/// </summary>
	private Color[] HalfSizeColors (Color[] originalColors, ref Vector2 size)
	{
		Vector2 oldsize = new Vector2 (ExtensionMethods.IntX (size), ExtensionMethods.IntY (size));
		size.x = ExtensionMethods.IntX (size) / 2;
		size.y = ExtensionMethods.IntY (size) / 2;
		Color[] newColors = new Color[originalColors.Length / 4];
		
		for (int i = 0, l = (int)size.x; i < l; i++) {
			for (int j = 0, k = (int)size.y; j < k; j++) {
				newColors [GetIndexFromXY (i, j, (int)size.x)] = originalColors [GetIndexFromXY (i * 2, j * 2, ExtensionMethods.IntX (oldsize))];
			}
		}
		return newColors;	
	}
	
	/// <summary>
	/// Blends each source pixel onto the target as target x (1 - a) + textColor x a, using the
	/// source alpha a as coverage; the source RGB is ignored. The result alpha is replaced by a
	/// rather than combined, so a later merge whose block overlaps earlier text clears that text
	/// wherever the later source is transparent. The target array is changed in place and also
	/// returned.
	/// </summary>
	private Color[] MergeTextureColors (Color[] originalColors, Color[] sourceColors, Vector2 originalSize, Vector2 sourceSize, Vector2 offset, Color textColor)
	{
		for (int i = 0, l = (int)sourceSize.x; i < l; i++) {
			for (int j = 0, k = (int)sourceSize.y; j < k; j++) {
				Color colorFrom = sourceColors [GetIndexFromXY (i, j, (int)sourceSize.x)];
				// The block's center goes at offset x size: a 38x30 number at (0.225, 0.64) on
				// 256x256 gives x = (int)(57.6 - 19) = 38 and y = (int)(163.84 - 15) = 148.
				int x = (int)(offset.x * originalSize.x - sourceSize.x / 2f);
				int y = (int)(offset.y * originalSize.y - sourceSize.y / 2f);
				// Columns past the right edge wrap to the start of the same row, because
				// GetIndexFromXY takes x modulo the width.
				int indexTo = GetIndexFromXY (x + i, y + j, (int)originalSize.x);
				Color colorTo = originalColors [indexTo];
				Color resultCol = colorTo * (1f - colorFrom.a) + textColor * colorFrom.a;
				resultCol.a = colorFrom.a;
				originalColors [indexTo] = resultCol;
			}
		}
		return originalColors;
	}

	/// <summary>
	/// Builds one row-major pixel block for the whole string. First each character's pixels are
	/// fetched and padded to the string height h, then the rows are interleaved so that each output
	/// row holds that row of every character from left to right. size returns the summed width and
	/// h from GetTotalSize.
	/// </summary>
	private Color[] GetTextColorsFromFont (Font font, string str, out Vector2 size)
	{
		Texture2D fontTexture = font.material.mainTexture as Texture2D;
		Texture2D[] textures = new Texture2D[str.Length];
		char[] chars = str.ToCharArray ();
		
		int w = 0;
		int h = 0;
		Vector2 totalSize = GetTotalSize (font, str);
		w = (int)totalSize.x;
		h = (int)totalSize.y;
		
		size = totalSize;
		
		Color[][] colors = new Color[chars.Length][];
		int totalW = 0;
		
		for (int i = 0, l = chars.Length; i < l; i++) {
			char ch = chars [i];
			CharacterInfo charInfo = new CharacterInfo ();
			font.GetCharacterInfo (ch, out charInfo);
			// A glyph with zero width or height, such as a space, becomes a transparent block
			// spacebarW wide and h high.
			if (charInfo.vert.width != 0 && charInfo.vert.height != 0) {
				
				int textw = (int)Mathf.Abs (charInfo.vert.width);
				int texth = (int)Mathf.Abs (charInfo.vert.height);
				Color[] charColors = GetColorsFromFont (fontTexture, charInfo, ch);
				charColors = ExtendHeight (charColors, textw, h);
				// totalW counts pixels, not columns: for "23" with glyph widths 18 and 20 and h =
				// 30, it adds 540 and 600, giving 1140 = 38 x 30.
				totalW += charColors.Length;
				colors [i] = charColors;
			} else {
				totalW += spacebarW * h;
				colors [i] = BlankColor (spacebarW, h);
			}
		}
		
		Color[] textColors = new Color[totalW];
		
		int currentIndex = 0;
		// Output row j takes row j of each character in turn, so for "23" indices 0-17 come from
		// '2' and 18-37 from '3'.
		for (int j = 0, m = h; j < m; j++) {
			for (int i = 0, l = chars.Length; i < l; i++) {
				char ch = chars [i];
				CharacterInfo charInfo = new CharacterInfo ();
				font.GetCharacterInfo (ch, out charInfo);
				int textw = (int)Mathf.Abs (charInfo.vert.width);
				int texth = (int)Mathf.Abs (charInfo.vert.height);
				// Matches the width that the first pass gave to blank blocks.
				if(textw <= 0)
					textw = spacebarW;
				
				Color[] charColors = colors[i];
				if(charColors != null)
				{
					for (int w1 = 0, l1 = textw; w1 < l1; w1++) {
						textColors [currentIndex] = charColors [GetIndexFromXY (w1, j, textw)];
						currentIndex++;
					}
				}
			}
		}
		
		return textColors;
	}
	
	private Color[] BlankColor(int w, int h)
	{
		Color[] colors = new Color[w * h];
		for (int i=0, l=colors.Length;i<l;i++) {
			colors[i] = new Color(1f, 1f, 1f, 0f);
		}
		return colors;
	}
	
	/// <summary>
	/// Pads a w-wide block to targetH rows by appending transparent rows after its own, so a glyph
	/// shorter than the line keeps its rows from row 0; a 20x28 glyph grows from 560 to 600 pixels.
	/// </summary>
	private Color[] ExtendHeight(Color[] fromColors, int w, int targetH)
	{
		Color[] colors = new Color[w * targetH];
		
		for (int i=0, l=colors.Length;i<l;i++) {
			if(i < fromColors.Length)
			{
				colors[i] = fromColors[i];
			}
			else
			{
				colors[i] = new Color(1f, 1f, 1f, 0f);
			}
		}
		return colors;
	}

	/// <summary>
	/// Width is the sum of the glyph widths, using spacebarW for empty glyphs; height is the
	/// largest -vert.height, so only glyphs with a negative vert.height raise it above 0.
	/// </summary>
	private Vector2 GetTotalSize (Font font, string str)
	{
		int w = 0;
		int h = 0;
		char[] chars = str.ToCharArray ();
		for (int i = 0, l = chars.Length; i < l; i++) {
			char ch = chars [i];
			CharacterInfo charinfo = new CharacterInfo ();
			font.GetCharacterInfo (ch, out charinfo);
			if (charinfo.vert.width != 0 && charinfo.vert.height != 0) {
				w += (int)charinfo.vert.width;
				if (h < -(int)charinfo.vert.height) {
					h = -(int)charinfo.vert.height;
				}
			} else {
				w += spacebarW;
			}
		}
		return new Vector2 (w, h);
	}

	/// <summary>
	/// Row-major index with x taken modulo w: (3, 2, 128) gives 3 + 256 = 259, and (130, 2, 128)
	/// gives 2 + 256 = 258.
	/// </summary>
	private int GetIndexFromXY (int x, int y, int w)
	{
		return x % w + y * w;
	}
	
	/// <summary>
	/// Reads the glyph's rectangle from the font texture by scaling its uv rectangle to pixels,
	/// starting at y = uv.y + uv.height with a height of -uv.height, then turns it upright: Flip
	/// for normal glyphs, and Rotate with width and height swapped for glyphs stored flipped in the
	/// atlas.
	/// </summary>
	private Color[] GetColorsFromFont (Texture2D fontTexture, CharacterInfo charInfo, char ch)
	{
		int w = (int)Mathf.Abs (charInfo.vert.width);
		int h = (int)Mathf.Abs (charInfo.vert.height);
		
		int texw = fontTexture.width;
		int texh = fontTexture.height;
		
		Color[] colors = fontTexture.GetPixels ((int)(charInfo.uv.x * texw), (int)((charInfo.uv.y + charInfo.uv.height) * texh), (int)(charInfo.uv.width * texw), (int)(-charInfo.uv.height * texh));
		if (charInfo.flipped) {
			colors = Rotate (colors, h, w);
		} else {
			colors = Flip (colors, w, h);
		}
		return colors;
	}
	
	/// <summary>
	/// Reverses the row order, so output row 0 is source row h-1 and so on, while columns keep
	/// their order.
	/// </summary>
	private Color[] Flip (Color[] colors, int w, int h)
	{
		int originalLength = colors.Length;
		Color[] newColors = new Color[originalLength];
		int index0 = 0;
		for (int j = h - 1; j >= 0; j--) {
			for (int i = 0; i < w; i++) {
				newColors [index0] = colors [GetIndexFromXY (i, j, w)];
				index0++;
			}
		}
		return newColors;
	}
	
	/// <summary>
	/// Output pixel (j-1, i), in rows h wide, takes source pixel (i, h-j), so each source column is
	/// read from its top row down and becomes one output row.
	/// </summary>
	private Color[] Rotate (Color[] colors, int w, int h)
	{
		int originalLength = colors.Length;
		Color[] newColors = new Color[originalLength];
		int index0 = 0;
		for (int i = 0; i < w; i++) {
			for (int j = 1; j <= h; j++) {
				newColors [index0] = colors [originalLength - w * j + i];
				index0++;
			}
		}
		return newColors;
	}
}
