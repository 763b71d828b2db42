/*
 * Builds one texture by alpha-blending a list of layers onto a blank canvas of size pixels, then
 * puts it on the first Renderer in this object or its children. Start runs Combine once and then
 * removes this component. FlipX, FlipY and MergeTextureColors all use GetIndexFromXY's row-major
 * layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextureCombineTool : MonoBehaviour {

    /// <summary>
    /// One layer: position gives the canvas point, as fractions of its width and height, where the
    /// layer's centre lands, and scale multiplies the source size.
    /// </summary>
    [System.Serializable]
    public class TextureInfo {

        public bool isHidden;

        public Texture2D texture;
        public Vector2 position;
        public Vector2 scale;
        public bool flipX;
        public bool flipY;

        public TextureInfo( Texture2D _texture, Vector2 _position, Vector2 _scale, bool _flipX = false , bool _flipY = false) {
            texture = _texture;
            position = _position;
            scale = _scale;
            flipX = _flipX;
            flipY = _flipY;
            isHidden = false;
        }
    }


    public Texture2D                    currentTexture; 
    public Vector2                      size;
    public List<TextureInfo>            texturesInfo;



    public void Start() {

        Combine();
        Destroy(this);
    }

    public void Combine()
    {
        Renderer rend = GetComponentInChildren<Renderer>();

        // Texture2D objects are not freed by dropping the reference, so the previous result is
        // destroyed first.
        if ( currentTexture != null )
        {
            Destroy( currentTexture );
        }

        currentTexture = new Texture2D( size.IntX(), size.IntY(), TextureFormat.RGBA32, true); 

        // New Color values are all zero, so the canvas starts as fully transparent black.
        Color[] mainColors = new Color[ size.IntX() * size.IntY() ]; 

        for (int i = 0, l = texturesInfo.Count; i < l; i++)
        {
            TextureInfo textureInfo = texturesInfo[i];

            if ( textureInfo.isHidden ) continue;

            // GetPixels needs a readable texture and returns rows from bottom to top.
            Color[] colors              = textureInfo.texture.GetPixels();
            int     textureWidth        = textureInfo.texture.width;
            int     textureHeight       = textureInfo.texture.height;

            if (textureInfo.flipX)
            {
                colors = FlipX(colors, textureWidth, textureHeight);
            }

            if (textureInfo.flipY)
            {
                colors = FlipY(colors, textureWidth, textureHeight);
            }

            Texture2D scaledTexture     = new Texture2D(textureWidth, textureHeight);
            scaledTexture.SetPixels( colors );
            TextureScale.Bilinear( scaledTexture, (int)(scaledTexture.width * textureInfo.scale.x), (int)(scaledTexture.height * textureInfo.scale.y));
            colors                     = scaledTexture.GetPixels();

            mainColors = MergeTextureColors(mainColors, scaledTexture.GetPixels(), size, new Vector2(scaledTexture.width, scaledTexture.height), textureInfo.position);
            

            Destroy(scaledTexture);
        }

        // Entries are cleared after use, so a second Combine yields an empty canvas.
        texturesInfo.Clear();

        currentTexture.SetPixels(mainColors);
        currentTexture.Apply();
        currentTexture.Compress( false );

        mainColors = null;

        // Renderer.material gives this renderer its own material instance.
        rend.material.mainTexture = currentTexture;
        

    }

   

    /// <summary>
    /// Alpha-blends source over original in place and returns the same array. Pixels landing
    /// outside the target's rows or columns are skipped.
    /// </summary>
    private Color[] MergeTextureColors( Color[] originalColors, Color[] sourceColors, Vector2 originalSize, Vector2 sourceSize, Vector2 offset ) {
        

        // mainX and mainY centre the layer on offset times the canvas size. For example, a
        // 64-pixel-wide layer at offset.x 0.5 on a 256-pixel canvas gets mainX 128 - 32 = 96 and
        // covers columns 96 to 159.
        for (int sourceX = 0, sourceWidth = (int)sourceSize.x; sourceX < sourceWidth; sourceX++)
        {
            for (int sourceY = 0, sourceHeight = (int)sourceSize.y; sourceY < sourceHeight; sourceY++)
            {
                Color sourcePixel  = sourceColors[GetIndexFromXY(sourceX, sourceY, sourceWidth)];
                int mainX         = (int)(((offset.x*originalSize.x)-(sourceSize.x/2)));
                int mainY         = (int)(((offset.y*originalSize.y)-(sourceSize.y/2)));
                
                int index          = GetIndexFromXY(mainX + sourceX, mainY+sourceY, (int)originalSize.x);

                // GetIndexFromXY wraps columns by modulo, so a column off the canvas can still
                // give an in-range index elsewhere. The column test skips those pixels, and the
                // index test catches rows off the top or bottom.
                if ( index < 0 || index >= originalColors.Length || mainX + sourceX < 0 || mainX + sourceX >= (int)originalSize.x ) continue;

                Color originalPixel = originalColors[ index ];

                // Colour channels use the usual over blend, but alpha is the clamped sum, so a
                // half-transparent layer on an opaque pixel stays at alpha 1.
                Color resultPixel = (sourcePixel * sourcePixel.a) + (originalPixel * (1-sourcePixel.a));
                resultPixel.a = sourcePixel.a + originalPixel.a;
                resultPixel.a = resultPixel.a > 1 ? 1 : resultPixel.a;

                // An exactly opaque-black result, such as an opaque black layer pixel, is stored
                // at half alpha.
                if ( resultPixel == Color.black) resultPixel.a = 0.5f;

                originalColors[ index ] = resultPixel;
            }
        }

        return originalColors;
    }


    /// <summary>
    /// Reverses the columns of each row and keeps the row order; w times h must equal
    /// colors.Length.
    /// </summary>
    private Color[] FlipX(Color[] colors, int w, int h)
    {
        int l = colors.Length;
        Color[] result = new Color[l];
        int resIndex = 0;
        for ( int y = 0; y < h; y++ )
        {
            for ( int x = w-1; x >= 0; x-- )
            {
                result[resIndex] = colors[GetIndexFromXY(x, y, w)];
                resIndex++;
            }
        }
        return result;
    }

    /// <summary>
    /// Copies rows from last to first and keeps the column order within each row.
    /// </summary>
    private Color[] FlipY(Color[] colors, int w, int h)
    {
        int l = colors.Length;
        Color[] result = new Color[l];
        int resIndex = 0;
        for (int y = h-1; y >= 0; y--)
        {
            for (int x = 0; x < w; x++)
            {
                result[resIndex] = colors[GetIndexFromXY(x, y, w)];
                resIndex++;
            }
        }
        return result;
    }

    /// <summary>
    /// Row-major index: x 3, y 2 and w 10 give 23, with x taken modulo w first.
    /// </summary>
    private int GetIndexFromXY(int x, int y, int w)
    {
        return x % w + y * w;
    }


   

}
