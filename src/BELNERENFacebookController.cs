using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Facebook info on the creation complete screen.
/// </summary>
public class BELNERENFacebookController : MonoBehaviour {

	public Text infoText;

	/// <summary>
	/// Fills the info with the sign-in state; the complete screen calls it only when logged in.
	/// </summary>
	public void SetInit () {
		infoText.text = FB.IsLoggedIn ? "Logged in with Facebook" : "Not logged in";
	}
}
