/*
 * Saves the edited face as a PNG and loads it back as a sprite. A capture is requested by
 * TakeHiResShot or the K key and runs in LateUpdate. LateUpdate hides the buttons, puts the
 * picture under the mask and renders the main camera into a texture the size of pictureResize. It
 * writes the PNG under persistentDataPath for the current slot. LoadImage then stores the sprite
 * and path in SaveCore and loads the next scene. Whether the active scene is the expression
 * capture scene decides both the file name and the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using FacePersonalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TakeScreenShot : MonoBehaviour
{
    public AnchoredButtonController anchoredButtonController;

	public bool isPortrait;

	public int depth;

    public Image picture;

	public Image pictureImage;
	public Image pictureHolder;
    public Image pictureImage2;

    public Image pictureMaskImage;

	public Transform pictureImageHolder;

	public Texture2D texture;
	public float posSizeMultiplier = 1.95f;
	private bool takeHiResShot = false;
    RectTransform resizeRect;
	public int sizeMultiplier;

	float scaleMultiplierX;
	float scaleMultiplierY;

	public PictureManager pictureManager;
	public Image face;

	public Image pictureResize;

	string gotFileName;

	public GameObject controls;

	public bool hasLayout;

	public Image fullImage;

	public GameObject pictureSwapper;

	public string applicationPath;

	public FaceMask faceMask;
	public Image faceMaskImage;

	void Start()
	{
		applicationPath = Application.persistentDataPath;

		Debug.Log(applicationPath);
	}

	public void SetTexture()
    {
		texture = faceMask.texture;

		resizeRect = pictureResize.rectTransform;
	}

	/// <summary>
	/// Makes a fully transparent RGBA32 texture. The rect size is cut to whole pixels, so a 512.7
	/// by 300 rect gives 512 by 300.
	/// </summary>
	void Initialize()
	{
		resizeRect = pictureResize.rectTransform;
		scaleMultiplierX = 1;
		scaleMultiplierY = 1;

		texture = new Texture2D((int)resizeRect.rect.width, (int)resizeRect.rect.height, TextureFormat.RGBA32, false);

		Color[] cols = new Color[((int)resizeRect.rect.width * (int)resizeRect.rect.height)];

		for (int i = 0, j = cols.Length; i < j; i++)
		{
			cols[i] = new Color(0f, 0f, 0f, 0f);
		}

		texture.SetPixels(cols);
		texture.Apply();
	}

	/// <summary>
	/// Builds a path such as persistentDataPath/PlayerHeads/Heads/Slot_3/slot_3.png, or
	/// slot_3_expression.png in the expression scene, and creates the slot folder if it is missing.
	/// </summary>
	public string ScreenShotName(int width, int height, bool isFinalizing)
	{
		if (SceneManager.GetActiveScene().name == "PlayerCreationCaptureExpression")
			gotFileName = string.Format("slot_{0}_expression",
								   SaveCore.PlayerSaveData.CurrentSelectedSlot);
		else
			gotFileName = string.Format("slot_{0}",
								   SaveCore.PlayerSaveData.CurrentSelectedSlot);

		string fileNamePath = string.Format("{0}/PlayerHeads/Heads", applicationPath);
		string folderNamePath = fileNamePath + string.Format("/Slot_{0}", SaveCore.PlayerSaveData.CurrentSelectedSlot);
		string filename = string.Empty;

		if (!System.IO.Directory.Exists(folderNamePath))
		{
			System.IO.Directory.CreateDirectory(folderNamePath);
		}

		filename = string.Format("{0}/{1}.png",
								string.Format("{0}/PlayerHeads/Heads/{1}", applicationPath, string.Format("Slot_{0}", SaveCore.PlayerSaveData.CurrentSelectedSlot)),
								 gotFileName);
		return filename;
	}

	/// <summary>
	/// Returns the name without folder or extension from the last ScreenShotName call; it is null
	/// before that call.
	/// </summary>
	public string GetFileName()
    {
        return gotFileName;
	}

	public void TakeHiResShot()
	{
		takeHiResShot = true;
	}

	/// <summary>
	/// A capture runs after the frame's Update calls, so the picture's position that frame is
	/// included.
	/// </summary>
	void LateUpdate()
	{
		takeHiResShot |= Input.GetKeyDown("k");

		if (takeHiResShot)
		{
			Initialize();

			EnableMasking();

			RenderTexture rt = new RenderTexture(texture.width, texture.height, depth);
			Camera.main.targetTexture = rt;

			Texture2D screenShot = texture;

			Camera.main.Render();
			RenderTexture.active = rt;

			Vector3 bottomleft = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));

			screenShot.ReadPixels(new Rect(bottomleft.x, bottomleft.y, texture.width, texture.height), 0, 0);
			screenShot.Apply();
			Camera.main.targetTexture = null;
			RenderTexture.active = null;
			Destroy(rt);
			byte[] bytes = screenShot.EncodeToPNG();
			string filename = string.Empty;

			// A layout capture locks editing in ScreenTouchController and clears the folder's
			// pictures before the new file is written.
			if (!hasLayout)
			{
				filename = ScreenShotName(texture.width, texture.height, false);
			}
			else
			{
				SaveCore.IsFinishedPersonalizing = true;

				SaveCore.DeletePicturesOnFolder();

				filename = ScreenShotName(texture.width, texture.height, true);
			}

            System.IO.File.WriteAllBytes(filename, bytes);
			
			// Clearing the flag limits each request to one capture.
			takeHiResShot = false;

			pictureManager.rotationValue = pictureHolder.rectTransform.eulerAngles.z;

			StartLoadingImage(filename);
		}
	}

	public void ShowFullImage()
    {
        fullImage.sprite = SaveCore.PersonalizedFace;
        fullImage.SetNativeSize();

        fullImage.color = new Color( 1, 1, 1, 1);

        pictureSwapper.SetActive(false);
	}

	/// <summary>
	/// Parenting with worldPositionStays false keeps the picture's local values, so they now apply
	/// relative to the mask image.
	/// </summary>
	public void EnableMasking()
    {
        anchoredButtonController.HideAllButtons();

        pictureHolder.GetComponent<Image>().color = new Color(1, 1, 1, 0);

		pictureMaskImage.enabled = true;

		picture.transform.SetParent(pictureMaskImage.transform, false);
	}

	public void DisableMasking()
    {
        anchoredButtonController.ShowAllButtons();

        pictureMaskImage.enabled = false;
    }

	public void StartLoadingImage(string filename)
	{
		StartCoroutine(LoadImage(filename));
	}

	/// <summary>
	/// LoadPNG returns null when the file does not exist.
	/// </summary>
	public IEnumerator LoadImage(string filename)
	{
		string assetPath = string.Format("Heads/{0}", SaveCore.PlayerSaveData.CurrentSelectedTeam);

		string addedPath = assetPath + string.Format("/Slot_{0}", SaveCore.PlayerSaveData.CurrentSelectedSlot);

		Texture2D textureImage = null;

		textureImage = LoadPNG(filename);

		while (textureImage == null)
		{
			yield return null;
		}

		Debug.Log(filename);

		// The expression capture stores the expression sprite and goes to PlayerPersonalizeView.
		// Any other scene stores the face sprite and goes to the expression capture scene. Both
		// sprites use a centered pivot.
		if (SceneManager.GetActiveScene().name == "PlayerCreationCaptureExpression")
		{
			SaveCore.PersonalizedFaceExpression = Sprite.Create(textureImage, new Rect(0f, 0f,
		               textureImage.width, textureImage.height),	new Vector2(0.5f, 0.5f));
			
			SaveCore.PersonalizedFaceExpressionPath = filename;

			SceneLoader.LoadScene("PlayerPersonalizeView");
		}
		else
		{
			SaveCore.PersonalizedFace = Sprite.Create(textureImage, new Rect(0f, 0f,
		               textureImage.width, textureImage.height),
								   new Vector2(0.5f, 0.5f));

			SaveCore.PersonalizedFacePath = filename;

			SceneLoader.LoadScene("PlayerCreationCaptureExpression");
		}

		SaveCore.IsFinishedPersonalizing = false;
	}

	/// <summary>
	/// Skipping reuses the face sprite and its path as the expression.
	/// </summary>
	public void OnSkipClick()
	{
		SaveCore.PersonalizedFaceExpression = SaveCore.PersonalizedFace;
		SaveCore.PersonalizedFaceExpressionPath = SaveCore.PersonalizedFacePath;

		SceneLoader.LoadScene("PlayerPersonalizeView");
	}

	/// <summary>
	/// The 2x2 texture is only a placeholder; LoadImage resizes it to the decoded PNG.
	/// </summary>
	public Texture2D LoadPNG(string filePath)
	{

		Texture2D tex = null;
		byte[] fileData;

		if (File.Exists(filePath))
		{
			fileData = File.ReadAllBytes(filePath);
			tex = new Texture2D(2, 2, TextureFormat.RGBA32, false);
			tex.LoadImage(fileData);
		}

		return tex;
	}

	/// <summary>
	/// Resamples bilinearly. Pixel i maps to column i % targetWidth and row i / targetWidth, each
	/// times 1/target size. With targetWidth 4, i = 5 samples u = 0.25 on the second row.
	/// </summary>
	Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
	{
		Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);

		Color[] data = result.GetPixels(0);

		float incX = (1.0f / source.width) * ((float)source.width / targetWidth);
		float incY = (1.0f / source.height) * ((float)source.height / targetHeight);

		for (int i = 0; i < data.Length; ++i)
		{
			data[i] = source.GetPixelBilinear(incX * ((float)i % targetWidth),
			                                        incY * Mathf.Floor(i / targetWidth));
		}

		result.SetPixels(data, 0);
		result.Apply();

		return result;
	}
}
