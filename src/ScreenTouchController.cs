/*
 * Turns taps and clicks on trophy colliders into a trophy pop-up. Update feeds the Began and Ended
 * phases of each touch, and the press and release of the left mouse button, into ProcessInput.
 * ProcessInput raycasts from the main camera, and if the hit object has a TrophyTypeCollider with
 * a difficulty, it lights that cup and opens TrophyPopUpController, unless that pop-up or the
 * loading overlay is already up.
 */
using UnityEngine;

public class ScreenTouchController : MonoBehaviour {

    public LayerMask layermask;

    Touch touch;
    RaycastHit trophyHit;

    void Start () {
	
	}

    // Update is called once per frame
    void Update () {

        // Walks the touches from the last index down to 0.
        int i = Input.touchCount;
        while (--i >= 0) {

            if (Input.touchCount > 0) {

                touch = Input.GetTouch(i);

                if( touch.phase == TouchPhase.Began) {
                    ProcessInput(touch.position, InputPhase.Began);
                }
                else if (touch.phase == TouchPhase.Ended) {
                    ProcessInput(touch.position, InputPhase.Ended);
                }
                else if (touch.phase == TouchPhase.Moved) {
                }
            }
        }

        // Mouse input is read only while at most one touch is down.
        if (Input.touchCount <= 1) {

            if (Input.GetMouseButtonDown(0)) {
                ProcessInput(Input.mousePosition, InputPhase.Began);
            }
            else if (Input.GetMouseButtonUp(0)) {
                ProcessInput(Input.mousePosition, InputPhase.Ended);
            }
            else if (Input.GetMouseButton(0)) {
                // Dragging or Holding
            }
        }
    }

    void ProcessInput(Vector3 inputPosition, InputPhase phase) {

        Ray shotRay = Camera.main.ScreenPointToRay(inputPosition);
        // The phase is not read here, so a press and its release both arrive. On the release, Show
        // has already set TrophyPopUpController.isPopUpActive, so nothing more happens.
        if (Physics.Raycast(shotRay, out trophyHit)) {

            // Only the hit object itself is checked, not its parents.
            TrophyTypeCollider trophyTypeCollider = trophyHit.transform.GetComponent<TrophyTypeCollider>();
            if (trophyTypeCollider == null || trophyTypeCollider.difficulty == Difficulty.None){
                return;
            }

            if (!TrophyPopUpController.isPopUpActive && !LoadingScreenController.isPopUpActive) {
                TrophyController.TurnOnTrophyLight(trophyTypeCollider.cupType);
                TrophyPopUpController.Show(trophyTypeCollider.cupType, trophyTypeCollider.difficulty);
            }
        }
    }

    // Screen touch State
    enum InputPhase {
        Began = 0,
        Moved = 1,
        Ended = 2
    }
}
