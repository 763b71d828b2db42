// Stand-in for Unity's UI module (UnityEngine.UI / EventSystems / Events): the Image, RawImage and Text graphics and their meshes.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] bool m_PreserveAspect;

		public Sprite sprite { get { return m_Sprite; } set { if (m_Sprite == value) return; m_Sprite = value; SetVerticesDirty(); } }
		public bool preserveAspect { get { return m_PreserveAspect; } set { if (m_PreserveAspect == value) return; m_PreserveAspect = value; SetVerticesDirty(); } }
		public override Texture mainTexture { get { return m_Sprite != null && m_Sprite.texture != null ? m_Sprite.texture : s_WhiteTexture; } }

		public override void SetNativeSize()
		{
			if (m_Sprite == null) return;
			rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
		}

		// One quad; with preserveAspect it shrinks to the sprite's aspect, centred on the pivot side of the rect.
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			Rect r = rectTransform.rect;
			vh.Clear();
			if (m_PreserveAspect && m_Sprite != null && m_Sprite.rect.height > 0 && r.height > 0)
			{
				float spriteRatio = m_Sprite.rect.width / m_Sprite.rect.height;
				Vector2 pivot = rectTransform.pivot;
				if (spriteRatio > r.width / r.height)
				{
					float h = r.width / spriteRatio;
					r = new Rect(r.x, r.y + (r.height - h) * pivot.y, r.width, h);
				}
				else
				{
					float w = r.height * spriteRatio;
					r = new Rect(r.x + (r.width - w) * pivot.x, r.y, w, r.height);
				}
			}
			AddQuad(vh, r.xMin, r.yMin, r.xMax, r.yMax, color);
		}
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;

		public Texture texture { get { return m_Texture; } set { if (m_Texture == value) return; m_Texture = value; SetVerticesDirty(); } }
		public override Texture mainTexture { get { return m_Texture != null ? m_Texture : s_WhiteTexture; } }

		public override void SetNativeSize()
		{
			if (m_Texture == null) return;
			rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = string.Empty;
		[SerializeField] int m_FontSize = 14;

		public virtual string text { get { return m_Text; } set { if (m_Text == (value ?? string.Empty)) return; m_Text = value ?? string.Empty; SetVerticesDirty(); } }
		public int fontSize { get { return m_FontSize; } set { if (m_FontSize == value) return; m_FontSize = value; SetVerticesDirty(); } }

		// No font is rasterized: one quad per visible character, fontSize high and half as wide,
		// laid left to right from the top-left of the rect, a new row per line break.
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			Rect r = rectTransform.rect;
			vh.Clear();
			float x = r.xMin, y = r.yMax, w = m_FontSize * 0.5f;
			foreach (char ch in m_Text)
			{
				if (ch == '\n') { x = r.xMin; y -= m_FontSize; continue; }
				if (!char.IsWhiteSpace(ch)) AddQuad(vh, x, y - m_FontSize, x + w, y, color);
				x += w;
			}
		}
	}
}
