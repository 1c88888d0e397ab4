/*
 * Pause overlay over the running game. On start it plays a pop-up sound, requests a top banner and
 * an interstitial, and colors its controls from the camera's ColorSelection. Each button plays a
 * click and loads the next UI element immediately. Then, 0.4 s later through Invoke, it tells the
 * gameplay handler to resume, reload or unload the game. Those delayed calls find the handler by
 * its clone name, so it must still exist when they fire.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScreen : MonoBehaviour {

	public GameObject[] _goButtonArray;
	public GameObject[] _goTextArray;

	void Start ()
	{
		SoundHandler.Instance.PlayPopUp ();
		Interactor.CallStaticFun ("Show Banner Top");

		Interactor.CallStaticFun ("Show Interestitial");
		SetButtonColor ();

		Interactor.CallStaticFun ("Google Analytics,0,Pause");
	}

	public void OnButtonClicked(GameObject goButton)
	{

		string strButtonName = goButton.name;

		if (strButtonName == "Resume") {

			SoundHandler.Instance.PlayClick ();
			// The game is unpaused only after the delay, once the HUD is already back on screen.
			Invoke("Resume", 0.4f);
			UIHandler.LoadElement ("GameplayHUD");
		} else if (strButtonName == "Restart") {
			SoundHandler.Instance.PlayClick ();
			Invoke("Restart", 0.4f);
			UIHandler.LoadElement ("GameplayHUD");
		} else if (strButtonName == "Home") {
			SoundHandler.Instance.PlayClick ();
			Invoke("Home", 0.4f);
			UIHandler.LoadElement ("MainMenu");
		}
	}

	void Restart()
	{
		// Restart reloads the game through LoadGame rather than unpausing it.
		GameObject.Find ("GameplayHandler(Clone)").GetComponent<GameplayHandler>().LoadGame();
	}

	void Resume()
	{
		GameObject.Find ("GameplayHandler(Clone)").GetComponent<GameplayHandler>().SetPause(false);
	}

	void Home()
	{
		GameObject.Find ("GameplayHandler(Clone)").GetComponent<GameplayHandler>().UnloadGame();
	}

	public void SetButtonColor()
	{
		Color leftColor;
		Color rightColor;

		for (int i = 0; i < _goButtonArray.Length; i++) {
			// Buttons left of x = 0 get the right color on the sprite and the left color on the
			// parent Image; on the right side this is reversed.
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
	void LateUpdate()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// The back key acts as Home but without the click sound.
			Invoke("Home", 0.4f);
			UIHandler.LoadElement ("MainMenu");
		}
	}
}
