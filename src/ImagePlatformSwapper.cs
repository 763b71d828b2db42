/*
 * On first enable, shows androidImage on the Image, or hides the Image if there is none, then
 * removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImagePlatformSwapper : MonoBehaviour {

	public Sprite 		iosImage;
	public Sprite 		androidImage;

	void OnEnable() {
		
		ApplyTexture( androidImage );
	}

	void ApplyTexture( Sprite tex ) {

		if ( tex == null ) GetComponent<Image>().enabled = false;
		else GetComponent<Image>().sprite = tex;

		Destroy( this );
	}

}
