/*
 * Runs the game-over screen: shortly after starting, it reads the player's score, halves it, shows
 * it with the stored best and requests one popup (interstitial, rate or share). Button and text
 * colors come from the camera's ColorSelection and are swapped for items left of x = 0.
 * Leaderboard replies arrive as comma-separated strings in GetInteractorCallBack. Buttons and
 * Escape load a UI element at once and call GameplayHandler 0.4 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

	public GameObject[] _goButtonArray;
	/// <summary>
	/// Index 0 score, 1 best, 2 rank, 3 world best, 4 top player's name; at least five entries are
	/// needed.
	/// </summary>
	public GameObject[] _goTextArray;

	private GameObject mgoPlayer;
	private bool mbRate;
	private int miScore;
	/// <summary>
	/// 0 interstitial, 1 rate, 2 share; the last assignment wins, so share set in SetScore replaces
	/// rate set in AfterDelay.
	/// </summary>
	private int miPopupVal;

	void Start () {

		miPopupVal = 0;

		Interactor.CallStaticFun ("Show Banner Top");
		mbRate = true;
		Invoke ("AfterDelay", 0.1f);

		SetButtonColor ();

		Interactor.CallStaticFun ("Google Analytics,0,GameOver");
	}


	void PopUpHandler()
	{
		if (miPopupVal == 0) {
			Interactor.CallStaticFun ("Show Interestitial");		
		} else if (miPopupVal == 1) {
			ShowRatePop();
		} else if (miPopupVal == 2) {
			ShowSharePopUp();
		}
	}


	void AfterDelay()
	{
		Debug.Log ("GameOver");

			int count = PlayerPrefs.GetInt ("RateCount");
			// mbRate is still true here because SetScore, which can clear it, runs below. Example:
			// a stored count of 10 selects the rate popup and stores 11.
			if (mbRate) {
				if (count >= 10) {
					miPopupVal = 1;
				}
				PlayerPrefs.SetInt ("RateCount", count + 1);
			}

			mgoPlayer = GameObject.Find ("Player(Clone)");
			// SetScore also fires the chosen popup, so this must come after the rate check.
			SetScore (mgoPlayer.GetComponent<Player> ().GetScore ());
			SoundHandler.Instance.PlayPopUp ();

	}

	public void OnButtonClicked(GameObject goButton)
	{
		string strButtonName = goButton.name;
		if (strButtonName == "Restart") {
			Invoke ("Restart", 0.4f);
			UIHandler.LoadElement ("GameplayHUD");
			SoundHandler.Instance.PlayClick ();
		} else if (strButtonName == "Home") {
			Invoke ("Home", 0.4f);
			UIHandler.LoadElement ("MainMenu");
			SoundHandler.Instance.PlayClick ();
		} else if (strButtonName == "ShapeSelect") {
			UIHandler.LoadElement ("ShapeSelect");
			SoundHandler.Instance.PlayClick ();
		} else if (strButtonName == "Share") {
			SoundHandler.Instance.PlayClick ();
			Interactor.CallStaticFun ("Share,1,I had Scored:" + miScore + ".Can u Beat my score?");
		}
	}

	void Restart()
	{
		GameObject.Find ("GameplayHandler(Clone)").GetComponent<GameplayHandler>().LoadGame();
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
			// Items left of center take the colors crosswise: the sprite gets the right color, the
			// parent Image the left.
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
		// Integer halving, e.g. 37 becomes 18.
		iScore = iScore / 2;
		_goTextArray [0].GetComponent<Text> ().text = "Your Score \n" + iScore;
		miScore = iScore;
		if (iScore > PlayerPrefs.GetInt ("HighScore")) {
			PlayerPrefs.SetInt ("HighScore", iScore);
			// Only a new best above 15 asks for a share.
			if (iScore > 15)
				miPopupVal = 2;

			mbRate = false;
		}
		_goTextArray [1].GetComponent<Text> ().text = "Your Best \n" + PlayerPrefs.GetInt ("HighScore");

		PopUpHandler ();

		Interactor.CallStaticFun ("Leaderboard Score,1," + miScore);
		Interactor.CallStaticFun ("Get World Top Score,1,AllTime", new Interactor.InteractorCallBack (GetInteractorCallBack));
		Interactor.CallStaticFun ("Get Player Global Rank,1,AllTime", new Interactor.InteractorCallBack (GetInteractorCallBack));
	}

	public void GetInteractorCallBack(string strVal)
	{
		// Expected form: LEADERBOARD,TOPSCORE,score,name or LEADERBOARD,PLAYERRANK,rank,score.
		string[] strVals = strVal.Split (',');
		if (strVals [0] == "LEADERBOARD") {
			if (strVals [1] == "TOPSCORE") {
				_goTextArray [3].GetComponent<Text> ().text = "World's Best \n" + strVals [2];
				string strTopScoreUser = strVals [3];
				// A 20-character name shows as its first 14 characters plus "...".
				if (strTopScoreUser.Length > 15)
					strTopScoreUser = strTopScoreUser.Substring (0, 14) + "...";
				_goTextArray [4].GetComponent<Text> ().text = "(" + strTopScoreUser + ")";
			} else if (strVals [1] == "PLAYERRANK") {
				_goTextArray [2].GetComponent<Text> ().text = "Your Rank \n" + strVals [2];
				// A stored best above the leaderboard's score is submitted again.
				if (PlayerPrefs.GetInt ("HighScore") > int.Parse (strVals [3]))
					Interactor.CallStaticFun ("Leaderboard Score,1," + PlayerPrefs.GetInt ("HighScore"));
			}
		}
	}


	void ShowRatePop()
	{
		// The rate popup returns after ten more game overs.
		PlayerPrefs.SetInt ("RateCount", 0);
		Interactor.CallStaticFun ("Rate,0");
	}

	void ShowSharePopUp()
	{
		Interactor.CallStaticFun ("Share,0,My Best Score:" + miScore + ".Can u Beat my score?");
	}

	void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Same as the Restart button but without the click sound.
			Invoke ("Restart", 0.4f);
			UIHandler.LoadElement ("GameplayHUD");
		}
	}

}
