/*
 * Checks player creation through the host, and the capture scene's gestures in-process. Host runs
 * go from the main menu through the terms and the slot choice (ToCapture). Each feeds a generated
 * photo as the picked image through GAME_PICK_IMAGE, then reads the saved SaveSlot_N prefs entry
 * and the head images in the data folder; a null image stands for a cancelled pick. In-process
 * tests load the capture scene, set the same variable and clear it in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CreatePlayerTests
{
	// From the main menu's Create My Player through the terms, scrolled to the end, to the capture scene, with the
	// team at the carousel's centre (Talk 'N Text) chosen for slot 1.
	static readonly string[] ToCapture =
	{
		"tap 640 360", "tap 100 40", "drag 640 250 640 550", "tap 820 140",
		"tap 640 360", "frames 60", "click Canvas/Slots/Slot1", "tap 640 360", "frames 60",
		"tap 640 340", "click Canvas/ModalPanel/Dialog/Yes", "frames 60",
	};

	/// <summary>
	/// Runs the host with both the data folder and the image the picker returns. A null image makes
	/// the pick come back cancelled, as the cancel test shows.
	/// </summary>
	static string Picked(string image, string dataDir, params string[] commands)
	{
		return HostRun.Run(new Dictionary<string, string> { { "GAME_DATA_DIR", dataDir }, { "GAME_PICK_IMAGE", image } }, commands);
	}

	/// <summary>
	/// Writes a 64×48 PNG of one flat colour as face.png in dir and returns its path. Any decodable
	/// image serves.
	/// </summary>
	static string Photo(string dir)
	{
		var texture = new Texture2D(64, 48);
		var pixels = new Color[64 * 48];
		for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(0.8f, 0.6f, 0.4f, 1f);
		texture.SetPixels(pixels);
		string path = Path.Combine(dir, "face.png");
		File.WriteAllBytes(path, texture.EncodeToPNG());
		return path;
	}

	[Fact]
	public void CreatedPlayerIsSavedWithItsFacesAndOfferedInItsTeamsList()
	{
		string data = HostRun.NewDataDir();
		string[] create =
		{
			"click Canvas/Step2/LoadImage", "click Canvas/Step2/ImageOrCamera/Gallery", "frames 30",
			"click Canvas/Step2/CleanUp", "frames 30", "tap 520 260", "click Canvas/Step2/PictureSwapper/Eraser", "tap 520 260",
			"click Canvas/Step2/PictureSwapper/Save", "tap 640 360", "frames 60",
			"click Canvas/Step3/LoadImage", "click Canvas/Step3/ImageOrCamera/Gallery", "frames 30",
			"click Canvas/Step3/CleanUp", "frames 30", "click Canvas/Step3/PictureSwapper/Save", "tap 640 360", "frames 60",
			"click Canvas/Step4/SkinTone/Tones/SkinTone3", "click Canvas/Step4/BackHead/Heads/BackHead2", "click Canvas/Step4/Next", "frames 30",
			"click Canvas/Step5/Holder/Done", "show",
			"type Canvas/Step5/Holder/FirstName Juan", "type Canvas/Step5/Holder/LastName Cruz", "type Canvas/Step5/Holder/JerseyNumber 23",
			"click Canvas/Step5/Holder/Done", "frames 60", "show", "prefs", "click Canvas/Stage/Complete/MainMenu", "tap 640 360", "scene",
			"tap 640 360", "click Canvas/MainMenu/PlayMenu/Modes/SingleGame", "press VersusScreen.ShowVersusScreen False TalkNText Alaska",
			// Both portraits take the list's second card (a saved player is first), so the list shows the created one.
			"click Canvas/Versus/Player1", "tap 335 360", "click Canvas/Versus/Player2", "tap 335 360", "click Canvas/Versus/Player1", "show",
		};
		// The photo is written into the data folder itself. The host then goes through capture,
		// clean-up and erasing, the expression step, skin tone and back of head, naming, and back
		// to a single game's versus screen.
		string output = Picked(Photo(data), data, ToCapture.Concat(create).ToArray());
		string slot = Path.Combine(data, "PlayerHeads", "Heads", "Slot_1");

		// Pressing Done with the fields still empty asks for the name and number before anything
		// is saved.
		Assert.Contains("Canvas/ModalPanel/Dialog/Question: Enter your name and jersey number.", output);
		Assert.Contains("Canvas/Stage/Complete/Title: PLAYER CREATED!", output);
		// Only the text after the slot key is searched. The player is stored as a JSON string
		// inside the prefs JSON, which is why the quotes are escaped.
		string saved = output.Substring(output.IndexOf("\"SaveSlot_1\""));
		Assert.Contains("\\\"firstName\\\":\\\"Juan\\\",\\\"lastName\\\":\\\"Cruz\\\",\\\"team\\\":\\\"TalkNText\\\"", saved);
		// The number comes back as 23.0, so the saved form writes numbers as floating point.
		Assert.Contains("\\\"jerseyNumber\\\":23.0", saved);
		// SkinTone3 and BackHead2 are saved as the zero-based indices 2 and 1.
		Assert.Contains("\\\"materialIndex\\\":2.0,\\\"backFaceIndex\\\":1.0,\\\"hasData\\\":true", saved);
		Assert.Contains(Path.Combine(slot, "slot_1_expression.png"), saved);
		Assert.True(File.Exists(Path.Combine(slot, "slot_1.png")));
		Assert.True(File.Exists(Path.Combine(slot, "slot_1_expression.png")));
		Assert.Contains("scene: ScreenTest", output);
		Assert.Contains("Canvas/PlayerSelection/List/Players/PlayerRoster(Clone)/Details/Name: Juan Cruz (SF)", output);
	}

	[Fact]
	public void TeamDraggedToTheCentreIsChosenAndThePhotoFollowsADrag()
	{
		string data = HostRun.FreshGame();
		SceneManager.LoadScene("PlayerCreationCaptureMain");
		// The picker reads this variable in-process. It is cleared in finally so a failed assert
		// cannot leave a pick behind for later tests.
		System.Environment.SetEnvironmentVariable("GAME_PICK_IMAGE", Photo(data));
		try
		{
			// One logo to the right of Talk 'N Text is Purefoods; the photo is dragged 60 right and 40 down.
			foreach (string command in new[] { "frames 30", "drag 640 340 820 340", "tap 640 340", "tap 390 180", "click Canvas/Step2/LoadImage",
				"click Canvas/Step2/ImageOrCamera/Gallery", "frames 30", "drag 640 380 700 340" })
				Runner.Execute(command);
		}
		finally { System.Environment.SetEnvironmentVariable("GAME_PICK_IMAGE", null); }

		Assert.Equal(Teams.Purefoods, SaveCore.PlayerSaveData.CurrentSelectedTeam);
		// The drag of 60 right and 40 down moves the picture by 60 and -40 local units, one unit
		// per screen pixel.
		Assert.Equal(new Vector3(60, -40, 0), Runner.Find("Canvas/Step2/PictureSwapper/PictureHolder/Picture").transform.localPosition);
	}

	[Fact]
	public void PinchScalesThePhotoFromItsSizeWithinLimitsAndKeepsAFlip()
	{
		string data = HostRun.FreshGame();
		SceneManager.LoadScene("PlayerCreationCaptureMain");
		System.Environment.SetEnvironmentVariable("GAME_PICK_IMAGE", Photo(data));
		Transform picture;
		try
		{
			foreach (string command in new[] { "frames 30", "tap 640 340", "tap 390 180", "click Canvas/Step2/LoadImage",
				"click Canvas/Step2/ImageOrCamera/Gallery", "frames 30", "pinch 640 380 300 100" })
				Runner.Execute(command);
			picture = Runner.Find("Canvas/Step2/PictureSwapper/PictureHolder/Picture").transform;
			// After the shrinking pinch the scale is 0.5 on both axes.
			Assert.Equal(new Vector3(0.5f, 0.5f, 0), picture.localScale);
			Runner.Execute("click Canvas/Step2/PictureSwapper/Flip");
			// Flip negates x. The spreading pinch must then give (-2, 2), so scaling works from
			// the current size and keeps the flip's sign.
			Runner.Execute("pinch 640 380 100 400");
		}
		finally { System.Environment.SetEnvironmentVariable("GAME_PICK_IMAGE", null); }

		Assert.Equal(new Vector3(-2, 2, 0), picture.localScale);
	}

	[Fact]
	public void CancelledPickerLeavesTheUploadButtonAndNoFace()
	{
		string data = HostRun.NewDataDir();
		string output = Picked(null, data, ToCapture.Concat(new[] { "click Canvas/Step2/LoadImage", "click Canvas/Step2/ImageOrCamera/Gallery", "show" }).ToArray());
		// Only the output after the last cancel is checked, so earlier prints of the same controls
		// don't count.
		string shown = output.Substring(output.LastIndexOf("NativeToolkit PickImage: Cancelled"));

		Assert.Contains("Canvas/Step2/LoadImage/Text: UPLOAD PHOTO", shown);
		Assert.DoesNotContain("GALLERY", shown);
		Assert.DoesNotContain("CLEAN UP", shown);
		// With no head folder at all, the cancelled pick wrote nothing.
		Assert.False(Directory.Exists(Path.Combine(data, "PlayerHeads")));
	}

	[Fact]
	public void SlotPlayerGivenAnotherTeamKeepsItsFaces()
	{
		string data = HostRun.NewDataDir();
		string heads = Path.Combine(data, "PlayerHeads", "Heads", "Slot_2");
		// Backslashes become forward slashes, so the paths written into the prefs and those
		// asserted compare as the same text on every platform.
		string front = Path.Combine(heads, "slot_2.png").Replace("\\", "/"), expression = Path.Combine(heads, "slot_2_expression.png").Replace("\\", "/");
		// The {0} placeholder is replaced by hand below rather than through string.Format, whose
		// parsing would fail on the JSON's own braces.
		string head = "{\\\"HeadSprite2Path\\\":\\\"{0}\\\",\\\"offset\\\":{\\\"X\\\":0.3,\\\"Y\\\":0.4,\\\"Z\\\":0.4},\\\"offsetReversed\\\":{\\\"X\\\":-0.3,\\\"Y\\\":0.4,\\\"Z\\\":0.4}}";
		string player = "{\\\"currentIndex\\\":\\\"1000002\\\",\\\"firstName\\\":\\\"Ana\\\",\\\"lastName\\\":\\\"Reyes\\\",\\\"team\\\":\\\"Alaska\\\",\\\"position\\\":\\\"PointGuard\\\","
			+ "\\\"isStarter\\\":false,\\\"bodyFigureIndex\\\":0,\\\"teamID\\\":\\\"Alaska\\\",\\\"jerseyNumber\\\":7,\\\"portraitLocation\\\":null,"
			+ "\\\"fHead\\\":" + head.Replace("{0}", front) + ",\\\"eHead\\\":" + head.Replace("{0}", expression)
			+ ",\\\"materialIndex\\\":3,\\\"backFaceIndex\\\":2,\\\"hasData\\\":true,\\\"isCreatedPlayer\\\":true}";
		// The prefs have the terms agreed, slot 2 holding a created player of another team, and
		// that slot's item bought.
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"AgreedTermsAndCondition\": 1, \"SaveSlot_2\": \"" + player + "\","
			+ " \"SlotItemCollection\": \"{\\\"slotItems\\\":[{\\\"slotNumber\\\":2,\\\"isEquipped\\\":false,\\\"isBought\\\":true}]}\"}");
		Directory.CreateDirectory(heads);
		// Photo writes face.png, which is moved to become the front image and copied as the
		// expression image.
		Photo(heads);
		File.Move(Path.Combine(heads, "face.png"), front);
		File.Copy(front, expression);

		// The run taps the title, Create My Player and past the terms, picks slot 2, then confirms
		// the centre team with Yes and prints the prefs.
		string output = HostRun.Run(data, "tap 640 360", "tap 100 40", "tap 640 360", "frames 60", "click Canvas/Slots/Slot2", "frames 30",
			"tap 640 340", "click Canvas/ModalPanel/Dialog/Yes", "frames 30", "prefs");
		string saved = output.Substring(output.LastIndexOf("\"SaveSlot_2\""));

		Assert.Contains("\\\"lastName\\\":\\\"Reyes\\\",\\\"team\\\":\\\"TalkNText\\\"", saved);
		// Both team and teamID follow the new choice, and 7 written back as 7.0 shows the slot was
		// saved again.
		Assert.Contains("\\\"teamID\\\":\\\"TalkNText\\\",\\\"jerseyNumber\\\":7.0", saved);
		Assert.Contains(expression, saved);
		// The face paths and both indices survive the team change.
		Assert.Contains("\\\"materialIndex\\\":3.0,\\\"backFaceIndex\\\":2.0", saved);
	}
}
