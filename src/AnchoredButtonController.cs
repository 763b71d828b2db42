/*
 * Drives a picture-editing UI screen by switching groups of scene objects on and off, and mirrors
 * a picture by negating its horizontal scale. At start, the picture holder's Image gets a sprite
 * built from circleTexture. The show and hide methods only call SetActive or toggle component
 * enabled flags, so they can run in any order. FilpImage is the only method that reads or writes
 * the isFlipped flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnchoredButtonController : MonoBehaviour {

	public  GameObject rotateButton;
	public  GameObject scaleXLeftButton;
	public  GameObject scaleXRightButton;
	public  GameObject scaleYUp;
	public  GameObject scaleYDown;
	public  GameObject flipButton;
	public  GameObject saveButton;
	public  GameObject faceLayout;
	public  GameObject face;
	public  GameObject pictureHolder;
	public  GameObject loadImageButton;
	public  GameObject faceHolder;
	public  GameObject scaleUp;
	public  GameObject scaleDown;
	public  GameObject maskButton;
	
	/// <summary>
	/// One flag for the whole controller, not one per picture, so flipping two different pictures
	/// toggles the same value.
	/// </summary>
	bool isFlipped = false;
	public  Transform picture;
	public  GameObject eraser;
	public  GameObject drawPencil;
	public  GameObject stepHolder;
	/// <summary>
	/// Filled in the Inspector and walked by HideBackground.
	/// </summary>
	public GameObject[] ObjectsToDisable;

	public Texture2D circleTexture;

	void Start()
	{
		// The rect spans the whole texture, so the sprite uses every pixel of circleTexture.
		Rect r = new Rect(0.0f, 0.0f, circleTexture.width, circleTexture.height);
		Sprite.Create(circleTexture, r, new Vector2(0,0), 1f);
		// Pivot (0,0) puts the sprite's origin at its bottom-left corner, and 0.01 pixels per unit
		// makes each texture pixel span 100 world units.
		pictureHolder.GetComponent<Image>().sprite = Sprite.Create(circleTexture, r, new Vector2(0,0), 0.01f);
	}

	/// <summary>
	/// Re-activates eight controls; faceHolder, scaleUp, scaleDown and maskButton, which
	/// HideAllButtons also turns off, keep whatever state they have.
	/// </summary>
	public void ShowAllButtons()
	{
		rotateButton.SetActive(true);
		scaleXLeftButton.SetActive(true);
		scaleXRightButton.SetActive(true);
		scaleYUp.SetActive(true);
		scaleYDown.SetActive(true);
		flipButton.SetActive(true);
		saveButton.SetActive(true);
		loadImageButton.SetActive(true);
	}
	public void HideAllButtons()
	{
		rotateButton.SetActive(false);
		scaleXLeftButton.SetActive(false);
		scaleXRightButton.SetActive(false);
		scaleYUp.SetActive(false);
		scaleYDown.SetActive(false);
		flipButton.SetActive(false);
		saveButton.SetActive(false);
		loadImageButton.SetActive(false);
		faceHolder.SetActive(false);
		scaleUp.SetActive(false);
		scaleDown.SetActive(false);
		maskButton.SetActive(false);
	}
	
	/// <summary>
	/// Only the first matching case applies to each entry: an Image is disabled, otherwise a Text
	/// is disabled, otherwise the whole object is deactivated. An object with an Image therefore
	/// stays active, and its children still render.
	/// </summary>
	public  void HideBackground()
	{
		for (int i = 0; i < ObjectsToDisable.Length; i++)
		{
			if (ObjectsToDisable[i].GetComponent<Image>() != null)
			{
				ObjectsToDisable[i].GetComponent<Image>().enabled = false;
			}
			else if (ObjectsToDisable[i].GetComponent<Text>() != null)
			{
				ObjectsToDisable[i].GetComponent<Text>().enabled = false;
			}
			else if (ObjectsToDisable[i].gameObject != null)
			{
				ObjectsToDisable[i].gameObject.SetActive(false);
			}
		}
	}

	public void ShowPaint()
	{
		eraser.SetActive(true);
		drawPencil.SetActive(true);
	}

	public void HidePaint()
	{
		eraser.SetActive(false);
		drawPencil.SetActive(false);
	}

	/// <summary>
	/// Disables only the Image on this controller's own object; the object and its children stay
	/// active.
	/// </summary>
	public void HideYellowCircle()
	{
		transform.GetComponent<Image>().enabled = false;
	}

	/// <summary>
	/// Swaps the picture holder for the face holder and keeps the save button available.
	/// </summary>
	public void ShowFaceLayout()
	{
		pictureHolder.SetActive(false);
		saveButton.SetActive(true);
		faceHolder.SetActive(true);
	}

	/// <summary>
	/// Negating localScale.x mirrors the picture about its pivot; for example, x = 2 becomes -2,
	/// then 2 again on the next call. Both branches set the same scale and differ only in the value
	/// they give isFlipped, so each call toggles it.
	/// </summary>
	public void FilpImage(Transform picture)
	{
		if (isFlipped)
		{
			picture.localScale = new Vector2(- picture.localScale.x, picture.localScale.y);
			isFlipped = false;
		}
		else
		{
			picture.localScale = new Vector2(- picture.localScale.x, picture.localScale.y);
			isFlipped = true;
		}
	}
}
