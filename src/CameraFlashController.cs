/*
 * Sets the emission rate of two camera-flash particle systems to 2, 10 or 30, either through the
 * public methods or by ticking the matching inspector flag.
 */
using UnityEngine;

public class CameraFlashController : MonoBehaviour {
	
	public ParticleSystem cameraflash01;
	public ParticleSystem cameraflash02;

	public bool normal;
	public bool medium;
	public bool heavy;

	public BallController.StatusID currentBallID;

	void Start () {
	}
	
	void Update () {
		// Each flag is a one-shot trigger that is cleared once applied. If several are set in the
		// same frame the checks run in order, so heavy wins.
		if(normal)
		{
			normal = false;
			cameraflash01.emissionRate = 2;
			cameraflash02.emissionRate = 2;
		}
		if(medium)
		{
			medium = false;
			cameraflash01.emissionRate = 10;
			cameraflash02.emissionRate = 10;

		}
		if(heavy)
		{
			heavy = false;
			cameraflash01.emissionRate = 30;
			cameraflash02.emissionRate = 30;

		}
	}
	
	public void NormalCamera()
	{
		cameraflash01.emissionRate = 2;
		cameraflash02.emissionRate = 2;
	}
	
	public void MediumCameraFlash()
	{
		cameraflash01.emissionRate = 10;
		cameraflash02.emissionRate = 10;
	}
	
	public void HeavyCameraFlash()
	{
		cameraflash01.emissionRate = 30;
		cameraflash02.emissionRate = 30;
	}
}
