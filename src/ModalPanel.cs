/*
 * A single modal dialog with yes, no and cancel buttons, reached through a lazily cached static
 * instance. Display fills the header, message, optional image and buttons and pops the panel in.
 * If the panel is already open, the request is stored in a first-in, first-out list instead. Every
 * button click runs ClosePanel, which hides the panel and at once displays the next stored
 * request, so queued dialogs appear one after another. Escape also closes the panel, except in the
 * frame it was shown, and the Choice overloads fill the buttons directly without the queue.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI; // Required when Using UI elements.
using DarkTonic.MasterAudio;

public class ModalPanel : MonoBehaviour {

    public Text header;
    public Text question; // Reference to Text.
    public Button yesButton; // Reference to Yes button.
    public Button noButton;  // Reference to No button.
    public Button cancelButton; // Reference to Cancel button.
    public Image imagePanel;
    public Image image;
    public string yesDefault = "YES";
    public string noDefault = "NO";
    public string cancelDefault = "CANCEL";

    public GameObject modalPanelObject; // Reference to our Panel.
    public RectTransform shineTopTransform;
    public RectTransform shineBottomTransform;
    public ArrowPopup arrowPrefab; // Tour arrow shown on a button by SpawnArrow.

    /// <summary>
    /// Requests that arrived while the panel was open; ClosePanel shows them oldest first.
    /// </summary>
    private List<MessageModel> pendingMessages;

    /// <summary>
    /// Cached by Instance() and cleared in OnDestroy.
    /// </summary>
    private static ModalPanel _instance = null;

    /// <summary>
    /// Time.frameCount when Display last showed a dialog; LateUpdate ignores Escape during that
    /// frame.
    /// </summary>
    public int shownAtFrame;

    // Returns Current Instance of Modal Panel.
    public static ModalPanel Instance() {

        // The Unity object check also treats a destroyed panel as missing, so a fresh scene search
        // follows. Returns null, after logging, when no active ModalPanel exists.
        if (!_instance) {
            _instance = FindObjectOfType<ModalPanel>(); //Find Singleton in the whole scene.
            if (!_instance)
                BSDebugger.Log("There needs to be one active ModalPanel script on a GameObject in your scene.");
        }

        return _instance; //Return instance of the class.
    }

    // Static Method that launches the Yes No Dialog.
    public static void Show(string message, Sprite sprite = null, UnityEngine.Events.UnityAction yesEvent = null, UnityEngine.Events.UnityAction noEvent = null, UnityEngine.Events.UnityAction cancelEvent = null, string yes = null, string no = null, string cancel = null, string headerText = "", string sfx = "") {
        // Without a panel in the scene the request is dropped silently. Example: Show("Quit?",
        // null, onYes) gives a YES button running onYes and hides NO and CANCEL.
        if (Instance() != null)
		{
			Instance().Display(message, sprite, yesEvent, noEvent, cancelEvent, yes, no, cancel, headerText, sfx);
		}
    }

    /// <summary>
    /// Puts a tour arrow on the spawner's button; the arrow is its child, so it hides with it.
    /// </summary>
    public ArrowPopup SpawnArrow(ArrowSpawner spawner) {
        ArrowPopup arrow = Instantiate(arrowPrefab, spawner.transform);
        arrow.Load(spawner);
        return arrow;
    }

    public void DestroyArrow(ArrowPopup arrow) {
        // The spawner forgets its arrow so it can spawn another one later.
        if (arrow.arrowSpawner != null && arrow.arrowSpawner.arrowPopup == arrow)
            arrow.arrowSpawner.arrowPopup = null;
        // Unity defers Destroy to the end of the frame, so the arrow object still exists for the
        // rest of this frame.
        Destroy(arrow.gameObject);
    }

    /// <summary>
    /// False when no panel is in the scene; otherwise reports whether the panel object is active in
    /// the hierarchy, the same test Display uses to decide whether to queue.
    /// </summary>
    public static bool IsActive() {
        if (Instance() != null) {
	        return Instance().modalPanelObject.activeInHierarchy;
        } else {
            return false;
        }
    }

    // Make sure the instance is always cleaned up.
    void OnDestroy() {
        _instance = null;
    }

    void Awake () {
        // The list must exist before ClosePanel runs, because ClosePanel reads its Count; the
        // panel therefore starts hidden with an empty queue.
        pendingMessages = new List<MessageModel>();
        ClosePanel();
     }

    void LateUpdate() {
        // LateUpdate runs after every Update, so an Escape press that opened the dialog in this
        // frame would otherwise close it at once. Escape closes without running any button action,
        // and the next queued dialog then appears.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (Time.frameCount != shownAtFrame)
            {
                ClosePanel();
            }
        }
    }

    void ClosePanel() {
        // Hiding must come first: Display queues while the panel is active, so the request below
        // would go back into the list instead of being shown.
        modalPanelObject.SetActive(false); //Deactivates ModalPanel.
        image.sprite = null;
        if (pendingMessages.Count > 0) {
            // Oldest request first; Remove finds the first equal element, which is this one at
            // index 0.
            MessageModel message = pendingMessages[0];
            pendingMessages.Remove(message);
            Display(message.message, message.sprite, message.yesEvent, message.noEvent, message.cancelEvent, message.yes, message.no, message.cancel, message.headerText, message.sfx);
        }
    }

    /// <summary>
    /// Holds every Display argument of a request made while the panel was open, so ClosePanel can
    /// replay it with the same values.
    /// </summary>
    public struct MessageModel {
        public string message;
        public Sprite sprite;
        public UnityEngine.Events.UnityAction yesEvent;
        public UnityEngine.Events.UnityAction noEvent;
        public UnityEngine.Events.UnityAction cancelEvent;
        public string yes;
        public string no;
        public string cancel;
        public string headerText;
        public string sfx;

        public MessageModel(string message, Sprite sprite = null, UnityEngine.Events.UnityAction yesEvent = null, UnityEngine.Events.UnityAction noEvent = null, UnityEngine.Events.UnityAction cancelEvent = null, string yes = null, string no = null, string cancel = null, string headerText = "", string sfx = "") {
            this.message = message;
            this.sprite = sprite;
            this.yesEvent = yesEvent;
            this.noEvent = noEvent;
            this.cancelEvent = cancelEvent;
            this.yes = yes;
            this.no = no;
            this.cancel = cancel;
            this.headerText = headerText;
            this.sfx = sfx;
        }

    }

    /// <summary>
    /// Runs the top and bottom shine sweeps together for a panel of the given height.
    /// </summary>
    private void PlayShineTween(float height) {
        PlayShineTweenTop(height);
        PlayShineTweenBottom(height);
    }

    private void PlayShineTweenTop(float height) {

        // Killing earlier tweens on the shine lets a new call restart the sweep rather than run
        // alongside an old one.
        Go.killAllTweensWithTarget(shineTopTransform);

        // Top sweep: x goes from -240 to 240 over 1.5 s at half the height (height 100 gives y
        // 50), while spinning 900 degrees, two and a half turns.
        float posY = height / 2f;
        shineTopTransform.anchoredPosition = new Vector2(-240, posY);
        shineTopTransform.localScale = Vector3.zero;
        Tween shineTranslateTween = new Tween(shineTopTransform, 1.5f, new TweenConfig().vector2Prop("anchoredPosition", new Vector2(240, posY)).setEaseType(EaseType.QuadInOut));
        // Scale grows from 0 to 0.4 during the first second; the shrink inserted at 1 s takes 0.5
        // s, so it reaches 0 as the 1.5 s move ends.
        Tween shineScaleAppear = new Tween(shineTopTransform, 1f, new TweenConfig().scale(0.4f));
        Tween shineScaleDisappear = new Tween(shineTopTransform, 0.5f, new TweenConfig().scale(0));
        Tween shineRotationTween = new Tween(shineTopTransform, 1.5f, new TweenConfig().localEulerAngles(Vector3.forward * 900f).setEaseType(EaseType.QuadInOut));

        TweenFlow flow = new TweenFlow();

        flow.autoRemoveOnComplete = true;
        flow.insert(0, shineTranslateTween)
            .insert(0, shineRotationTween)
            .insert(0, shineScaleAppear)
            .insert(1, shineScaleDisappear);

        flow.play();
    }

    private void PlayShineTweenBottom(float height) {

        Go.killAllTweensWithTarget(shineBottomTransform);

        // Mirror of the top sweep: right to left, opposite spin, 5 units above the lower edge
        // (height 100 gives y -45).
        float posY = -(height / 2f) + 5f;
        shineBottomTransform.anchoredPosition = new Vector2(240, posY);
        shineBottomTransform.localScale = Vector3.zero;
        Tween shineTranslateTween = new Tween(shineBottomTransform, 1.5f, new TweenConfig().vector2Prop("anchoredPosition", new Vector2(-240, posY)).setEaseType(EaseType.QuadInOut));
        Tween shineScaleAppear = new Tween(shineBottomTransform, 1f, new TweenConfig().scale(0.4f));
        Tween shineScaleDisappear = new Tween(shineBottomTransform, 0.5f, new TweenConfig().scale(0));
        Tween shineRotationTween = new Tween(shineBottomTransform, 1.5f, new TweenConfig().localEulerAngles(Vector3.forward * -900f).setEaseType(EaseType.QuadInOut));

        TweenFlow flow = new TweenFlow();

        flow.autoRemoveOnComplete = true;
        flow.insert(0, shineTranslateTween)
            .insert(0, shineRotationTween)
            .insert(0, shineScaleAppear)
            .insert(1, shineScaleDisappear);

        flow.play();
    }

    public void Display(string messageText, Sprite sprite = null, UnityEngine.Events.UnityAction yesEvent = null, UnityEngine.Events.UnityAction noEvent = null, UnityEngine.Events.UnityAction cancelEvent = null, string yes = null, string no = null, string cancel = null, string headerText = "", string sfx = "") {

        // While a dialog is open the request is only stored; its sound plays later, when
        // ClosePanel displays it.
        if (modalPanelObject.activeInHierarchy) {
            MessageModel message = new MessageModel(messageText, sprite, yesEvent, noEvent, cancelEvent, yes, no, cancel, headerText, sfx);
            pendingMessages.Add(message);
        } else {
            if (sfx != string.Empty) {
                MasterAudio.PlaySound(sfx);
            }

            RectTransform panelTransform = imagePanel.GetComponent<RectTransform>();
            // Pops the panel in: its scale grows from zero to the current size over 0.5 s, and
            // BackOut easing overshoots slightly before settling.
            panelTransform.scaleFrom(0.5f, Vector3.zero, false).easeType = EaseType.BackOut;
            
            // Base height 100 grows by the image's height when a sprite is shown; e.g. a 200-high
            // image gives a panel 300 high, with the width unchanged.
            float height = 100f;

            if (sprite != null) {
                image.gameObject.SetActive(true);
                image.sprite = sprite;
                height += image.GetComponent<RectTransform>().sizeDelta.y;
            } else {
                image.sprite = null;
                image.gameObject.SetActive(false);
            }

            imagePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(imagePanel.GetComponent<RectTransform>().sizeDelta.x, height);

            modalPanelObject.SetActive(true);
            // Moving to the end of the parent's children draws the panel above its siblings.
            this.transform.SetAsLastSibling();

            this.header.text = headerText;
            this.question.text = messageText;

            // A button shows if it has an action or a label. A label alone gives a button that
            // only closes; an action without a label uses yesDefault. With no buttons at all, only
            // Escape closes the dialog.
            if (yesEvent != null || yes != null) {
                string yesText = yesDefault;
                if (yes != null) {
                    yesText = yes;
                }
                EnableButton(yesButton, true, yesText, yesEvent);
            } else {
                EnableButton(yesButton, false);
            }

            if (noEvent != null || no != null) {
                string noText = noDefault;
                if (no != null) {
                    noText = no;
                }
                EnableButton(noButton, true, noText, noEvent);
            } else {
                EnableButton(noButton, false);
            }

            if (cancelEvent != null || cancel != null) {
                string cancelText = cancelDefault;
                if (cancel != null) {
                    cancelText = cancel;
                }
                EnableButton(cancelButton, true, cancelText, cancelEvent);
            } else {
                EnableButton(cancelButton, false);
            }

            // Read by LateUpdate's Escape check.
            shownAtFrame = Time.frameCount;
        }
    }

    /// <summary>
    /// Old listeners are removed, then ClosePanel is added first, so on click the panel hides, and
    /// may show the next queued dialog, before actionEvent runs. If actionEvent calls Show and
    /// nothing was queued, its dialog displays at once; otherwise it joins the queue. Hidden
    /// buttons still keep the ClosePanel listener.
    /// </summary>
    void EnableButton(Button button, bool enable, string text = null, UnityEngine.Events.UnityAction actionEvent = null) {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(ClosePanel);

        button.gameObject.SetActive(enable);

        if (enable && text != null) {
            // The label is the first Text under the button; a button without one is left as it is.
            Text buttonText = button.gameObject.GetComponentInChildren<Text>();
            if (buttonText != null)
                buttonText.text = text;
        }
        if (actionEvent != null) {
            button.onClick.AddListener(actionEvent);
        }
    }

    /// <summary>
    /// Unlike Display, the Choice overloads ignore the queue and replace whatever is on the panel.
    /// They play no sound or animation and leave the header, image and shownAtFrame as they were.
    /// Here the caller's action runs before ClosePanel.
    /// </summary>
    public void Choice(string question, UnityEngine.Events.UnityAction cancelEvent) {
        modalPanelObject.SetActive(true);
        cancelButton.onClick.RemoveAllListeners();
        cancelButton.onClick.AddListener(cancelEvent);
        cancelButton.onClick.AddListener(ClosePanel);
        this.question.text = question;
        yesButton.gameObject.SetActive(false);
        noButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(true);
    }

    public void Choice(string question, Sprite iconImage, UnityEngine.Events.UnityAction cancelEvent) {
        modalPanelObject.SetActive(true);
        cancelButton.onClick.RemoveAllListeners();
        cancelButton.onClick.AddListener(cancelEvent);
        cancelButton.onClick.AddListener(ClosePanel);
        this.question.text = question;
        yesButton.gameObject.SetActive(false);
        noButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Yes and no only; cancel is hidden.
    /// </summary>
    public void Choice(string question, UnityEngine.Events.UnityAction yesEvent, UnityEngine.Events.UnityAction noEvent) {
        modalPanelObject.SetActive(true);
        yesButton.onClick.RemoveAllListeners();
        yesButton.onClick.AddListener(yesEvent);
        yesButton.onClick.AddListener(ClosePanel);
        noButton.onClick.RemoveAllListeners();
        noButton.onClick.AddListener(noEvent);
        noButton.onClick.AddListener(ClosePanel);
        this.question.text = question;
        yesButton.gameObject.SetActive(true);
        noButton.gameObject.SetActive(true);
        cancelButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// All three buttons are shown, each running its action and then closing.
    /// </summary>
    public void Choice(string question, UnityEngine.Events.UnityAction yesEvent, UnityEngine.Events.UnityAction noEvent, UnityEngine.Events.UnityAction cancelEvent) {
        modalPanelObject.SetActive(true);
        yesButton.onClick.RemoveAllListeners();
        yesButton.onClick.AddListener(yesEvent);
        yesButton.onClick.AddListener(ClosePanel);
        noButton.onClick.RemoveAllListeners();
        noButton.onClick.AddListener(noEvent);
        noButton.onClick.AddListener(ClosePanel);
        cancelButton.onClick.RemoveAllListeners();
        cancelButton.onClick.AddListener(cancelEvent);
        cancelButton.onClick.AddListener(ClosePanel);
        this.question.text = question;
        yesButton.gameObject.SetActive(true);
        noButton.gameObject.SetActive(true);
        cancelButton.gameObject.SetActive(true);
    }

    public void Choice(string question, Sprite iconImage, UnityEngine.Events.UnityAction yesEvent, UnityEngine.Events.UnityAction noEvent) {
        modalPanelObject.SetActive(true);
        yesButton.onClick.RemoveAllListeners();
        yesButton.onClick.AddListener(yesEvent);
        yesButton.onClick.AddListener(ClosePanel);
        noButton.onClick.RemoveAllListeners();
        noButton.onClick.AddListener(noEvent);
        noButton.onClick.AddListener(ClosePanel);
        this.question.text = question;
        yesButton.gameObject.SetActive(true);
        noButton.gameObject.SetActive(true);
        cancelButton.gameObject.SetActive(false);
    }

    public void Choice(string question, Sprite iconImage, UnityEngine.Events.UnityAction yesEvent, UnityEngine.Events.UnityAction noEvent, UnityEngine.Events.UnityAction cancelEvent) {
        modalPanelObject.SetActive(true);
        yesButton.onClick.RemoveAllListeners();
        yesButton.onClick.AddListener(yesEvent);
        yesButton.onClick.AddListener(ClosePanel);
        noButton.onClick.RemoveAllListeners();
        noButton.onClick.AddListener(noEvent);
        noButton.onClick.AddListener(ClosePanel);
        cancelButton.onClick.RemoveAllListeners();
        cancelButton.onClick.AddListener(cancelEvent);
        cancelButton.onClick.AddListener(ClosePanel);
        this.question.text = question;
        yesButton.gameObject.SetActive(true);
        noButton.gameObject.SetActive(true);
        cancelButton.gameObject.SetActive(true);
    }
}
