/*
 * Runs the main menu. It seeds default preferences on first launch, colors its buttons and text
 * from the camera's ColorSelection, and routes each button by its GameObject name. Sound is stored
 * as an int preference, 1 for on and 0 for off. SetSound mirrors it by showing only one of the two
 * sound buttons and starting or stopping background music. Play switches the UI to the gameplay
 * HUD at once and starts the game through the gameplay handler 0.4 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public GameObject[] _goButtonArray;
	public GameObject[] _goTextArray;

	public GameObject _goSoundOn;
	public GameObject _goSoundOff;

	void Start () {
		Interactor.CallStaticFun ("Hide Banner");

		_goTextArray [0].GetComponent<Text> ().text = "Swap It";
		SetButtonColor ();

		// GetInt returns 0 for a missing key, so a fresh install takes this branch once and then
		// sets FirstTime to 1 for later runs.
		if (PlayerPrefs.GetInt ("FirstTime") != 1) {
			PlayerPrefs.SetInt ("HighScore", 0);
			PlayerPrefs.SetInt ("FirstTime", 1);
			PlayerPrefs.SetInt ("Sound", 1);
			PlayerPrefs.SetInt ("RateCount", 5);
		}

		SetSound ();

		Interactor.CallStaticFun ("Google Analytics,0,MainMenu");
	}

	public void OnButtonClicked(GameObject goButton)
	{

		string strButtonName = goButton.name;

		Debug.Log ("===Button Clicked Name == " + strButtonName);

		if (strButtonName == "Play") {
			SoundHandler.Instance.PlayClick ();
			// The game load waits 0.4 s, while the HUD below is loaded right away.
			Invoke("PlayGame",0.4f);
			UIHandler.LoadElement ("GameplayHUD");
		} else if (strButtonName == "SoundOn") {
			PlayerPrefs.SetInt ("Sound", 0);
			SetSound ();
		} else if (strButtonName == "SoundOff") {
			PlayerPrefs.SetInt ("Sound", 1);
			SetSound ();
		} else if (strButtonName == "MoreGames") {
			SoundHandler.Instance.PlayClick ();
			Interactor.CallStaticFun ("More Games,1");
		} else if (strButtonName == "LeaderBoard") {
			SoundHandler.Instance.PlayClick ();
			Interactor.CallStaticFun ("Show Leaderboard");
		} else if (strButtonName == "Rate") {
			SoundHandler.Instance.PlayClick ();
			Interactor.CallStaticFun ("Rate,1");
		}
	}

	void PlayGame()
	{
			// Needs a GameplayHandler clone present in the scene when the delayed call fires.
			GameObject.Find("GameplayHandler(Clone)").GetComponent<GameplayHandler>().LoadGame();
	}

	public void SetButtonColor()
	{
		Color leftColor;
		Color rightColor;

		for (int i = 0; i < _goButtonArray.Length; i++) {
			// Left of x = 0 the sprite gets the right color and its parent Image the left color;
			// on the right the pair is reversed.
			if (_goButtonArray [i].transform.position.x < 0) {
				leftColor = Camera.main.GetComponent<ColorSelection> ()._RightColor;
				rightColor = Camera.main.GetComponent<ColorSelection> ()._LeftColor;
			} else {
				rightColor = Camera.main.GetComponent<ColorSelection> ()._RightColor;
				leftColor = Camera.main.GetComponent<ColorSelection> ()._LeftColor;
			}
			_goButtonArray [i].GetComponent<SpriteRenderer> ().color = leftColor;

			_goButtonArray[i].transform.parent.gameObject.GetComponent<Image>().color = rightColor;

		}
		for (int i = 0; i < _goTextArray.Length; i++) {

			if (_goTextArray [i].transform.position.x < 0)
				leftColor = Camera.main.GetComponent<ColorSelection> ()._RightColor;
			else
				leftColor = Camera.main.GetComponent<ColorSelection> ()._LeftColor;

			_goTextArray [i].GetComponent<Text> ().color = leftColor;
		}
	}


	public void SetSound()
	{
		if (PlayerPrefs.GetInt("Sound")==1) {
			_goSoundOn.GetComponent<Button> ().interactable = true;
			_goSoundOff.GetComponent<Button> ().interactable = false;
			_goSoundOn.GetComponent<Image> ().enabled = true;
			_goSoundOff.GetComponent<Image> ().enabled = false;

			// The click also plays on this branch, so it sounds at startup whenever sound is on.
			SoundHandler.Instance.PlayClick ();
			SoundHandler.Instance.PlayBGM (true);	
		} else {
			_goSoundOn.GetComponent<Button> ().interactable = false;
			_goSoundOff.GetComponent<Button> ().interactable = true;

			_goSoundOn.GetComponent<Image> ().enabled = false;
			_goSoundOff.GetComponent<Image> ().enabled = true;
			
			SoundHandler.Instance.PlayBGM (false);	
		}
	}


	void LateUpdate()
	{
		
		// On the menu the back key exits the application instead of going back a screen.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}
