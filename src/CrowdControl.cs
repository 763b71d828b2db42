/*
 * Drives crowd animation and camera-flash particles from ball events. Scores and dunks switch the
 * crowd to cheering with heavy flashes. A score or the inbound event schedules a return to sitting
 * with normal flashes two seconds later. isCheering keeps Cheer and Sit from retriggering an
 * animation that is already in that state.
 */
using UnityEngine;
using System.Collections;

public class CrowdControl : MonoBehaviour {
	public BallController ball;
    BallController.StatusID currentBallID;
    public bool cheer;
	public bool sit;
	public GameObject[] crowd;
	public ParticleSystem[] cameraFlashes;
	public bool isCheering;
	float normalFlash = 2f;
	/// <summary>
	/// Derived from the first flash system's int maxParticles, so the halving truncates: 101 gives
	/// 50.
	/// </summary>
	float mediumFlash { get { return cameraFlashes[0].maxParticles / 2; } }
	float heavyFlash { get { return cameraFlashes[0].maxParticles ; } }

	void Start () {
		SetEmissionRate(normalFlash);

		ball.OnDunking+=OnDunking;
		ball.OnReadyForInbound+=OnReadyForInbound;
		ball.OnScoreThree+=OnScore;
		ball.OnScoreTwo+=OnScore;
	}

	void OnScore (PlayerController player)
	{
		SetEmissionRate(heavyFlash);
		Cheer();
		StartCoroutine(ReturnToNormalCrowd());
	}

	void OnReadyForInbound (PlayerController player)
	{
        StartCoroutine(ReturnToNormalCrowd());
	}

    IEnumerator ReturnToNormalCrowd()
    {
        // Uses scaled time, so the wait stalls while timeScale is 0.
        yield return new WaitForSeconds(2);

        SetEmissionRate(normalFlash);
        Sit();
    }

	void OnDunking (PlayerController player)
	{
		BSDebugger.Log("DUNK CHEER");
		SetEmissionRate(heavyFlash);
		Cheer();
	}

	void Update () {
		// These inspector flags act as one-shot buttons and are cleared once consumed.
		if(cheer) {
			cheer = false;
			Cheer();
			Cheer();
		}

		if(sit) {
			sit = false;
			Sit();
		}
	}

	public void Cheer() {
		if(isCheering) return;
		isCheering = true;
		foreach(var person in crowd) {
			person.GetComponent<Animator>().SetTrigger("StartCheer");
			person.GetComponent<Animator>().SetTrigger("StartCheer");
			SetEmissionRate(heavyFlash);
		}
	}

	public void Sit() {
		if(!isCheering) return;
		isCheering = false;
		foreach(var person in crowd) {
			person.GetComponent<Animator>().SetTrigger("StartSit");
			SetEmissionRate(normalFlash);
		}
	}

	public void SetEmissionRate(float rate) {
		foreach(ParticleSystem flash in cameraFlashes) {
			flash.emissionRate = rate;
		}
	}
}
