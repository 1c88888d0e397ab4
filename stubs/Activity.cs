// Stand-in for the game's Android activity (UnityPlayer.currentActivity). Ads, analytics, share, rate, more games and the
// leaderboard screen are not rebuilt: a line for each call. The Google Play leaderboard keeps its scores in memory and answers
// through Interactor.InteractionCallback, as UnitySendMessage does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Activity : AndroidJavaObject {

	public static Activity Current;

	public string _strPlayer = "You";
	public Dictionary<string, int> _dictScores = new Dictionary<string, int> ();

	// args: the activity, the call's name, its id and its value
	public override void CallStatic (string strMethod, params object[] args)
	{
		// strMethod is ignored here; Unity's AndroidJavaObject calls the Java static method of
		// that name.
		string strName = (string)args [1];
		Console.WriteLine ("activity: " + string.Join (",", args.Skip (1).Where (o => o != null)));

		int iBest;
		_dictScores.TryGetValue (_strPlayer, out iBest);

		if (strName == "Leaderboard Score") {
			_dictScores [_strPlayer] = Math.Max (iBest, int.Parse ((string)args [3]));
		} else if (strName == "Get World Top Score") {
			KeyValuePair<string, int> top = _dictScores.OrderByDescending (p => p.Value).First ();
			Answer ("TOPSCORE," + top.Value + "," + top.Key);
		} else if (strName == "Get Player Global Rank") {
			Answer ("PLAYERRANK," + (1 + _dictScores.Values.Count (i => i > iBest)) + "," + iBest);
		}
	}

	void Answer (string strVal)
	{
		GameObject.Find ("Interactor").GetComponent<Interactor> ().InteractionCallback ("LEADERBOARD," + strVal);
	}
}
