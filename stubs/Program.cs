// Stand-in for the phone: starts the game and turns lines of standard input into touches, the back key and time passing.
//   tap [Y]       a touch at the screen's height Y in pixels, y up (left out: in the lower half)
//   click NAME    the interactable button NAME on screen, handed to its screen's OnButtonClicked as the editor's OnClick does
//   back          Android's back key
//   wait SECONDS  time passes
//   look          each text on screen, and each shown shape with its x, y and colour
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main ()
	{
		Start ();
		string strLine;
		while ((strLine = Console.ReadLine ()) != null && Command (strLine)) {
		}
	}

	// a new run of the app
	public static void Start ()
	{
		Engine.Reset ();
		Activity.Current = new Activity ();
		Application.LoadLevel ("Loading");
	}

	// runs one command for at least one frame; false once the app has quit
	public static bool Command (string strLine)
	{
		string[] strWords = strLine.Trim ().Split (' ', 2);
		string strArg = strWords.Length > 1 ? strWords [1] : "";
		int iFrames = 1;
		if (strWords [0] == "tap") {
			Input.mbTap = true;
			Input.mousePosition = new Vector3 (Screen.width / 2, strArg == "" ? Screen.height / 4 : float.Parse (strArg, CultureInfo.InvariantCulture), 0f);
		} else if (strWords [0] == "click") {
			Click (strArg);
		} else if (strWords [0] == "back") {
			Input.mbBack = true;
		} else if (strWords [0] == "wait") {
			iFrames = Math.Max (1, (int)Math.Round (float.Parse (strArg, CultureInfo.InvariantCulture) * 60f));
		} else if (strWords [0] == "look") {
			Look ();
		} else {
			Console.WriteLine ("commands: tap [Y], click NAME, back, wait SECONDS, look");
		}
		for (int i = 0; i < iFrames && !Application.mbQuit; i++) {
			Engine.Frame ();
		}
		return !Application.mbQuit;
	}

	// inside the camera's view
	static bool OnScreen (GameObject go)
	{
		return Math.Abs (go.transform.position.x) <= 3f && Math.Abs (go.transform.position.y) <= 5f;
	}

	static void Click (string strName)
	{
		GameObject goButton = Engine.Live ().FirstOrDefault (go => go.name == strName && go.GetComponent<Button> () != null && go.GetComponent<Button> ().interactable && OnScreen (go));
		if (goButton == null) {
			Console.WriteLine ("no button " + strName + " on screen");
			return;
		}
		// Every MonoBehaviour on the parent gets OnButtonClicked, while a Unity Button calls only
		// the listeners in its onClick.
		foreach (MonoBehaviour b in goButton.transform.parent.gameObject.mComponents.OfType<MonoBehaviour> ().ToList ()) {
			Engine.Send (b, "OnButtonClicked", goButton);
		}
	}

	static void Look ()
	{
		foreach (GameObject go in Engine.Live ().Where (OnScreen)) {
			Text text = go.GetComponent<Text> ();
			MeshRenderer shape = go.GetComponent<MeshRenderer> ();
			if (text != null && text.text != "") {
				Console.WriteLine ("text: " + text.text.Replace ("\n", " "));
			}
			if (shape != null && shape.enabled && go.GetComponent<BoxCollider> () != null) {
				Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "shape: {0} {1} {2:0.00} {3:0.00} {4}", go.tag == "Player" ? "player" : "falling",
					go.name.Replace ("(Clone)", ""), go.transform.position.x, go.transform.position.y, shape.material.color));
			}
		}
	}
}
