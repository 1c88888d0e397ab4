/*
 * Drives the in-game overlay. Shortly after it starts, it links itself to the spawned player,
 * shows the score and clears the instruction hints, and it sends pause requests to the gameplay
 * handler. Start schedules AfterDelay, which needs the player object to exist by then; Player gets
 * this HUD through _goGameplayHUD. Button and text colors come from the ColorSelection component
 * on the main camera, swapped by screen side.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayHUD : MonoBehaviour {

	public GameObject[] _goButtonArray;
	public GameObject[] _goTextArray;
	public GameObject _goInstruction1;
	public GameObject _goInstruction2;
	private GameObject mgoPlayer;

	void Start () {
		// The 0.51 s delay gives the player object time to appear before AfterDelay looks it up by
		// its clone name.
		Invoke ("AfterDelay", 0.51f);
		Interactor.CallStaticFun ("Hide Banner");
		Interactor.CallStaticFun ("Google Analytics,0,GamePlay");
	}

	void AfterDelay()
	{
		SetButtonColor ();

		mgoPlayer = GameObject.Find ("Player(Clone)");

		// Hands this HUD object to the player before the first score is shown.
		mgoPlayer.GetComponent<Player> ()._goGameplayHUD = gameObject;
		SetScore (mgoPlayer.GetComponent<Player> ().GetScore ());


		// Both hints are destroyed 2.5 s after this call, about 3 s after Start.
		Destroy (_goInstruction1, 2.5f);
		Destroy (_goInstruction2, 2.5f);
	}



	public void OnButtonClicked(GameObject goButton)
	{

		string strButtonName = goButton.name;

		Debug.Log ("===Button Clicked Name == " + strButtonName);

		if (strButtonName == "Pause") {

			SoundHandler.Instance.PlayClick ();
			UIHandler.LoadElement ("PauseScreen");
			GameObject.Find ("GameplayHandler(Clone)").GetComponent<GameplayHandler>().SetPause(true);
		}
	}


	public void SetButtonColor()
	{
		Color leftColor;
		Color rightColor;

		for (int i = 0; i < _goButtonArray.Length; i++) {
			// Left of world x = 0 the sprite takes the right color and its parent Image the left
			// color. On the right side the pair is reversed, so the two sides contrast.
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

	public void SetScore(int iScore)
	{
		// The score is halved with integer division, so 7 shows as "3". Slot 0 of the text array
		// must be the score label.
		_goTextArray [0].GetComponent<Text> ().text = "" + iScore/2;
	}

	void LateUpdate()
	{
		// The back key pauses the same way as the Pause button but without the click sound.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			UIHandler.LoadElement ("PauseScreen");
			GameObject.Find ("GameplayHandler(Clone)").GetComponent<GameplayHandler>().SetPause(true);
		}
	}
}
