using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Title set of the hub scene. A tap on the hit box plays the tap-to-start clip; the clip's event
/// (TapToStartDone.AnimationDone) sets animationDone, and the next Update opens the main menu.
/// </summary>
public class TitleScreen : MonoBehaviour {

	public GameObject quavitiaLogo;
	public GameObject renrivikLogo;
	public GameObject tapToStart;
	public GameObject quavitiaSlamLogo;
	public GameObject tapToStartHitBox;
	public GameObject copyrights;
	public GameObject quavitiaSlamLogoSmall;
	public GameObject conferenceLogo;

	public PlayUIController playUIController;

	public bool animationDone;

	void Awake () {
		// The hit box carries a Button; the listener is added here rather than in the scene.
		tapToStartHitBox.GetComponent<Button>().onClick.AddListener(OnTapToStart);
	}

	public void ShowTitleScreen () {
		animationDone = false;
		SetTitleItems(true);
		quavitiaSlamLogoSmall.SetActive(false);
		conferenceLogo.SetActive(false);
	}

	void OnTapToStart () {
		// The hit box goes away so a second tap cannot restart the clip.
		tapToStartHitBox.SetActive(false);
		tapToStart.GetComponent<Animation>().Play("TapToStart");
	}

	void Update () {
		if (animationDone) {
			animationDone = false;
			SetTitleItems(false);
			quavitiaSlamLogoSmall.SetActive(true);

			GetComponent<MainScreen>().ShowMainScreen();
			playUIController.Show();
		}
	}

	void SetTitleItems (bool show) {
		quavitiaLogo.SetActive(show);
		renrivikLogo.SetActive(show);
		tapToStart.SetActive(show);
		quavitiaSlamLogo.SetActive(show);
		tapToStartHitBox.SetActive(show);
		copyrights.SetActive(show);
	}
}
