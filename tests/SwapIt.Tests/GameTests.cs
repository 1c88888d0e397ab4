/*
 * Drives the game as standard input would, through Program.Command, and checks both the lines it
 * prints (text:, shape:, sound:, music:, activity:) and the live engine state. Each test begins
 * with NewRun, which starts a new app and lets the menu settle, and most then call Play and
 * sometimes Meet to stage a catch or a crash. Capture sends Console output to a fresh writer, so
 * each Run returns only what its own commands printed. The engine, Console and the saved prefs
 * file are shared, so tests cannot run in parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the engine is static: one test at a time
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	// what the game prints while a is done
	static string Capture (Action a)
	{
		StringWriter writer = new StringWriter ();
		// Console stays on this writer after the call returns, until the next Capture replaces it.
		Console.SetOut (writer);
		a ();
		return writer.ToString ();
	}

	static string Run (params string[] strCommands)
	{
		// The bool from Command is dropped here, so later commands still run after a quit;
		// BackKeyOnTheMenuQuits reads it directly instead.
		return Capture (() => Array.ForEach (strCommands, s => Program.Command (s)));
	}

	static string[] Lines (string strOut, string strStart)
	{
		// Keeps the matching lines in printed order, which the banner test relies on.
		return strOut.Split (Environment.NewLine).Where (s => s.StartsWith (strStart)).ToArray ();
	}

	// a new run of the app, as on a phone where it never ran unless bFirst is false; the menu is on screen
	static string NewRun (bool bFirst = true)
	{
		// With bFirst false the file from the previous run is kept, which is how
		// SoundSwitchesAndIsKeptAcrossRuns sees the sound setting survive.
		if (bFirst) {
			File.Delete ("PlayerPrefs.txt");
		}
		Program.Start ();
		// One second is 60 frames, since Command turns seconds into frames at 60 per second.
		return Run ("wait 1");
	}

	// the round starts 0.4 s after Play, the HUD is on screen after 1 s
	static string Play ()
	{
		return Run ("click Play", "wait 1");
	}

	static GameObject[] Children (string strParent)
	{
		// Lists only direct children, and throws if no live object has the name.
		return GameObject.Find (strParent).transform.Cast<Transform> ().Select (t => t.gameObject).ToArray ();
	}

	// once the round's first pair falls, puts the player's circle in the lane of the falling circle (bMatch) or of the falling square,
	// then waits for the pair to meet the player
	static string Meet (bool bMatch)
	{
		Run ("wait 0.8");
		// Only active shapes count, so the circle of the pair now falling is found, not a hidden
		// one.
		float fFalling = Children ("ObstacleManager(Clone)").First (go => go.name == "Circle(Clone)" && go.active).transform.position.x;
		float fPlayer = Children ("Player(Clone)").First (go => go.name == "Circle(Clone)").transform.position.x;
		// The lanes sit at x -1.5 and 1.5. For example, a falling circle at -1.5 and the player's
		// circle at 1.5 give unequal signs, so the comparison is false. For bMatch true, false ==
		// true is false, so a tap swaps lanes. "wait 0" still runs one frame.
		return Run (Math.Sign (fFalling) == Math.Sign (fPlayer) == bMatch ? "wait 0" : "tap", "wait 2.2");
	}

	[Fact]
	public void StartOpensTheMenuOnAFittedBackground ()
	{
		string strOut = NewRun () + Run ("look");

		Assert.Contains ("text: Swap It", Lines (strOut, "text:"));
		// A fresh run reads HighScore 0, Sound 1 and RateCount 5.
		Assert.Equal (new[] { 0, 1, 5 }, new[] { "HighScore", "Sound", "RateCount" }.Select (PlayerPrefs.GetInt));
		ColorSelection colors = Camera.main.GetComponent<ColorSelection> ();
		SpriteRenderer bgLeft = GameObject.Find ("BgLeft").GetComponent<SpriteRenderer> ();
		Assert.Equal (colors._LeftColor, bgLeft.color);
		Assert.Contains (bgLeft.sprite, colors._sprBgImg);
		// These are the stub's 3:4 values scaled by 0.8: -1.875 × 0.8 = -1.5 and 3.75 × 0.8 = 3.
		Assert.Equal (-1.5f, bgLeft.transform.position.x, 3);
		Assert.Equal (3f, bgLeft.transform.localScale.x, 3);
	}

	[Fact]
	public void SoundSwitchesAndIsKeptAcrossRuns ()
	{
		NewRun ();
		// The SoundOn button turns the sound off, so the music pauses.
		Assert.Contains ("music: paused", Run ("click SoundOn"));

		string strOut = NewRun (false);
		Assert.Contains ("music: paused", strOut);
		// With sound off, a button click plays no click sound.
		Assert.DoesNotContain ("sound:", strOut + Run ("click Rate"));
		Assert.Contains ("music: on", Run ("click SoundOff"));
	}

	[Fact]
	public void MenuLinksReachTheAndroidSide ()
	{
		NewRun ();
		string[] strCalls = Lines (Run ("click MoreGames", "click LeaderBoard", "click Rate"), "activity:");

		// The leaderboard call carries no id, so only its name is printed.
		Assert.Equal (new[] { "activity: More Games,1", "activity: Show Leaderboard", "activity: Rate,1" }, strCalls);
	}

	[Fact]
	public void PlayOpensTheHUDAndStartsPairsOfShapes ()
	{
		NewRun ();
		Play ();
		GameObject[] goPlayer = Children ("Player(Clone)");
		// Which shape takes the left lane varies, so the positions are sorted before they are
		// compared.
		Assert.Equal (new[] { -1.5f, 1.5f }, goPlayer.Select (go => go.transform.position.x).OrderBy (x => x));
		// With a best of 0, only the first two skins are open (see
		// SkinsOpenWithTheBestScoreAndNeverMatch).
		Assert.All (goPlayer, go => Assert.Contains (go.GetComponent<MeshRenderer> ().material.mainTexture.name, new[] { "Shape0", "Shape1" }));

		float[] fInstructionY = Enumerable.Range (0, 3).Select (i => {
			Run ("wait 0.1");
			return GameObject.Find ("Instruction").transform.localPosition.y;
		}).ToArray ();
		// Three samples taken 0.1 s apart differ only if the instruction is moving.
		Assert.True (fInstructionY.Distinct ().Count () > 1);
		Assert.Contains ("text: 0", Lines (Run ("look"), "text:"));
		Run ("wait 0.4");
		// About 1.7 s after Play, only the first pair is falling.
		Assert.Equal (2, Children ("ObstacleManager(Clone)").Count (go => go.active));

		Run ("wait 1.5");
		Assert.Null (GameObject.Find ("Instruction"));
		GameObject[] goFalling = Children ("ObstacleManager(Clone)").Where (go => go.active).ToArray ();
		// By 3.2 s the instructions are gone and a second pair has joined the first.
		Assert.Equal (4, goFalling.Length);
		// each falling shape wears the colour of the player's shape in its lane, so it stands out from that half
		Assert.All (goFalling, go => Assert.Equal (goPlayer.First (p => p.transform.position.x == go.transform.position.x).GetComponent<MeshRenderer> ().material.color, go.GetComponent<MeshRenderer> ().material.color));
	}

	[Fact]
	public void TapSwapsLanesAndColoursBelowTheTopQuarter ()
	{
		NewRun ();
		Play ();
		GameObject goCircle = Children ("Player(Clone)") [0];
		GameObject goSquare = Children ("Player(Clone)") [1];
		float fX = goCircle.transform.position.x;
		Color colorSquare = goSquare.GetComponent<MeshRenderer> ().material.color;

		// The test expects a tap at Y 700 to do nothing and a tap at Y 500 to swap.
		Assert.DoesNotContain ("sound: Swap", Run ("tap 700", "wait 0.5"));
		Assert.Equal (fX, goCircle.transform.position.x);

		Assert.Contains ("sound: Swap", Run ("tap 500", "wait 0.5"));
		Assert.Equal (-fX, goCircle.transform.position.x, 3);
		Assert.Equal (fX, goSquare.transform.position.x, 3);
		// The colour follows the lane, so after the swap the circle wears the colour the square
		// had there.
		Assert.Equal (colorSquare, goCircle.GetComponent<MeshRenderer> ().material.color);
	}

	[Fact]
	public void TwinsAreCollectedAndTheFallGrowsFaster ()
	{
		NewRun ();
		Play ();
		string strOut = Meet (true);
		// The blast pieces take the skin texture of the caught shape.
		Assert.StartsWith ("Shape", Children ("Blast(Clone)") [0].GetComponent<MeshRenderer> ().material.mainTexture.name);
		strOut += Run ("look");

		// Each shape of the pair plays one Collect sound.
		Assert.Equal (2, Lines (strOut, "sound: Collect").Length);
		Assert.Contains ("text: 1", Lines (strOut, "text:"));
		Assert.Equal (-6.2f, Physics.gravity.y, 3);
	}

	[Fact]
	public void CrashOpensTheGameOverScreenWithTheLeaderboard ()
	{
		NewRun ();
		Play ();
		string strOut = Meet (false);
		Assert.Contains ("sound: Hit", strOut);
		// Right after the hit the game runs slowed; by 3 s later it is back at full speed.
		Assert.Equal (0.1f, Time.timeScale);

		strOut += Run ("wait 3", "look");
		Assert.Equal (1f, Time.timeScale);
		// The stub leaderboard holds only the player's 0, so no score beats it: the rank is 1 and
		// the top name is the player's own.
		Assert.Equal (new[] { "text: Your Score  0", "text: Your Best  0", "text: Your Rank  1", "text: World's Best  0", "text: (You)" }, Lines (strOut, "text:"));
		Assert.Contains ("activity: Leaderboard Score,1,0", strOut);
		Assert.Contains ("Msg Show Interestitial", strOut);
		Assert.Empty (Children ("Player(Clone)"));
	}

	[Fact]
	public void PauseHoldsTheRoundUntilResumeRestartOrHome ()
	{
		NewRun ();
		Play ();
		Run ("wait 1");
		Assert.DoesNotContain ("shape:", Run ("click Pause", "wait 1", "look"));
		Transform falling = Children ("ObstacleManager(Clone)").First (go => go.active).transform;
		float fY = falling.position.y;
		Run ("wait 1");
		// While paused, the falling shape stays at the same y.
		Assert.Equal (fY, falling.position.y);

		Assert.Contains ("shape: player", Run ("click Resume", "wait 1", "look"));
		Assert.True (falling.position.y < fY);

		GameObject goPlayer = GameObject.Find ("Player(Clone)");
		Run ("click Pause", "wait 1", "click Restart", "wait 1");
		Assert.True (goPlayer == null);
		Assert.NotNull (GameObject.Find ("Player(Clone)"));

		// The first back pauses the round and the second goes home; each screen reports itself to
		// analytics.
		string strOut = Run ("back", "wait 1", "back", "wait 1");
		Assert.Contains ("activity: Google Analytics,0,Pause", strOut);
		Assert.Contains ("activity: Google Analytics,0,MainMenu", strOut);
		Assert.Null (GameObject.Find ("Player(Clone)"));
	}

	[Fact]
	public void GameOverLeadsToShareShapesRestartAndHome ()
	{
		NewRun ();
		Play ();
		Meet (false);
		Run ("wait 3");
		Assert.Contains ("activity: Share,1,I had Scored:0.Can u Beat my score?", Run ("click Share"));
		Assert.Contains ("activity: Google Analytics,0,ShapeSelect", Run ("click ShapeSelect", "wait 1.5"));
		Assert.Contains ("activity: Google Analytics,0,GameOver", Run ("click Back", "wait 1.5"));

		Run ("click Restart", "wait 1");
		Assert.Equal (2, Children ("Player(Clone)").Length);
		Meet (false);
		// Back on the game-over screen starts a new round, as Restart does.
		Run ("wait 3", "back", "wait 1");
		Assert.Equal (2, Children ("Player(Clone)").Length);
		Meet (false);
		Assert.Contains ("activity: Google Analytics,0,MainMenu", Run ("wait 3", "click Home", "wait 1"));
		Assert.Null (GameObject.Find ("Player(Clone)"));
	}

	[Fact]
	public void BannerShowsOnPauseAndGameOverAndEachScreenReportsItsName ()
	{
		string strOut = NewRun () + Play () + Run ("click Pause", "wait 1", "click Home", "wait 1") + Play () + Meet (false) + Run ("wait 3", "click ShapeSelect", "wait 1");

		// Pause and game over show the top banner, and every other screen hides it, each before
		// its analytics name.
		Assert.Equal (new[] { "Hide Banner", "MainMenu", "Hide Banner", "GamePlay", "Show Banner Top", "Pause", "Hide Banner", "MainMenu",
			"Hide Banner", "GamePlay", "Show Banner Top", "GameOver", "Hide Banner", "ShapeSelect" },
			Lines (strOut, "activity:").Where (s => s.Contains ("Banner") || s.Contains ("Analytics")).Select (s => s.Replace ("activity: Google Analytics,0,", "").Replace ("activity: ", "")));
	}

	[Fact]
	public void BackKeyOnTheMenuQuits ()
	{
		NewRun ();
		Assert.True (Program.Command ("wait 0.1"));
		// Back on the menu quits the app, so Command returns false.
		Assert.False (Program.Command ("back"));
	}

	// the rules the game rests on

	[Fact]
	public void SkinsOpenWithTheBestScoreAndNeverMatch ()
	{
		NewRun ();
		ColorSelection colors = Camera.main.GetComponent<ColorSelection> ();
		// Each pair is a best score and the number of skins it opens: 29 opens 2, 30 opens 3, and
		// so on up to 200, which opens 7.
		foreach ((int iBest, int iSkins) in new[] { (29, 2), (30, 3), (60, 4), (100, 5), (150, 6), (200, 7) }) {
			PlayerPrefs.SetInt ("HighScore", iBest);
			// 200 draws per best make it very likely that every open skin turns up. Within each
			// draw, the circle and the square must differ.
			string[] strSkins = Enumerable.Range (0, 200).SelectMany (i => {
				colors.SetBgColor ();
				Assert.NotEqual (colors._matCircle.mainTexture, colors._matSquare.mainTexture);
				return new[] { colors._matCircle.mainTexture.name, colors._matSquare.mainTexture.name };
			}).Distinct ().OrderBy (s => s).ToArray ();
			Assert.Equal (Enumerable.Range (0, iSkins).Select (i => "Shape" + i), strSkins);
		}
	}

	[Fact]
	public void InterstitialReachesThePhoneOncePerTimer ()
	{
		NewRun ();
		Play ();
		// The name is matched as the game spells it.
		Func<string, int> shown = strOut => Lines (strOut, "activity: Show Interestitial").Length;

		// The interstitial shows at most once per timer: a pause shortly after one shown, even
		// after 28 s, gets none.
		Assert.Equal (0, shown (Run ("click Pause", "wait 20")));
		Assert.Equal (1, shown (Run ("click Resume", "wait 1", "click Pause", "wait 1")));
		Assert.Equal (0, shown (Run ("click Resume", "wait 1", "click Pause", "wait 28")));
		Assert.Equal (1, shown (Run ("click Resume", "wait 1", "click Pause")));
	}

	[Fact]
	public void GameOverPicksThePopUpKeepsTheBestAndReadsTheLeaderboard ()
	{
		File.Delete ("PlayerPrefs.txt");
		Program.Start ();
		// Prefs are set before the first frame, so the menu starts from these values and not from
		// the defaults.
		foreach ((string strKey, int iVal) in new[] { ("FirstTime", 1), ("Sound", 1), ("HighScore", 20), ("RateCount", 10) }) {
			PlayerPrefs.SetInt (strKey, iVal);
		}
		// A rival entry of 99 in the stub leaderboard makes the player's rank 2 and puts the
		// rival's name, shortened by the game, under World's Best.
		Activity.Current._dictScores ["SwapItChampion2026"] = 99;
		Run ("wait 1");
		Play ();
		string strOut = Meet (false) + Run ("wait 3", "look");

		Assert.Contains ("activity: Rate,0", strOut);
		// A RateCount of 10 triggers the rate pop-up and resets the count to 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("RateCount"));
		// The stored best of 20 is what gets submitted, not the round's 0.
		Assert.Contains ("activity: Leaderboard Score,1,20", strOut);
		Assert.Equal (new[] { "text: Your Score  0", "text: Your Best  20", "text: Your Rank  2", "text: World's Best  99", "text: (SwapItChampion...)" }, Lines (strOut, "text:"));

		GameOver gameOver = GameObject.Find ("GameOver(Clone)").GetComponent<GameOver> ();
		Assert.Contains ("activity: Share,0,My Best Score:21.Can u Beat my score?", Capture (() => gameOver.SetScore (42)));
		// A later, lower score leaves the stored best unchanged.
		gameOver.SetScore (10);
		Assert.Equal (21, PlayerPrefs.GetInt ("HighScore"));
		Assert.Equal ("Your Best \n21", gameOver._goTextArray [1].GetComponent<UnityEngine.UI.Text> ().text);
	}

	[Fact]
	public void LeftScreenButtonsNoLongerAnswer ()
	{
		NewRun ();
		// Each click runs a frame, so the second click finds the Play button already gone.
		string strOut = Run ("click Play", "click Play", "wait 1");

		Assert.Contains ("no button Play on screen", strOut);
		Assert.Single (Lines (strOut, "activity: Google Analytics,0,GamePlay"));
	}

	[Fact]
	public void FallStopsSpeedingUpAtGravityNine ()
	{
		NewRun ();
		Play ();
		Player player = GameObject.Find ("Player(Clone)").GetComponent<Player> ();
		// Forty one-point scores are far more than enough to reach the cap, so the gravity ends at
		// -9.
		for (int i = 0; i < 40; i++) {
			player.SetScore (1);
		}

		Assert.Equal (-9f, Physics.gravity.y);
	}
}
