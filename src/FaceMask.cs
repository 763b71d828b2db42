/*
 * Lets the user paint or erase on a transparent texture the size of pictureHolder, shown as this
 * Image's sprite with a filled red oval at its centre. OnEnable calls Initialize to rebuild that
 * texture. Pointer down and up set mouseDown, and while isPaint is set, Update maps the pointer
 * into texture pixels each frame, stamps a brush circle, restamps a smaller central oval and
 * applies the texture. EnablePaint, EnableDrawing and EnableEraser switch modes from UI buttons,
 * and Save hides the editing UI. OnPostRender writes the texture as a PNG through takeScreenShot
 * and then calls Initialize again.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Parse;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Boomlagoon.JSON;

public class FaceMask : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    /// <summary>
    /// Paint surface, recreated by each Initialize after the previous texture and its sprite are
    /// destroyed.
    /// </summary>
    public Texture2D texture;
    public RectTransform texture2;
    public RectTransform pictureHolder;
    public Canvas canvas;

    public bool isPaint;
    private static FaceMask instance = null;
    public static FaceMask Instance { get { return instance; } }
    public float rotateSpeed;

    private bool isClockwise;
    private bool isCounterClockwise;

    /// <summary>
    /// Half-height in pixels of the central oval; its half-width is about 0.75 of this, because
    /// Circle scales x offsets when isOblong is set.
    /// </summary>
    public int radius;

    public GameObject saveButton;

    private int width;
    private int height;

    /// <summary>
    /// Brush radius in texture pixels; it also sizes the indicator texture at 30 by 30.
    /// </summary>
    private int touchRadius = 15;

    public TakeScreenShot takeScreenShot;
    public Rect rectTest;
    public GameObject mirrorPicture;
    public AnchoredButtonController anchordButtonController;

    /// <summary>
    /// True paints opaque red. False paints red with alpha 0, which erases because SetPixel
    /// replaces a pixel rather than blending with it.
    /// </summary>
    public bool isDraw;
    public Image img;
    public Image DrawImage;
    public Image EraserImage;

    public Text DebugText;

    public GameObject avatar;

    public RectTransform touchIndicator;

    /// <summary>
    /// Set by the pointer events whether or not isPaint is on; Update reads it to decide whether to
    /// stamp.
    /// </summary>
    bool mouseDown;

    /// <summary>
    /// Each enable starts a fresh blank canvas and shows the draw icon opaque and the eraser icon
    /// dimmed.
    /// </summary>
    void OnEnable(){
        Initialize();

        DrawImage.color = new Color(1f, 1f, 1f, 1f);
        EraserImage.color = new Color(1f, 1f, 1f, 0.5f);
    }

    /// <summary>
    /// The texture is sized to pictureHolder's rect, truncated to whole pixels, so one texture
    /// pixel matches one local unit. For a 400 by 300 holder, the texture is 400 by 300 and the
    /// oval is centred at (200, 150).
    /// </summary>
    public void Initialize(){
        width = (int)pictureHolder.rect.width;
        height = (int)pictureHolder.rect.height;

        GetComponent<Image>().rectTransform.sizeDelta = new Vector2(width, height);

        // The textures and sprites of an earlier Initialize are destroyed before new ones are made.
        if(texture != null){
            Destroy(GetComponent<Image>().sprite);
            Destroy(texture);
            if(touchIndicator != null && touchIndicator.GetComponent<Image>().sprite != null){
                Destroy(touchIndicator.GetComponent<Image>().sprite.texture);
                Destroy(touchIndicator.GetComponent<Image>().sprite);
            }
        }
        texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
        Color[] fillColor = new Color[width * height];
        // Clears every pixel to transparent black, so only the oval and later strokes show.
        for (int i = 0, c = fillColor.Length; i < c; i++)
        {
            fillColor[i] = new Color(0, 0, 0, 0);
        }
        texture.SetPixels(fillColor);
        GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, width, height), Vector2.one * 0.5f);
        // Drawn here at full radius, while Update restamps it at 0.75 of radius, so the eraser can
        // remove the outer ring but never the inner part.
        Circle(texture, width / 2, height / 2, radius, Color.red, true);
        texture.Apply();

        if(avatar != null){
            avatar.SetActive(true);
            // Shows the avatar and refreshes its jersey for the team chosen in the save data.
            avatar.GetComponent<JerseyModifier>().UpdateTextureInfo(TeamConfig.LoadResources().GetTeam(SaveCore.PlayerSaveData.CurrentSelectedTeam), 0, string.Empty, true);
        }

        if(touchIndicator != null){
            // The indicator's rect matches the brush diameter, so its 30-pixel texture shows at
            // one pixel per unit.
            touchIndicator.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(touchRadius * 2, touchRadius *2);

            Texture2D touchTexture = new Texture2D(touchRadius * 2, touchRadius *2, TextureFormat.ARGB32, false, true);
            // Point filtering keeps the small circle's pixel edges sharp.
            touchTexture.filterMode = FilterMode.Point;
            Color[] touchColor = new Color[touchRadius * 2 * touchRadius * 2];
            for (int i = 0, c = touchColor.Length; i < c; i++)
            {
                touchColor[i] = new Color(0, 0, 0, 0);
            }
            touchTexture.SetPixels(touchColor);
            touchIndicator.GetComponent<Image>().sprite = Sprite.Create(touchTexture, new Rect(0, 0, touchRadius * 2, touchRadius * 2), Vector2.one * 0.5f);
            // Centred at (15, 15) with radius 15, the circle reaches coordinate 30, one past the
            // last index 29.
            Circle(touchTexture, (touchRadius * 2/2), (touchRadius * 2/2), touchRadius, Color.white);
            touchTexture.Apply();
        }
    }

    /// <summary>
    /// Because mouseDown is recorded even while painting is off, a press still held when
    /// EnablePaint runs starts painting at once. The indicator is shown only while painting.
    /// </summary>
    public void OnPointerDown(PointerEventData ped){
        mouseDown = true;
        if (!isPaint){
            return;
        }
        if(touchIndicator){ 
            touchIndicator.gameObject.SetActive(mouseDown);
        }
    }

    public void OnPointerUp(PointerEventData ped){
        mouseDown = false;
        if (!isPaint){
            return;
        }
        if(touchIndicator){ 
            touchIndicator.gameObject.SetActive(mouseDown);
        }
    }

    public void EnablePaint(){
        // Ignored while the text tween animates, so the paint mode stays as it was.
        if (CMPTextTweenController.Instance.isAnimating){
            return;
        }
        isPaint = true;
        // Turns on this component and its Mask, so this Image clips its child graphics.
        GetComponent<FaceMask>().enabled = true;
        GetComponent<Mask>().enabled = true;
        pictureHolder.GetComponent<AnchoredButtonController>().ShowPaint();
        pictureHolder.GetComponent<AnchoredButtonController>().HideAllButtons();
        saveButton.SetActive(true);
    }

    public void DisablePaint(){
        isPaint = false;
    }

    /// <summary>
    /// Rotation runs every frame before the isPaint check, so it also runs when painting is off.
    /// </summary>
    void Update(){
        HandleRotation();

        if (!isPaint){
            return;
        }

        if(mouseDown){
            Vector3 mousePos = Input.mousePosition;
            Vector2 pos;
            RectTransform rectTransform = GetComponent<RectTransform>();
            // The screen position is passed as a screen point with a null camera, which matches a
            // screen-space overlay canvas.
            Vector2 mousePosition = mousePos;
            // This returns false only when the point cannot be projected onto the rect's plane.
            // Points outside the rect still pass, and their pixels are dropped by validate.
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, mousePosition, null, out pos)) {
                return;
            }
            // Casting truncates toward zero, and each branch below adds half the rect's width or
            // height. This turns local coordinates measured from the rect's centre into texture
            // pixels: in a 400 by 300 rect, (-50.7, 20.4) becomes (-50, 20) and then (150, 170).
            int PosX = (int)pos.x;
            int PosY = (int)pos.y;

            if(touchIndicator != null){
                touchIndicator.anchoredPosition = pos;
            }

            if (PosX < 0){
                PosX += (int)rectTransform.rect.width / 2;
            }
            else{
                PosX += (int)rectTransform.rect.width / 2;
            }
            if (PosY > 0){
                PosY += (int)rectTransform.rect.height / 2;
            }
            else{
                PosY += (int)rectTransform.rect.height / 2;
            }
            // The eraser keeps the red RGB but zero alpha.
            Color drawColor = Color.red;
            if (!isDraw){
                drawColor.a = 0f;
            }
            Circle(texture, PosX, PosY, touchRadius, drawColor);
            // The inner oval is restamped after every brush stamp so the eraser cannot clear the
            // centre. Apply then uploads the frame's changes once.
            Circle(texture, width / 2, height / 2, (int)(radius * 0.75f), Color.red, true);
            texture.Apply();
        }
    }

    // FROM: http://wiki.unity3d.com/index.php?title=TextureDrawCircle
    // Modified for use.
    // Canvas x and y is different. Therefore, oblongness feature.
    public void Circle(Texture2D tex, int cx, int cy, int r, Color col, bool isOblong = false){
        for (int i = 0; i <= r; i++) {
            int x1 = (int)Mathf.Ceil(Mathf.Sqrt(r*r-i*i));
            for(int j=0; j<= x1; j++){
                int aX = i;
                if(isOblong){
                    aX = (int)(i * 0.75f);
                }
                int px = cx + aX;
                int nx = cx - aX;
                int py = cy + j;
                int ny = cy - j;

                if(validate(tex, px, py)){
                    tex.SetPixel(px, py, col);  
                }
                if(validate(tex, nx, py)){
                    tex.SetPixel(nx, py, col);  
                }
                if(validate(tex, px, ny)){
                    tex.SetPixel(px, ny, col);  
                }
                if(validate(tex, nx, ny)){
                    tex.SetPixel(nx, ny, col);
                }
            }
        }
    }

    /// <summary>
    /// The selected tool's icon is opaque and the other is at half alpha; EnableEraser mirrors
    /// this.
    /// </summary>
    public void EnableDrawing(){
        isDraw = true;
        DrawImage.color = new Color(1f, 1f, 1f, 1f);
        EraserImage.color = new Color(1f, 1f, 1f, 0.5f);
    }

    public void EnableEraser(){
        isDraw = false;
        DrawImage.color = new Color(1f, 1f, 1f, 0.5f);
        EraserImage.color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Bounds are checked against the texture drawn on, so the 30-pixel touch indicator clips at
    /// its own edge.
    /// </summary>
    bool validate(Texture2D tex, int xpos, int ypos){
        if(xpos >= tex.width){
            return false;
        }
        if(ypos >= tex.height){
            return false;
        }
        if(xpos < 0){
            return false;
        }
        if(ypos < 0){
            return false;
        }
        return true;
    }

    /// <summary>
    /// Stops painting and hides the paint controls, mirror picture, yellow circle, step holder and
    /// avatar. The painted texture is left as it is.
    /// </summary>
    public void Save(){
        isPaint = false;
        pictureHolder.GetComponent<AnchoredButtonController>().HidePaint();
        mirrorPicture.SetActive(false);
        anchordButtonController.HideYellowCircle();
        if (anchordButtonController.stepHolder != null) {
            anchordButtonController.stepHolder.SetActive(false);
        }
        if(avatar != null){
            avatar.SetActive(false);
        }
    }

    /// <summary>
    /// Encodes the given capture, but takes the file name from the paint texture's size. With a
    /// layout, the folder is cleared before the name is made and the bytes are written, so the new
    /// file is not caught by that deletion.
    /// </summary>
    public void PostRender(Texture2D capturedImage){
        byte[] bytes = capturedImage.EncodeToPNG();
        string filename = "";
        if (!takeScreenShot.hasLayout) {
            filename = takeScreenShot.ScreenShotName(texture.width, texture.height, false);
        } else {
            SaveCore.IsFinishedPersonalizing = true;
            SaveCore.DeletePicturesOnFolder();
            filename = takeScreenShot.ScreenShotName(texture.width, texture.height, true);
        }
        File.WriteAllBytes(filename, bytes);

        takeScreenShot.StartLoadingImage(filename);
    }

    IEnumerator OnPostRender() {
        // Waits for end of frame so rendering has finished before reading; the PNG written holds
        // the cutout and the user's strokes, and Initialize resets the texture only afterwards.
        yield return new WaitForEndOfFrame ();
        RectTransform rt = GetComponent<Image>().rectTransform;
        Camera camera = Camera.main;
        Vector3 minXY = new Vector3 (rectTest.xMin, rectTest.yMin);
        Vector3 maxXY = new Vector3 (rectTest.xMax, rectTest.yMax);
        
        // Encodes the paint texture itself, so its transparent pixels stay transparent in the PNG.
        // The name uses the Image rect's size truncated to integers.
        byte[] bytes = texture.EncodeToPNG ();
        string filename = "";
        if (! takeScreenShot.hasLayout) {
            filename = takeScreenShot.ScreenShotName ((int)rt.rect.width, (int)rt.rect.height, false);
        } else {
            SaveCore.IsFinishedPersonalizing = true;
            SaveCore.DeletePicturesOnFolder ();
            filename = takeScreenShot.ScreenShotName ((int)rt.rect.width, (int)rt.rect.height, true);
        }
        
        File.WriteAllBytes (filename, bytes);
        takeScreenShot.StartLoadingImage (filename);
        Initialize();
    }

    public void RotateLeft(){
    }

    public void RotateRight(){
    }

    /// <summary>
    /// When both flags are set, the clockwise branch wins.
    /// </summary>
    public void HandleRotation(){
        if(isClockwise){
            RotateLeft();
        }
        else if(isCounterClockwise){
            RotateRight();
        }
    }

    /// <summary>
    /// Each flag stays set until its Disable call, and HandleRotation acts on it every frame in
    /// between.
    /// </summary>
    public void EnableClockwiseRotation(){
        isClockwise = true;
    }

    public void EnableCounterClockwiseRotation(){
        isCounterClockwise = true;
    }

    public void DisableClockwiseRotation(){
        isClockwise = false;
    }

    public void DisableCounterClockwiseRotation(){
        isCounterClockwise = false;
    }
}
