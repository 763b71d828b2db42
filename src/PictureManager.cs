/*
 * Steps through Android camera and storage permission requests, then opens the image/camera
 * selection panel. The NativeToolkit pick and camera-shot events, subscribed in Start and removed
 * in OnDestroy, share one loading routine: free earlier textures, read the file twice through
 * LoadPNG, and size both the main and mirrored RawImage natively. Awake publishes the latest
 * instance statically.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class PictureManager : MonoBehaviour {
	public string imagePath = string.Empty;
	public Image picture;
	public Texture2D texture;
	public float rotationValue = 0f;
	public string pathToImage;
	public RawImage rawImage,mirrorRawImage;
	public Button LoadImageButton;
	public UnityEvent onPickedImage,onPickImageCancelled;
	/// <summary>
	/// Index of the next permission step: 0 camera, 1 read storage, 2 write storage, 3 all granted;
	/// it is only raised, never reset here.
	/// </summary>
	private int permissionCounter;
	public CMPStep1and2Manager cMPStep1and2Manager;

	private static PictureManager instance = null;
	public static PictureManager Instance {
		get {
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
		permissionCounter = 0;
	}

	void Start()
	{
		NativeToolkit.OnImagePicked += ImagePicked;
		NativeToolkit.OnCameraShotComplete += CameraShotComplete;
	}

	void OnDestroy()
	{
		NativeToolkit.OnImagePicked -= ImagePicked;
		NativeToolkit.OnCameraShotComplete -= CameraShotComplete;
	}

	public void OnClickShotSelection()
	{
		PermissionCheck();
	}

	/// <summary>
	/// Each granted or already-held permission raises the counter and calls back in, so one click
	/// can run through every step; after a denial the counter stays put and the next click retries
	/// that permission.
	/// </summary>
	private void PermissionCheck()
	{
		switch(permissionCounter)
		{
		case 0:
			RequestPermission(AndroidPermission.CAMERA);
			break;
		case 1:
			RequestPermission(AndroidPermission.READ_EXTERNAL_STORAGE);
			break;
		case 2:
			RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
			break;
		case 3:
			ImageCameraSelectionController.Instance.Show();
			break;
		}
	}

	public void RequestPermission(AndroidPermission androidPermission)
	{
		if(!UniAndroidPermission.IsPermitted(androidPermission))
		{
			UniAndroidPermission.RequestPremission(androidPermission,new System.Action(()=>
			{
				permissionCounter++;
				PermissionCheck();
			}),new System.Action(()=>
			{
				ModalPanel.Show(string.Format("You need to enable {0} to create my player",androidPermission.ToString()),null,cMPStep1and2Manager.BackButton,null,null,"OK",null,null,string.Empty,string.Empty);
			}));
		}
		else
		{
			permissionCounter++;
			PermissionCheck();
		}
	}

	public void OnPickImagePress()
	{
		// Ignores presses while the text tween is animating; otherwise hides the load button until
		// a result or cancel arrives.
		if(CMPTextTweenController.Instance.isAnimating)
			return;

		NativeToolkit.PickImage();

		LoadImageButton.gameObject.SetActive(false);
	}

	public void OnCameraPress()
	{
	   if(CMPTextTweenController.Instance.isAnimating)
			return;

	   NativeToolkit.TakeCameraShot();

	   LoadImageButton.gameObject.SetActive(false);
	}

	private void ImagePicked(Texture2D img, string path)
	{
		// A path equal to "Cancelled" means no image: the button returns and the current textures
		// stay.
		if(path == "Cancelled")
		{
			LoadImageButton.gameObject.SetActive(true);
			onPickImageCancelled.Invoke();
		}
		else
		{
			// Each image gets its own texture from disk, so the main and mirrored images never
			// share one texture; the passed texture and those of an earlier pick are destroyed.
			if(imagePath != string.Empty){
				// Skipped while imagePath is empty, so the RawImages' starting textures are left
				// alone.
				Destroy(rawImage.texture);
				Destroy(mirrorRawImage.texture);
			}
			imagePath = path;	
			rawImage.texture = LoadPNG(path);
			mirrorRawImage.texture = LoadPNG(path);
			mirrorRawImage.SetNativeSize();
			rawImage.SetNativeSize();

			StartCoroutine(Refresh());

			Destroy(img);
			onPickedImage.Invoke();
		}

		// Runs for both outcomes, closing the selection panel.
		ImageCameraSelectionController.Instance.Hide();
	}

	private void CameraShotComplete(Texture2D img, string path)
	{
		
		if(path == "Cancelled")
		{
			LoadImageButton.gameObject.SetActive(true);
			onPickImageCancelled.Invoke();
		}
		else
		{
			
			// Mirrors ImagePicked step for step, so changes to texture handling belong in both.
			if(imagePath != string.Empty){
				Destroy(rawImage.texture);
				Destroy(mirrorRawImage.texture);
			}
			imagePath = path;
			rawImage.texture = LoadPNG(path);

			mirrorRawImage.texture = LoadPNG(path);
			mirrorRawImage.SetNativeSize();
			rawImage.SetNativeSize();
			StartCoroutine(Refresh());

			Destroy(img);
			onPickedImage.Invoke();
		}

		ImageCameraSelectionController.Instance.Hide();
	}
	IEnumerator Refresh()
	{
		// After 0.4 seconds both images are sized to their textures again, repeating the immediate
		// SetNativeSize calls.
		yield return new WaitForSeconds(0.4f);
		mirrorRawImage.SetNativeSize();
		rawImage.SetNativeSize();
	}

	public float GetRightRotation
	{
		get{ return rotationValue; }
	}
	void OnGUI()
	{
		GUI.color = Color.black;
		GUILayout.Label(string.Format(@"{0}", pathToImage));
	}

	public static Texture2D LoadPNG(string filePath) {

		Texture2D tex = null;
		byte[] fileData;

		// Returns null when the file is missing, which leaves that RawImage without a texture.
		if (System.IO.File.Exists(filePath))     {
			fileData = System.IO.File.ReadAllBytes(filePath);
			// LoadImage resizes this 2x2 texture to the decoded image.
			tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			tex.LoadImage(fileData);
		}
		return tex;
	}
}
