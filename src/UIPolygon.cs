/*
 * Draws a polygon as a UI graphic, either a filled fan or an outline ring. Update sets size to the
 * rect's shorter side and clamps thickness to half of it. OnPopulateMesh then walks sides+1
 * angles, scaling each vertex's radius by its VerticesDistances entry. It emits one quad per step
 * through SetVbo, which halves the alpha on one edge of each quad.
 */
#region
using UnityEngine;
using UnityEngine.UI;

#endregion

[System.Serializable]
public class UIPolygon : MaskableGraphic {
    [SerializeField]
    Texture m_Texture;

    [Range(0, 360)]
    public float rotation;

    float size;
    public bool reverseFade;
    public bool fill = true;
    public float thickness = 5;
    [Range(3, 360)]
    public int sides = 3;

    [Range(0,1)]
    public float[] VerticesDistances = new float[3];

    /// <summary>
    /// Main texture assigned to this element.
    /// </summary>
    public override Texture mainTexture {
        // With no texture set, the white texture is used so the shape still renders in plain
        // colour.
        get { return m_Texture == null ? s_WhiteTexture : m_Texture; }
    }

    /// <summary>
    /// The texture used to fill the graph.
    /// </summary>
    public Texture texture {
        get { return m_Texture; }
        set {
            if (m_Texture == value)
                return;

            m_Texture = value;
            SetVerticesDirty();
            SetMaterialDirty();
        }
    }

    //Unity Inspector Buttons
    public void DrawPolygon(int _sides) {
        sides = _sides;
        // The extra last slot stays 0 here; OnPopulateMesh copies the first distance into it to
        // close the shape.
        VerticesDistances = new float[_sides +1];
        for (int i = 0; i < _sides; i++)
        {
            VerticesDistances[i] = 1;
        }
        rotation = 0;
    }

    public void DrawPolygon(int _sides, float[] _VerticesDistances) {
        sides = _sides;
        // The array needs sides+1 entries; any other length is replaced in OnPopulateMesh by all
        // ones.
        VerticesDistances = _VerticesDistances;
        rotation = 0;
    }

    public void DrawPolygon(int _sides, float[] _VerticesDistances, float _rotation)
    {
        sides = _sides;
        VerticesDistances = _VerticesDistances;
        rotation = _rotation;
    }

    void Update() {
        size =  rectTransform.rect.width;
            // Uses the shorter side, e.g. a 200x100 rect gives 100, which caps thickness at 50.
            if (rectTransform.rect.width > rectTransform.rect.height) {
                size = rectTransform.rect.height;
            }else {
                size = rectTransform.rect.width;
            }
            thickness = Mathf.Clamp(thickness, 0, size/2);
        
    }



        /// <summary>
        /// Fills a fixed four-slot array, so at most four points fit. By default the first two
        /// vertices get half alpha; reverseFade halves the last two instead.
        /// </summary>
        protected UIVertex[] SetVbo(Vector2[] vertices, Vector2[] uvs) {
            UIVertex[] vbo = new UIVertex[4];
            for (var i = 0; i < vertices.Length; i++) {
                var vert = UIVertex.simpleVert;
                Color mycolour = color;
                if (reverseFade) {
                    if (i > 1)
                    {
                        mycolour.a = mycolour.a * 0.5f;
                    }
                } else if (i <=1) {
                    mycolour.a = mycolour.a * 0.5f;
                }                
                vert.color = mycolour;
                vert.position = vertices[i];
                vert.uv0 = uvs[i];
                vbo[i] = vert;
            }
            return vbo;
        }

        protected override void OnPopulateMesh(VertexHelper vh) {
            vh.Clear();

            Vector2 prevX = Vector2.zero;
            Vector2 prevY = Vector2.zero;
            Vector2 uv0 = new Vector2(0, 0);
            Vector2 uv1 = new Vector2(0, 1);
            Vector2 uv2 = new Vector2(1, 1);
            Vector2 uv3 = new Vector2(1, 0);
            Vector2 pos0;
            Vector2 pos1;
            Vector2 pos2;
            Vector2 pos3;

            // For sides = 4 the step is 90 degrees, giving angles 0, 90, 180, 270 and 360, each
            // plus rotation.
            float stepSize = 360f / sides;

            int _totVerticesDistance = sides + 1;

            if (VerticesDistances.Length != _totVerticesDistance)
            {
                VerticesDistances = new float[_totVerticesDistance];
                for (int i = 0; i < _totVerticesDistance -1; i++)
                {
                    VerticesDistances[i] = 1;
                }
            }
            // The vertex at 360 degrees lands on the first one only if both share a distance.
            VerticesDistances[_totVerticesDistance - 1] = VerticesDistances[0];            


            for (int i = 0; i < _totVerticesDistance; i++) {
                
                // The radius is negative, flipping points through the centre, e.g. pivot.x 0.5 and
                // size 100 give -50. Adding thickness moves the inner edge toward the centre.
                float outer = (-rectTransform.pivot.x * size) * VerticesDistances[i];
                float inner = (-rectTransform.pivot.x * size) * VerticesDistances[i] + thickness;
                float rad = Mathf.Deg2Rad * (i * stepSize + rotation);
                float c = Mathf.Cos(rad);
                float s = Mathf.Sin(rad);
                uv0 = new Vector2(0, 1);
                uv1 = new Vector2(1, 1);
                uv2 = new Vector2(1, 0);
                uv3 = new Vector2(0, 0);
                // Each quad joins the previous step's edge to this one's; since prevX and prevY
                // start at zero, the first quad begins at the origin.
                pos0 = prevX;
                pos1 = new Vector2(outer * c, outer * s);
                if (fill) {
                    pos2 = Vector2.zero;
                    pos3 = Vector2.zero;
                }else {
                    pos2 = new Vector2(inner * c, inner * s);
                    pos3 = prevY;
                }
                prevX = pos1;
                prevY = pos2;               

                vh.AddUIVertexQuad(SetVbo(new[] { pos0, pos1, pos2, pos3 }, new[] { uv0, uv1, uv2, uv3 }));
              
            }


            
        }
    }
