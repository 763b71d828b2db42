/*
 * Checks that debug-menu values survive a save and a restart, that the match reads them, and that
 * an upload sends them to a local HTTP listener. Tap coordinates follow the row layout in the
 * class summary.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

/// <summary>The match's debug menu through the host: the DEBUG button (top left) opens the panel, whose rows
/// sit at x 260-560 from y 565 down by 45 (row 2 off_timer, 6 shoot_display, 7 *shoot_difficulty, 9
/// *auto_release_error); LOAD (790,420), SAVE (990,420), UPLOAD (790,340), CLOSE (990,340).</summary>
public class DebugMenuTests
{
	[Fact]
	public void AShootDifficultySetAndSavedInTheMenuIsLoadedInTheNextRunAndReadByTheMatch()
	{
		string dataDir = HostRun.NewDataDir();
		// Row 7 sits at y 565 - 6×45 = 295, and x 335 is a quarter of the way along 260-560, which
		// sets *shoot_difficulty to 0.25. The tap at 990 420 is SAVE.
		string first = HostRun.Run(dataDir, HostRun.Match("frames 300", "tap 50 670", "show", "frames 90", "show",
			"tap 335 295", "type Canvas/DebugMenu/Panel/Name Tess Ter", "tap 990 420", "prefs"));
		// Splitting on the DEBUG button text puts each show's printout in its own piece: shown[1]
		// right after opening, shown[2] ninety frames later.
		string[] shown = first.Split("Canvas/DebugMenu/DebugButton/Text: DEBUG");
		// Open, the panel lists its rows and the match stands still.
		Assert.Contains("Canvas/DebugMenu/Panel/Content/slider_*shoot_difficulty/CaptionText: *shoot_difficulty", shown[1]);
		Assert.Contains("Canvas/DebugMenu/Panel/Content/toggle_disable_block/Label: disable_block", shown[1]);
		Assert.NotEqual("2:00", HostRun.Clock(shown[1]));
		Assert.Equal(HostRun.Clock(shown[1]), HostRun.Clock(shown[2]));
		Assert.Contains("\"*shoot_difficulty\": 0.25", first);
		Assert.Contains("\"tester_name\": \"Tess Ter\"", first);

		// The run opens the menu, taps LOAD, then row 6 at y 340 (shoot_display), then CLOSE. The
		// display must show the loaded 25.00 and no panel rows.
		string second = HostRun.Run(dataDir, HostRun.Match("tap 50 670", "tap 790 420", "tap 410 340", "tap 990 340", "frames 60", "show"));
		Assert.Contains("DIFF 25.00 settings", second);
		Assert.DoesNotContain("Canvas/DebugMenu/Panel/", second);
	}

	[Fact]
	public async Task UploadSendsTheTestersNameAndValuesToTheServerTheSettingPointsAt()
	{
		// Port 0 lets the system pick a free port, and the probe is stopped so that HttpListener
		// can bind to that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		using var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();

		// The wait starts before the run, so the request cannot arrive unobserved.
		Task<HttpListenerContext> upload = listener.GetContextAsync();
		// The x of 485 on row 9 (y 205) is three quarters along the row, which gives 0.75. The tap
		// at 790 340 is UPLOAD.
		HostRun.Run(new Dictionary<string, string> { { "GAME_DATA_DIR", HostRun.NewDataDir() }, { "GAME_HOST_OVERRIDE", "testserver.example=127.0.0.1:" + port } },
			HostRun.Match("tap 50 670", "tap 335 295", "tap 485 205", "type Canvas/DebugMenu/Panel/Name Tess Ter", "tap 790 340", "frames 900"));
		HttpListenerRequest request = (await upload.WaitAsync(TimeSpan.FromSeconds(5))).Request;

		Assert.Equal("/kitchenchallengeapi/api/player/select_query", request.Url.AbsolutePath);
		string sql = request.QueryString["sql"];
		Assert.Contains("'Tess Ter',NOW(),0.25,0.75)", sql);
		Assert.Contains("shoot_difficulty = 0.25, auto_release_error = 0.75", sql);
	}
}
