// The Create My Player scenes: CreateMyPlayer (slots), PlayerCreationCaptureMain (team, head shot),
// PlayerCreationCaptureExpression (expression shot), PlayerPersonalizeView (skin, back of head, name and
// number, stage, completion); and, for the hub, the terms popup that leads in and the skin box.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Resources paths are numbered from 1, so Skins/Skin1 to Skin4 and Heads/BackHead1 to
	/// BackHead3.
	/// </summary>
	const int SkinCount = 4, BackHeadCount = 3;

	/// <summary>The hub's way in: a "Create My Player" button on the main menu opening the terms popup
	/// (call after MainMenu), and the skin box that the saved players' data reads.</summary>
	static void DisclaimerSet(Transform canvas)
	{
		// The hub builds the skin box too, because saved players' data reads from it.
		SkinsSet();
		// Transform.Find searches only direct children, so MainMenu must already be under canvas.
		Transform menu = canvas.Find("MainMenu");
		var popup = Build.Panel("Disclaimer", canvas, 0, 0, Screen.width, Screen.height).AddComponent<DisclaimerPopUpController>();
		// The logo label is put on the main menu at y 250.
		popup.QUAVITIALogo = Build.Label("Logo", menu, "QUAVITIA").gameObject;
		popup.QUAVITIALogo.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 250);
		// The button sits at the bottom left of the menu and opens the popup.
		var open = Build.Button("CreateMyPlayer", menu, -540, -320, 200, 60);
		open.onClick.AddListener(popup.Show);
		Build.Label("Text", open.transform, "CREATE MY PLAYER");

		popup.BlackBG = Build.Panel("BlackBG", popup.transform, 0, 0, Screen.width, Screen.height);
		popup.BlackBG.AddComponent<Image>();
		popup.Holder = Build.Panel("Holder", popup.transform, 0, 0, 900, 560);
		popup.Holder.AddComponent<Image>();
		Build.Label("Header", popup.Holder.transform, "TERMS AND CONDITIONS").rectTransform.anchoredPosition = new Vector2(0, 240);
		// The terms scroll in their view; dragged to the end, the scrollbar's value falls to 0.
		var terms = Build.Panel("Terms", popup.Holder.transform, -20, 30, 820, 380).AddComponent<ScrollRect>();
		terms.gameObject.AddComponent<Image>();
		terms.gameObject.AddComponent<Mask>();
		// Only vertical scrolling is allowed.
		terms.horizontal = false;
		// The 700-high content sits in a 380-high view, offset down by 160, so the terms overflow
		// and need scrolling.
		terms.content = (RectTransform)Build.Panel("Content", terms.transform, 0, -160, 820, 700).transform;
		Build.Label("Text", terms.content, "Your photo stays on this device and is used only for your player's face.").rectTransform.anchoredPosition = new Vector2(0, 320);
		popup.DisclaimerScrollbar = Build.Panel("Scrollbar", popup.Holder.transform, 430, 0, 20, 400).AddComponent<Scrollbar>();
		// The scrollbar starts at 1, the top. Its changes go to OnDisclaimerScrollbarValueChange.
		popup.DisclaimerScrollbar.value = 1;
		popup.DisclaimerScrollbar.onValueChanged.AddListener(popup.OnDisclaimerScrollbarValueChange);
		terms.verticalScrollbar = popup.DisclaimerScrollbar;
		popup.AgreeAndContinueButton = Build.Button("AgreeAndContinue", popup.Holder.transform, 180, -220, 300, 80);
		// Agree starts non-interactable, and its text is at half alpha.
		popup.AgreeAndContinueButton.interactable = false;
		popup.AgreeAndContinueButton.onClick.AddListener(popup.AgreeAndContinueButtonOnClick);
		// After the agree handler runs, Show is called on the popup again.
		popup.AgreeAndContinueButton.onClick.AddListener(popup.Show);
		popup.AgreeAndContinueText = Build.Label("Text", popup.AgreeAndContinueButton.transform, "AGREE AND CONTINUE");
		popup.AgreeAndContinueText.color = new Color(1f, 1f, 1f, 0.5f);
		var cancel = Build.Button("Cancel", popup.Holder.transform, -180, -220, 300, 80);
		cancel.onClick.AddListener(popup.CancelButtonOnClick);
		Build.Label("Text", cancel.transform, "CANCEL");
		// Only Holder and BlackBG are hidden. The popup's own object stays active, so Show can be
		// called on it.
		popup.Holder.SetActive(false);
		popup.BlackBG.SetActive(false);
	}

	/// <summary>The skin box: the created players' skin materials (in the skin-tone buttons' order, which
	/// the saved materialIndex indexes) and the back-of-head sprites (backFaceIndex).</summary>
	static BodyMaterialsCollectionBox SkinsSet()
	{
		// Resources.Load gives null for an asset it cannot find, which would leave that entry
		// empty.
		var box = Build.Node("BodyMaterialsCollectionBox").AddComponent<BodyMaterialsCollectionBox>();
		box.bodyMaterials = new Material[SkinCount];
		for (int i = 0; i < SkinCount; i++) box.bodyMaterials[i] = Resources.Load<Material>("Skins/Skin" + (i + 1));
		box.backSprites = new Sprite[BackHeadCount];
		for (int i = 0; i < BackHeadCount; i++) box.backSprites[i] = Resources.Load<Sprite>("Heads/BackHead" + (i + 1));
		return box;
	}

	/// <summary>
	/// This scene uses the perspective camera.
	/// </summary>
	static void CreateMyPlayer()
	{
		MainCamera(false);
		SkinsSet();
		// The creation's audio, kept until the completion screen's Main Menu.
		Build.Node("MasterAudio").AddComponent<BELNERENMasterAudioManager>();
		Build.Node("PlaylistController").AddComponent<BELNERENPlaylistControllerManager>();
		var canvas = Build.Canvas("Canvas").transform;
		TextTween();
		// Moving a slot's player to another team saves it again through the face editor's controller.
		Build.Node("FacePersonalizeController").AddComponent<FacePersonalizeController>().teams = new List<TeamPlayerData>();

		var manager = Build.Node("CreateMyPlayerButtonsManager").AddComponent<CreateMyPlayerButtonsManager>();
		// The headline holder sits at y 250 above the slots.
		manager.TextHolder = TextHolder("TextHolder", canvas, 0, 250, 900, 50);
		manager.slotsHolder = Build.Panel("Slots", canvas, 0, -20, 900, 300);
		// The two open slots (PlayerSaveData's slot list opens the first two).
		manager.slotButtons = new GameObject[2];
		for (int i = 0; i < manager.slotButtons.Length; i++)
		{
			// Slot numbers are 1-based. The copy gives each lambda its own number instead of the
			// loop variable.
			int slot = i + 1;
			// The formula i * 360 - 180 puts the two 300-wide slots at -180 and 180.
			var button = Build.Button("Slot" + slot, manager.slotsHolder.transform, i * 360 - 180, 0, 300, 300);
			button.gameObject.AddComponent<CMPSlotStatus>().SlotNumber = slot;
			// The team image does not catch raycasts, so a tap on it reaches the slot button under
			// it.
			Build.Panel("Team", button.transform, 0, 30, 150, 150).AddComponent<Image>().raycastTarget = false;
			Build.Label("Text", button.transform, "SLOT " + slot).rectTransform.anchoredPosition = new Vector2(0, -110);
			button.onClick.AddListener(() => manager.SelectSlot(slot));
			manager.slotButtons[i] = button.gameObject;
		}
		manager.teamSelection = Build.Panel("TeamSelection", canvas, 0, 0, Screen.width, Screen.height);
		TeamCarousel(manager.teamSelection.transform);
		var back = Build.Button("Back", manager.teamSelection.transform, -560, 300, 120, 60);
		// Back returns from the team carousel to the slot list.
		back.onClick.AddListener(manager.ShowMyPlayerSlots);
		Build.Label("Text", back.transform, "BACK");
		// Hidden until a slot with a player is picked, so the carousel lays itself out when first shown.
		manager.teamSelection.SetActive(false);
		ModalPanelSet(canvas);
	}

	/// <summary>What both capture scenes set up first: the orthographic camera, the canvas, the headline animator and
	/// the step dots.</summary>
	static Transform CaptureSet(out CMPTextTweenController tween, out CMPStepByStepIndicator indicator)
	{
		// Both capture scenes use the orthographic, pixel-sized camera.
		MainCamera(true);
		var canvas = Build.Canvas("Canvas").transform;
		// The returned animator and step dots are handed on to the step manager and to PhotoStep.
		tween = TextTween();
		indicator = StepIndicator(canvas);
		return canvas;
	}

	static void PlayerCreationCaptureMain()
	{
		var canvas = CaptureSet(out CMPTextTweenController tween, out CMPStepByStepIndicator indicator);

		// Step 1 holds the team carousel and step 2 the head shot. Both are full-screen panels on
		// the one canvas.
		var step = Build.Node("CMPStep1and2Manager").AddComponent<CMPStep1and2Manager>();
		step.cmpTextTweenController = tween;
		step.Step1 = Build.Panel("Step1", canvas, 0, 0, Screen.width, Screen.height);
		step.Step1TextHolder = TextHolder("TextHolder", step.Step1.transform, 0, 220, 900, 50);
		TeamCarousel(step.Step1.transform);
		step.Step2 = Build.Panel("Step2", canvas, 0, 0, Screen.width, Screen.height);
		step.Step2TextHolder = TextHolder("TextHolder", step.Step2.transform, 0, 220, 900, 40);
		// The two hint lines sit low on the screen, at y -270 and -310.
		step.Step2TextHolder2 = HintHolder("TextHolder2", step.Step2.transform, -270);
		step.Step2TextHolder3 = HintHolder("TextHolder3", step.Step2.transform, -310);
		// The main shot clears the slot. A pick calls AddNormalFace, and Clean Up calls
		// CleaningFace.
		var photo = PhotoStep(step.Step2.transform, tween, indicator, true, step.AddNormalFace, step.CleaningFace);
		// The picture manager also gets a link back to this step manager.
		photo.pictureManager.cMPStep1and2Manager = step;
		step.PictureSwapper = photo.pictureSwapper;
		// The step's proceed button is the Clean Up button that PhotoStep made.
		step.ProceedButton = photo.anchoredButtonController.maskButton;
		// Step 2 starts hidden, so the scene opens on step 1.
		step.Step2.SetActive(false);
		var back = Build.Button("Back", canvas, -560, 300, 120, 60);
		back.onClick.AddListener(step.BackButton);
		Build.Label("Text", back.transform, "BACK");
		ModalPanelSet(canvas);
	}

	static void PlayerCreationCaptureExpression()
	{
		var canvas = CaptureSet(out CMPTextTweenController tween, out CMPStepByStepIndicator indicator);

		var step = Build.Node("CMPStep3Manager").AddComponent<CMPStep3Manager>();
		step.cmpTextTweenController = tween;
		step.Step3 = Build.Panel("Step3", canvas, 0, 0, Screen.width, Screen.height);
		step.TextHolder1 = TextHolder("TextHolder", step.Step3.transform, 0, 220, 900, 40);
		step.TextHolder2 = HintHolder("TextHolder2", step.Step3.transform, -270);
		step.TextHolder3 = HintHolder("TextHolder3", step.Step3.transform, -310);
		// Passing false keeps the main picture, as the comment in PhotoStep says.
		var photo = PhotoStep(step.Step3.transform, tween, indicator, false, step.AddNormalFace, step.CleaningFace);
		step.PictureSwapper = photo.pictureSwapper;
		step.ProceedButton = photo.anchoredButtonController.maskButton;
		// Skip sits bottom right and calls the capture's OnSkipClick.
		var skip = Build.Button("Skip", step.Step3.transform, 520, -300, 160, 60);
		skip.onClick.AddListener(photo.OnSkipClick);
		Build.Label("Text", skip.transform, "SKIP");
		var back = Build.Button("Back", canvas, -560, 300, 120, 60);
		back.onClick.AddListener(step.BackButton);
		Build.Label("Text", back.transform, "BACK");
		ModalPanelSet(canvas);
	}

	static void PlayerPersonalizeView()
	{
		var camera = MainCamera(false);
		// The camera is moved off the screen-centre position MainCamera gave it and looks at the
		// avatar from 4 units back and 1.2 up.
		camera.transform.position = new Vector3(0f, 1.2f, -4f);
		var box = SkinsSet();
		var canvas = Build.Canvas("Canvas").transform;
		StepIndicator(canvas);

		// The preview avatar: Avatar/FaceRoot/Head/Face, turned by the AvatarCustomizer on its root.
		var avatar = Build.Node("Avatar");
		// The customizer gets its parts: face swapper, body type, and the jersey painter with the
		// body renderer as its skin.
		var customizer = avatar.AddComponent<AvatarCustomizer>();
		var face = customizer.faceSwapper = Face(avatar);
		var body = customizer.bodyTypeModifier = avatar.AddComponent<BodyTypeModifier>();
		body.bodyRenderer = Build.Node("Body", avatar.transform).AddComponent<SkinnedMeshRenderer>();
		// The body and jersey are separate skinned renderers, both children of Avatar.
		body.jerseyRenderer = Build.Node("Jersey", avatar.transform).AddComponent<SkinnedMeshRenderer>();
		customizer.jerseyModifier = Jersey(avatar, body.jerseyRenderer);
		customizer.jerseyModifier.skinRenderer = body.bodyRenderer;

		// The skin tones pick the body material before the controller first dresses the avatar.
		var skins = Build.Node("CMPSkinToneManager").AddComponent<CMPSkinToneManager>();
		skins.SkinTones = new Sprite[SkinCount];
		for (int i = 0; i < SkinCount; i++) skins.SkinTones[i] = Resources.Load<Sprite>("Skins/SkinTone" + (i + 1));
		// The tone buttons and the saved materials use the same array, so a tone's index is also
		// the index in the box's material list.
		skins.SkinToneMaterial = box.bodyMaterials;
		skins.playerBody = body.bodyRenderer;
		skins.PlayerAvatar = avatar;
		// The tone button prefab is 60 by 60, the same as the tone grid's cells.
		skins.SkinTonePrefab = Engine.CreatePrefab("SkinTone");
		skins.SkinTonePrefab.AddComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
		skins.SkinTonePrefab.AddComponent<Image>();
		skins.SkinTonePrefab.AddComponent<Button>();
		var controller = Build.Node("FacePersonalizeController").AddComponent<FacePersonalizeController>();
		controller.avatarCustomizer = customizer;
		controller.faceSwapper = face;
		controller.faceSprite = Build.Node("FacePreview").AddComponent<SpriteRenderer>();
		controller.teams = new List<TeamPlayerData>();
		// The player starts with empty names, small forward, height 70, and all eight ratings at
		// 5.
		controller.firstName = controller.lastName = string.Empty;
		controller.position = BasketballPosition.SmallForward;
		controller.height = 70;
		controller.speed = controller.dunk = controller.threePoints = controller.pass = 5f;
		controller.dribble = controller.steal = controller.block = controller.rebound = 5f;

		// Step 4: skin tone and back of the head, two panels that slide in.
		var steps = Build.Node("CMPStep4and5Manager").AddComponent<CMPStep4and5Manager>();
		steps.step4 = Build.Panel("Step4", canvas, 0, 0, Screen.width, Screen.height);
		var tween = steps.step4.AddComponent<CMPSkinToneAndBackHeadTweenController>();
		// The two holders sit on the left at y ±100, skin tone above and back of the head below.
		tween.SkinToneHolder = Build.Panel("SkinTone", steps.step4.transform, -380, 100, 420, 160);
		tween.BackHeadHolder = Build.Panel("BackHead", steps.step4.transform, -380, -100, 420, 160);
		tween.SkinToneHolder.AddComponent<Image>();
		tween.BackHeadHolder.AddComponent<Image>();
		Build.Label("SkinTone Info", tween.SkinToneHolder.transform, "SKIN TONE").rectTransform.anchoredPosition = new Vector2(0, 55);
		Build.Label("BackHead Info", tween.BackHeadHolder.transform, "BACK OF THE HEAD").rectTransform.anchoredPosition = new Vector2(0, 55);
		tween.SkinToneContent = Build.Panel("Tones", tween.SkinToneHolder.transform, 0, -20, 300, 60);
		tween.BackHeadContent = Build.Panel("Heads", tween.BackHeadHolder.transform, 0, -20, 300, 60);
		// The tone manager puts its buttons in the grid content of the skin-tone holder.
		skins.SkinToneParent = tween.SkinToneContent;
		var tones = tween.SkinToneContent.AddComponent<GridLayoutGroup>();
		tones.cellSize = new Vector2(60, 60);
		// The formula i * 80 - 80 puts the three back-of-head buttons at -80, 0 and 80.
		for (int i = 0; i < BackHeadCount; i++)
		{
			// The copy gives each lambda its own index, so the buttons pass 0, 1 and 2 and not 3.
			int index = i;
			var head = Build.Button("BackHead" + (i + 1), tween.BackHeadContent.transform, i * 80 - 80, 0, 60, 60);
			head.GetComponent<Image>().sprite = box.backSprites[i];
			head.onClick.AddListener(() => steps.SelectBackHead(index));
		}
		var next = Build.Button("Next", steps.step4.transform, 480, -300, 200, 70);
		// Next calls Proceed on the step manager.
		next.onClick.AddListener(steps.Proceed);
		Build.Label("Text", next.transform, "NEXT");

		// Step 5: name and number; Done saves the slot and shows the stage.
		steps.step5 = Build.Panel("Step5", canvas, 0, 0, Screen.width, Screen.height);
		var input = steps.step5.AddComponent<CMPInputTweetController>();
		input.holder = Build.Panel("Holder", steps.step5.transform, 0, 0, 600, 400);
		// The first name, last name and jersey number fields are stacked at y 120, 40 and -40.
		input.firstNameInput = NameField("FirstName", input.holder.transform, 120);
		input.lastNameInput = NameField("LastName", input.holder.transform, 40);
		input.jerseyNumberInput = NameField("JerseyNumber", input.holder.transform, -40);
		var done = Build.Button("Done", input.holder.transform, 0, -150, 200, 70);
		// Done calls Done on the input controller.
		done.onClick.AddListener(input.Done);
		Build.Label("Text", done.transform, "DONE");
		// Step 5 and its holder both start hidden.
		input.holder.SetActive(false);
		steps.step5.SetActive(false);
		// The stage is built on the canvas and handed to the input controller.
		input.stage = Stage(canvas);
		// The modal panel is built last, after the stage, so it comes after it among the canvas
		// children.
		ModalPanelSet(canvas);
	}

	/// <summary>The stage with the player's home and away jerseys, and the completion screen over it.</summary>
	static GameObject Stage(Transform canvas)
	{
		var stage = Build.Panel("Stage", canvas, 0, 0, Screen.width, Screen.height);
		// The stage manager gets the team logo and two jersey renderers, one for home and one for
		// away.
		var manager = stage.AddComponent<CMPStageManager>();
		manager.StageTeamLogo = Build.Node("StageTeamLogo", stage.transform).AddComponent<SpriteRenderer>();
		manager.PlayerJersey = Build.Node("PlayerJersey", stage.transform).AddComponent<MeshRenderer>();
		manager.PlayerJersey2 = Build.Node("PlayerJersey2", stage.transform).AddComponent<MeshRenderer>();
		// Each jersey painter sits on its own jersey and paints only that renderer.
		manager.jerseyModifier = Jersey(manager.PlayerJersey.gameObject, manager.PlayerJersey);
		manager.jerseyModifier2 = Jersey(manager.PlayerJersey2.gameObject, manager.PlayerJersey2);

		// The completion screen fills the stage, so it is shown whenever the stage is.
		var complete = Build.Panel("Complete", stage.transform, 0, 0, Screen.width, Screen.height).AddComponent<BELNERENCompleteButtonsManager>();
		Build.Label("Title", complete.transform, "PLAYER CREATED!").rectTransform.anchoredPosition = new Vector2(0, 200);
		complete.FBInfo = Build.Panel("FBInfo", complete.transform, 0, -60, 400, 60);
		complete.belnerenFacebookController = complete.FBInfo.AddComponent<BELNERENFacebookController>();
		complete.belnerenFacebookController.infoText = Build.Label("Text", complete.FBInfo.transform);
		// Share gets no listener here, only its object, which is kept on the completion manager.
		complete.ShareButton = Build.Button("Share", complete.transform, -160, -200, 260, 80).gameObject;
		Build.Label("Text", complete.ShareButton.transform, "SHARE");
		var main = Build.Button("MainMenu", complete.transform, 160, -200, 260, 80);
		// Main Menu calls ContinueButton.
		main.onClick.AddListener(complete.ContinueButton);
		Build.Label("Text", main.transform, "MAIN MENU");
		complete.MainMenuButton = main.gameObject;
		// The white box is built last, so it is drawn over everything else on the completion
		// screen.
		complete.WhiteBox = Build.Panel("WhiteBox", complete.transform, 0, 0, Screen.width, Screen.height).AddComponent<Image>();
		// The stage starts hidden.
		stage.SetActive(false);
		return stage;
	}

	/// <summary>The photo step of a capture scene: upload (gallery or camera), the photo editor with its
	/// mask painter, clean-up and save. Returns the capture, which holds the parts the step manager shows.</summary>
	static TakeScreenShot PhotoStep(Transform step, CMPTextTweenController tween, CMPStepByStepIndicator indicator, bool clearsSlot, UnityAction addFace, UnityAction cleaning)
	{
		// The capture object is built first and collects the parts made below. The step managers
		// read the picture swapper and the Clean Up button from it.
		var capture = Build.Node("TakeScreenShot").AddComponent<TakeScreenShot>();
		// The main shot clears the slot's old pictures; the expression shot keeps the main one.
		capture.hasLayout = clearsSlot;
		var pictures = capture.pictureManager = Build.Node("PictureManager").AddComponent<PictureManager>();
		// Both events are created new. A picked image calls addFace, and nothing listens for a
		// cancelled pick.
		pictures.onPickedImage = new UnityEvent();
		pictures.onPickedImage.AddListener(addFace);
		pictures.onPickImageCancelled = new UnityEvent();
		pictures.LoadImageButton = Build.Button("LoadImage", step, 0, -180, 300, 70);
		// UPLOAD PHOTO calls OnClickShotSelection. The gallery and camera choice below sits just
		// above it and starts hidden.
		pictures.LoadImageButton.onClick.AddListener(pictures.OnClickShotSelection);
		Build.Label("Text", pictures.LoadImageButton.transform, "UPLOAD PHOTO");
		var choice = Build.Node("ImageCameraSelection").AddComponent<ImageCameraSelectionController>();
		choice.holder = Build.Panel("ImageOrCamera", step, 0, -100, 500, 100);
		var gallery = Build.Button("Gallery", choice.holder.transform, -130, 0, 220, 80);
		gallery.onClick.AddListener(pictures.OnPickImagePress);
		Build.Label("Text", gallery.transform, "GALLERY");
		var shot = Build.Button("Camera", choice.holder.transform, 130, 0, 220, 80);
		shot.onClick.AddListener(pictures.OnCameraPress);
		Build.Label("Text", shot.transform, "CAMERA");
		choice.holder.SetActive(false);

		// The editor: the photo under the yellow circle, its mirror outside it, and the mask painter over it.
		var swapper = capture.pictureSwapper = Build.Panel("PictureSwapper", step, 0, 20, 640, 420);
		capture.pictureMaskImage = Build.Panel("PictureMask", swapper.transform, 0, 0, 300, 300).AddComponent<Image>();
		capture.pictureMaskImage.gameObject.AddComponent<Mask>();
		// The mask image and the resize image start disabled.
		capture.pictureMaskImage.enabled = false;
		var mirror = Build.Panel("MirrorPhoto", swapper.transform).AddComponent<RawImage>();
		mirror.raycastTarget = false;
		pictures.mirrorRawImage = mirror;
		// The holder and the picture are 300 by 300. The face mask below has the same size and a
		// radius of 100.
		var holder = capture.pictureHolder = Build.Panel("PictureHolder", swapper.transform, 0, 0, 300, 300).AddComponent<Image>();
		var picture = capture.picture = Build.Panel("Picture", holder.transform, 0, 0, 300, 300).AddComponent<Image>();
		picture.raycastTarget = false;
		// The photo, as a raw image, is a child of the picture, so the picture's moves, scales and
		// turns carry the photo with them. The mirror copies the photo's transform.
		pictures.rawImage = Build.Panel("Photo", picture.transform).AddComponent<RawImage>();
		pictures.rawImage.raycastTarget = false;
		mirror.gameObject.AddComponent<MirrorPictureController>().toMirror = pictures.rawImage.transform;
		capture.pictureResize = Build.Panel("PictureResize", swapper.transform, 0, 0, 384, 216).AddComponent<Image>();
		capture.pictureResize.enabled = false;

		var buttons = capture.anchoredButtonController = holder.gameObject.AddComponent<AnchoredButtonController>();
		buttons.pictureHolder = holder.gameObject;
		buttons.picture = picture.transform;
		buttons.loadImageButton = pictures.LoadImageButton.gameObject;
		buttons.stepHolder = indicator.gameObject;
		var handles = new Transform[4];
		// The handles sit on the edges of the 300-wide circle: left, right, top, bottom. This
		// order must match the stretch and release arrays below.
		Vector2[] at = { new Vector2(-150, 0), new Vector2(150, 0), new Vector2(0, 150), new Vector2(0, -150) };
		for (int i = 0; i < 4; i++) handles[i] = Build.Panel("Handle" + i, holder.transform, at[i].x, at[i].y, 30, 30).transform;
		buttons.scaleXLeftButton = handles[0].gameObject; buttons.scaleXRightButton = handles[1].gameObject;
		buttons.scaleYUp = handles[2].gameObject; buttons.scaleYDown = handles[3].gameObject;

		var mask = capture.faceMask = Build.Panel("FaceMask", holder.transform, 0, 0, 300, 300).AddComponent<FaceMask>();
		mask.gameObject.AddComponent<Image>();
		// The mask's Mask component and the FaceMask itself both start disabled. Clean Up's
		// EnablePaint comes later.
		mask.gameObject.AddComponent<Mask>().enabled = false;
		mask.enabled = false;
		mask.radius = 100;
		mask.isDraw = true;
		mask.pictureHolder = (RectTransform)holder.transform;
		mask.takeScreenShot = capture;
		mask.anchordButtonController = buttons;
		mask.mirrorPicture = mirror.gameObject;
		mask.touchIndicator = Build.Panel("TouchIndicator", mask.transform).GetComponent<RectTransform>();
		mask.touchIndicator.gameObject.AddComponent<Image>().raycastTarget = false;
		mask.touchIndicator.gameObject.SetActive(false);
		mask.avatar = Build.Node("GuideAvatar");
		// The guide avatar carries its own jersey painter and starts hidden.
		Jersey(mask.avatar, Build.Node("Jersey", mask.avatar.transform).AddComponent<MeshRenderer>());
		mask.avatar.SetActive(false);
		var draw = Build.Button("Draw", swapper.transform, -420, 40, 140, 70);
		draw.onClick.AddListener(mask.EnableDrawing);
		Build.Label("Text", draw.transform, "DRAW");
		var eraser = Build.Button("Eraser", swapper.transform, -420, -50, 140, 70);
		eraser.onClick.AddListener(mask.EnableEraser);
		Build.Label("Text", eraser.transform, "ERASE");
		mask.DrawImage = draw.GetComponent<Image>();
		mask.EraserImage = eraser.GetComponent<Image>();
		buttons.drawPencil = draw.gameObject;
		buttons.eraser = eraser.gameObject;
		// The mask is saved before the high-resolution shot is taken.
		var save = Build.Button("Save", swapper.transform, 420, -50, 140, 70);
		save.onClick.AddListener(mask.Save);
		save.onClick.AddListener(capture.TakeHiResShot);
		Build.Label("Text", save.transform, "SAVE");
		// The Save object is kept on both the mask and the button controller.
		mask.saveButton = buttons.saveButton = save.gameObject;
		var flip = Build.Button("Flip", swapper.transform, 420, 40, 140, 70);
		flip.onClick.AddListener(() => buttons.FilpImage(picture.transform));
		Build.Label("Text", flip.transform, "FLIP");
		buttons.flipButton = flip.gameObject;

		// The photo is dragged, turned and pinched; Clean Up stops that and starts the mask painter.
		var touch = Build.Node("ScreenTouchController", step).AddComponent<FacePersonalization.ScreenTouchController>();
		touch.cmpTextTweenController = tween;
		touch.picture = picture.transform;
		touch.circleOutlineObject = holder.transform;
		touch.buttonXLeft = handles[0]; touch.buttonXRight = handles[1];
		touch.buttonYUp = handles[2]; touch.buttonYDown = handles[3];
		// The stretched circle stays between 150 and 400 on each side.
		touch.minimumScaleSize = new Vector2(150, 150);
		touch.maximumScaleSize = new Vector2(400, 400);
		// Held, the side handles stretch the circle, + and - grow and shrink the photo, ROTATE turns it by a drag.
		touch.layermaskUI = 1 << LayerMask.NameToLayer("UI");
		touch.orthoZoomSpeed = 0.01f;   // scale gained per pixel of spread: a pinch from 100 to 200 pixels doubles the photo
		UnityAction[] stretch = { () => touch.EnableScaleXLeft(holder.transform), () => touch.EnableScaleXRight(holder.transform),
			() => touch.EnableScaleYUp(holder.transform), () => touch.EnableScaleYDown(holder.transform) };
		UnityAction[] release = { touch.DisableScaleXLeft, touch.DisableScaleXRight, touch.DisableScaleYUp, touch.DisableScaleYDown };
		for (int i = 0; i < 4; i++)
		{
			// Each handle gets an Image and moves to the last sibling. Otherwise the face mask,
			// added to the holder after the handles, would be drawn over them.
			handles[i].gameObject.AddComponent<Image>();
			handles[i].SetAsLastSibling();
			HeldControl(handles[i].gameObject, stretch[i], release[i]);
		}
		// The controls act only while held: press enables and release disables.
		buttons.scaleUp = HeldControl(Build.Button("ScaleUp", swapper.transform, -420, 130, 140, 70).gameObject, touch.EnableScaleUp, touch.DisableScaleUp);
		buttons.scaleDown = HeldControl(Build.Button("ScaleDown", swapper.transform, -420, -140, 140, 70).gameObject, touch.EnableScaleDown, touch.DisableScaleDown);
		buttons.rotateButton = HeldControl(Build.Button("Rotate", swapper.transform, 420, 130, 140, 70).gameObject, touch.EnableDragRotate, touch.DisableDragRotate);
		Build.Label("Text", buttons.scaleUp.transform, "+");
		Build.Label("Text", buttons.scaleDown.transform, "-");
		Build.Label("Text", buttons.rotateButton.transform, "ROTATE");
		// The order is stop dragging, start painting, then the step's cleaning callback.
		var proceed = Build.Button("CleanUp", step, 480, -180, 200, 70);
		proceed.onClick.AddListener(touch.StopDragging);
		proceed.onClick.AddListener(mask.EnablePaint);
		proceed.onClick.AddListener(cleaning);
		Build.Label("Text", proceed.transform, "CLEAN UP");
		buttons.maskButton = proceed.gameObject;
		// The editor and its buttons start hidden. They are not shown anywhere in this file.
		foreach (GameObject hidden in new[] { swapper, proceed.gameObject, draw.gameObject, eraser.gameObject, save.gameObject })
			hidden.SetActive(false);
		return capture;
	}

	/// <summary>The team carousel: one logo button per team, snapped to the one at the centre.</summary>
	static CMPSelectTeamContent TeamCarousel(Transform parent)
	{
		var teams = Build.Panel("Teams", parent, 0, -20, Screen.width, 300);
		var content = Build.Panel("Content", teams.transform, 0, 0, 200, 300);
		// Each grid cell is 180 by 300, the same as the team button prefab.
		content.AddComponent<GridLayoutGroup>().cellSize = new Vector2(180, 300);
		var carousel = teams.AddComponent<CMPSelectTeamContent>();
		carousel.screenContainer = content;
		// The centre is a zero-size point at the middle of the strip.
		carousel.center = Build.Panel("Center", teams.transform, 0, 0, 0, 0).transform;
		carousel.rotateSpeed = 0.2f;
		// Dragged, the scroll area moves the logos and turns them; let go, it snaps to the nearest.
		var scroll = teams.AddComponent<ScrollRect>();
		scroll.content = (RectTransform)content.transform;
		scroll.vertical = false;
		// The carousel gets the drag events through event triggers as well as the scroll rect.
		Build.On(teams, EventTriggerType.Drag, carousel.OnDrag);
		Build.On(teams, EventTriggerType.EndDrag, carousel.OnEndDrag);
		carousel.teamRosterPrefab = Engine.CreatePrefab("TeamButton");
		carousel.teamRosterPrefab.AddComponent<RectTransform>().sizeDelta = new Vector2(180, 300);
		carousel.teamRosterPrefab.AddComponent<Image>();
		carousel.teamRosterPrefab.AddComponent<Button>();
		return carousel;
	}

	/// <summary>A photo editor control that acts while held: on the UI layer, where a press starts no photo drag.</summary>
	static GameObject HeldControl(GameObject control, UnityAction down, UnityAction up)
	{
		// Being on the UI layer lets the touch controller's layer mask find the control.
		control.layer = LayerMask.NameToLayer("UI");
		// The 2D collider is sized from the control's rect, so the whole button is hit.
		control.AddComponent<BoxCollider2D>().size = ((RectTransform)control.transform).sizeDelta;
		Build.On(control, EventTriggerType.PointerDown, down);
		Build.On(control, EventTriggerType.PointerUp, up);
		return control;
	}

	static Camera MainCamera(bool orthographic)
	{
		var camera = Build.Node("Main Camera").AddComponent<Camera>();
		camera.gameObject.tag = "MainCamera";
		// World units are screen pixels and the screen's origin is world (0, 0), as the canvas and
		// TakeScreenShot's ReadPixels origin take them.
		camera.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -10f);
		// Half the screen height as the orthographic size makes one world unit one pixel: a
		// 720-high screen gives a size of 360.
		camera.orthographicSize = Screen.height / 2f;
		// Only the projection changes with the flag. Position and size are set the same way in
		// both cases.
		camera.orthographic = orthographic;
		return camera;
	}

	/// <summary>The headline animator and its one-letter template.</summary>
	static CMPTextTweenController TextTween()
	{
		var tween = Build.Node("CMPTextTweenController").AddComponent<CMPTextTweenController>();
		// Each scene gets its own letter template.
		tween.CharText = CharText();
		return tween;
	}

	static GameObject CharText()
	{
		GameObject letter = Engine.CreatePrefab("CharText");
		// Letters are 24 by 40 and do not catch raycasts.
		letter.AddComponent<RectTransform>().sizeDelta = new Vector2(24, 40);
		letter.AddComponent<Text>().raycastTarget = false;
		return letter;
	}

	/// <summary>A headline holder: one letter a grid cell.</summary>
	static GameObject TextHolder(string name, Transform parent, float x, float y, float width, float height)
	{
		var holder = Build.Panel(name, parent, x, y, width, height);
		// The cells are as wide as a letter, so a 900-wide holder fits 37 letters on a row.
		holder.AddComponent<GridLayoutGroup>().cellSize = new Vector2(24, height);
		return holder;
	}

	/// <summary>A hint holder with its own letter animator.</summary>
	static GameObject HintHolder(string name, Transform parent, float y)
	{
		var holder = TextHolder(name, parent, 0, y, 900, 30);
		// A hint holder has its own animator and letter template, separate from the headline's.
		holder.AddComponent<BELNERENTextTweenPrivateController>().CharText = CharText();
		return holder;
	}

	/// <summary>The five step dots and the "CHARACTER CREATION STEP n" label.</summary>
	static CMPStepByStepIndicator StepIndicator(Transform canvas)
	{
		var indicator = Build.Panel("StepIndicator", canvas, 0, 290, 400, 80).AddComponent<CMPStepByStepIndicator>();
		indicator.DotHolder = Build.Panel("Dots", indicator.transform, 0, 20, 250, 30);
		var grid = indicator.DotHolder.AddComponent<GridLayoutGroup>();
		grid.cellSize = new Vector2(30, 30);
		// The five cells of 30 with four gaps of 20 take 230, which fits in the 250-wide holder.
		grid.spacing = new Vector2(20, 0);
		// The indicator has five dots, one per creation step.
		indicator.Dots = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			indicator.Dots[i] = Build.Panel("Dot" + (i + 1), indicator.DotHolder.transform, 0, 0, 30, 30);
			indicator.Dots[i].AddComponent<Image>().raycastTarget = false;
		}
		indicator.txtCurrentStep = Build.Label("CurrentStep", indicator.transform);
		indicator.txtCurrentStep.rectTransform.anchoredPosition = new Vector2(0, -20);
		return indicator;
	}

	/// <summary>A jersey decal painter on owner, with the league's jersey fonts.</summary>
	static JerseyModifier Jersey(GameObject owner, Renderer jerseyRenderer)
	{
		// The painter is added to owner, and it paints jerseyRenderer, which may be on another
		// object.
		var jersey = owner.AddComponent<JerseyModifier>();
		jersey.jerseyRenderer = jerseyRenderer;
		jersey.numberFont = Resources.Load<Font>("Fonts/JerseyNumber");
		jersey.nameFont = Resources.Load<Font>("Fonts/JerseyName");
		return jersey;
	}

	static InputField NameField(string name, Transform parent, float y)
	{
		var field = Build.Panel(name, parent, 0, y, 400, 60).AddComponent<InputField>();
		// The placeholder label shows the field's name, e.g. "FirstName".
		Build.Label("Placeholder", field.transform, name);
		return field;
	}
}
