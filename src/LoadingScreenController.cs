/*
 * Shows a "Processing" overlay with animated trailing dots while game processing runs. It is
 * driven either by the static SetGameProcessing or by TrophyController's static
 * OnGameProcessingChanged event, which Start subscribes to only when a TrophyController instance
 * exists at that moment. Both paths end in HandleOnGameProcessingChanged. That method toggles the
 * holder and mirrors its state in the static isPopUpActive flag, which ScreenTouchController reads
 * before opening a trophy pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenController : MonoBehaviour {

    /// <summary>
    /// Static, so it keeps its last value across scene loads until a handler sets it again.
    /// </summary>
    public static bool isPopUpActive;

    public GameObject holder;
    public UILabel processLabel;
    public Text processLabel2;

    public Text percentageText;

    /// <summary>
    /// Frames left until the next dot step; Update counts frames, not seconds, so the pace depends
    /// on frame rate.
    /// </summary>
    public int timeCounter;
    public int maxTimeCounter;
    /// <summary>
    /// Current dot step, cycling through 0 to 3.
    /// </summary>
    int counter;

    static LoadingScreenController instance = null;
    public static LoadingScreenController Instance {
        get { return instance; }
    }

    void Awake() {
        // The last instance to wake overwrites this, and the static SetGameProcessing goes through
        // it.
        instance = this;
    }

    void Start() {
        timeCounter = maxTimeCounter;

        if (TrophyController.Instance != null) {
            TrophyController.OnGameProcessingChanged += HandleOnGameProcessingChanged;
        }
    }

    void OnDestroy() {
        // Removed whether or not the trophy controller is still there: the event is static and
        // outlives it, and removing a handler that was never added does nothing.
        TrophyController.OnGameProcessingChanged -= HandleOnGameProcessingChanged;
    }

    public static void SetGameProcessing(bool isGameProcessing, string percentage = "") {

        // Reads instance, so a LoadingScreenController must already have woken; the default
        // percentage of "" clears the text.
        if (instance.percentageText != null) {
            instance.percentageText.text = string.Format("{0}", percentage);
        }

        Instance.HandleOnGameProcessingChanged(isGameProcessing);
    }

    public void HandleOnGameProcessingChanged(bool isGameProcessing) {

        if (isGameProcessing) {
            holder.SetActive(true);
            isPopUpActive = true;
        } else {
            holder.SetActive(false);
            isPopUpActive = false;

            // Stops every coroutine running on this component when the overlay closes.
            StopAllCoroutines();
        }
    }

    void Update() {

        if (!holder.activeSelf) {
            return;
        }

        // With maxTimeCounter 10, the counter falls from 10 to 0 over ten frames, and the eleventh
        // frame advances the step and resets it. Steps therefore go 1, 2, 3, 0 and repeat, one
        // every eleven frames.
        if (timeCounter <= 0) {
            counter++;

            if (counter > 3) {
                counter = 0;
            }

            HandleLabelProcessAnimation();
            timeCounter = maxTimeCounter;
        } else {
            timeCounter--;
        }
    }

    /// <summary>
    /// Writes the same text to whichever of the two labels is assigned; counter stays within 0 to
    /// 3, so the default case is not reached.
    /// </summary>
    void HandleLabelProcessAnimation() {

        switch (counter) {
            case 0:
                if (processLabel != null) {
                    processLabel.text = string.Format("Processing");
                }

                if (processLabel2 != null) {
                    processLabel2.text = string.Format("Processing");
                }
                break;
            case 1:
                if (processLabel != null) {
                    processLabel.text = string.Format("Processing.");
                }

                if (processLabel2 != null) {
                    processLabel2.text = string.Format("Processing.");
                }
                break;
            case 2:
                if (processLabel != null) {
                    processLabel.text = string.Format("Processing. .");
                }

                if (processLabel2 != null) {
                    processLabel2.text = string.Format("Processing. .");
                }
                break;
            case 3:
                if (processLabel != null) {
                    processLabel.text = string.Format("Processing. . .");
                }

                if (processLabel2 != null) {
                    processLabel2.text = string.Format("Processing. . .");
                }
                break;
            default:
                break;
        }
    }
}
