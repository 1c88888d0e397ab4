using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the engine is static: one test at a time
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public partial class JobTests {

	// what the game prints while a is done
	static string Capture (Action a)
	{
		StringWriter writer = new StringWriter ();
		Console.SetOut (writer);
		a ();
		return writer.ToString ();
	}

	static string Run (params string[] strCommands)
	{
		return Capture (() => Array.ForEach (strCommands, s => Program.Command (s)));
	}

	static string[] Lines (string strOut, string strStart)
	{
		return strOut.Split (Environment.NewLine).Where (s => s.StartsWith (strStart)).ToArray ();
	}

	// a new run of the app, as on a phone where it never ran unless bFirst is false; the menu is on screen
	static string NewRun (bool bFirst = true)
	{
		if (bFirst) {
			File.Delete ("PlayerPrefs.txt");
		}
		Program.Start ();
		return Run ("wait 1");
	}

	// the round starts 0.4 s after Play, the HUD is on screen after 1 s
	static string Play ()
	{
		return Run ("click Play", "wait 1");
	}

	static GameObject[] Children (string strParent)
	{
		return GameObject.Find (strParent).transform.Cast<Transform> ().Select (t => t.gameObject).ToArray ();
	}

	// once the round's first pair falls, puts the player's circle in the lane of the falling circle (bMatch) or of the falling square,
	// then waits for the pair to meet the player
	static string Meet (bool bMatch)
	{
		Run ("wait 0.8");
		float fFalling = Children ("ObstacleManager(Clone)").First (go => go.name == "Circle(Clone)" && go.active).transform.position.x;
		float fPlayer = Children ("Player(Clone)").First (go => go.name == "Circle(Clone)").transform.position.x;
		return Run (Math.Sign (fFalling) == Math.Sign (fPlayer) == bMatch ? "wait 0" : "tap", "wait 2.2");
	}

	[Fact]
	public void StartOpensTheMenuOnAFittedBackground ()
	{
		string strOut = NewRun () + Run ("look");

		Assert.Contains ("text: Swap It", Lines (strOut, "text:"));
		Assert.Equal (new[] { 0, 1, 5 }, new[] { "HighScore", "Sound", "RateCount" }.Select (PlayerPrefs.GetInt));
		ColorSelection colors = Camera.main.GetComponent<ColorSelection> ();
		SpriteRenderer bgLeft = GameObject.Find ("BgLeft").GetComponent<SpriteRenderer> ();
		Assert.Equal (colors._LeftColor, bgLeft.color);
		Assert.Contains (bgLeft.sprite, colors._sprBgImg);
		Assert.Equal (-1.5f, bgLeft.transform.position.x, 3);
		Assert.Equal (3f, bgLeft.transform.localScale.x, 3);
	}
}
