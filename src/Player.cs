/*
 * Keeps the circle and square on two slots whose x values mirror each other about zero, and swaps
 * them when the lower part of the screen is tapped. Each piece is tinted for the side of zero it
 * reaches. Obstacles call SetScore on a catch and OnGameOver on a miss. Each point strengthens
 * global gravity. InitializePlayer must be called so that OnRestart can reach the handler.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

	public GameObject _goCircle;
	public GameObject _goSquare;

	public GameObject _goGameplayHUD;
	public GameObject _goBlast;

	GameObject mgoCircle;
	GameObject mgoSquare;

	GameObject mgoGameplayHandler;

	Vector3 mvInitialLeftPos;
	Vector3 mvInitialRightPos;

	Vector3 mvGravity;

	bool mbGameOver;
	bool mbPause;

	int miScore;

	// Use this for initialization
	void Start () {

		mvGravity = new Vector3 (0, -6f, 0);
		Physics.gravity = mvGravity;
		miScore = 0;

		// The world x at a quarter of the screen width gives the two slots, that x and its
		// negation, while the prefab's y and z are kept.
		Vector3 vPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/4, 0, 0));

		mvInitialRightPos = mvInitialLeftPos = _goCircle.transform.position;
		mvInitialLeftPos.x = -vPos.x;
		mvInitialRightPos.x = vPos.x;

		if(Random.Range(0, 2)==1){
			CreateCircle(mvInitialLeftPos);
			CreateSquare(mvInitialRightPos);
		}else{
			CreateCircle(mvInitialRightPos);
			CreateSquare(mvInitialLeftPos);
		}
	}

	public void InitializePlayer(GameObject goGameplayHandler)
	{
		mgoGameplayHandler = goGameplayHandler;
	}

	public void CreateCircle(Vector3 pos)
	{
		mgoCircle = Instantiate (_goCircle, pos, _goCircle.transform.rotation) as GameObject;
		mgoCircle.transform.parent = transform;

		// A piece at negative x takes _RightColor and one at positive x takes _LeftColor, the same
		// rule the move coroutines apply.
		if (pos.x < 0) {
			mgoCircle.GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._RightColor;
		} else {
			mgoCircle.GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._LeftColor;
		}
	}

	public void CreateSquare(Vector3 pos)
	{
		mgoSquare = Instantiate (_goSquare, pos, _goSquare.transform.rotation) as GameObject;
		mgoSquare.transform.parent = transform;

		if (pos.x < 0) {
			mgoSquare.GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._RightColor;
		} else {
			mgoSquare.GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._LeftColor;
		}
	}

	void Update () {

		if (mbPause) {
			return;
		}

		if (Input.GetMouseButtonDown (0)) {
			
			// Mouse y counts from the bottom, so on a screen 800 pixels tall only taps below 600
			// swap the pieces.
			if (Input.mousePosition.y < Screen.height - Screen.height / 4) {
				// Stopping the running moves first keeps old and new coroutines from pulling one
				// piece in opposite directions.
				StopAllCoroutines ();
				ChangeSide ();
			}

		}

	}

	void ChangeSide()
	{
		//play swap  sound
		SoundHandler.Instance.PlaySwap();

		if (mgoCircle.transform.position.x > 0) {
			StartCoroutine (MoveLeft (mgoSquare));
			StartCoroutine (MoveRight (mgoCircle));
		} else {
			StartCoroutine (MoveLeft (mgoCircle));
			StartCoroutine (MoveRight (mgoSquare));
		}
	}

	/// <summary>
	/// Each step waits 0.01 s and covers a deltaTime × 20 share of the remaining distance, about a
	/// third at 60 frames per second. It restarts itself while x is still below the target's x.
	/// </summary>
	IEnumerator MoveLeft(GameObject goObj)
	{
		yield return new WaitForSeconds(0.01f);

		if (goObj != null) {

			goObj.transform.position = Vector3.Lerp (goObj.transform.position, mvInitialLeftPos, Time.deltaTime * 20f);

			if (goObj.transform.position.x < mvInitialLeftPos.x) {

				// The tint switches to _LeftColor once the piece crosses x = 0.
				if (goObj.transform.position.x > 0) {
					goObj.GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._LeftColor;
				}

				StartCoroutine (MoveLeft (goObj));
			}
		}
	}

	/// <summary>
	/// Mirrors MoveLeft, heading for mvInitialRightPos while x is above it and switching to
	/// _RightColor below zero.
	/// </summary>
	IEnumerator MoveRight(GameObject goObj)
	{
		yield return new WaitForSeconds(0.01f);

		if (goObj != null) {

			goObj.transform.position = Vector3.Lerp (goObj.transform.position, mvInitialRightPos, Time.deltaTime * 20f);

			if (goObj.transform.position.x > mvInitialRightPos.x) {

				if (goObj.transform.position.x < 0) {
					goObj.GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._RightColor;
				}

				StartCoroutine (MoveRight (goObj));
			}
		}
	}

	public void SetPause(bool val)
	{
		// Hiding the pieces and disabling their colliders keeps paused pieces from touching
		// obstacles.
		mbPause = val;

		if (mgoCircle != null) {

			mgoCircle.GetComponent<MeshRenderer> ().enabled = !val;
			mgoCircle.GetComponent<BoxCollider> ().enabled = !val;
		}

		if (mgoSquare != null) {

			mgoSquare.GetComponent<MeshRenderer> ().enabled = !val;
			mgoSquare.GetComponent<BoxCollider> ().enabled = !val;
		}
	}

	public void OnGameOver()
	{
		// More than one obstacle can report a miss, but this flag lets only the first one end the
		// round.
		if (mbGameOver) {
			return;
		}

		UIHandler.LoadElement ("GameOver");

		mbGameOver = true;

		// The burst is spawned before the pieces are destroyed because it reads their positions
		// and materials.
		BlastPlayer ();
		SetPause (true);
		Destroy (mgoCircle);
		Destroy (mgoSquare);
	}

	public void OnRestart()
	{
		mgoGameplayHandler.GetComponent<GameplayHandler> ().LoadGame ();
	}

	public void SetScore(int iScore)
	{
		miScore += iScore;
		_goGameplayHUD.GetComponent<GameplayHUD> ().SetScore (miScore);

		// Gravity starts at -6 and grows by 0.1 per point, so it reaches the -9 cap after about 30
		// points.
		mvGravity.y -= 0.1f;

		if (mvGravity.y <= -9) {
			mvGravity.y = -9f;
		}

		Physics.gravity = mvGravity;
	}

	public int GetScore()
	{
		return miScore;
	}

	public void BlastPlayer()
	{
		if (mgoCircle != null) {
			GameObject go = Instantiate (_goBlast, mgoCircle.transform.position, _goBlast.transform.localRotation) as GameObject;
			go.GetComponent<Blast> ().BlastItem (mgoCircle.transform.gameObject.GetComponent<MeshRenderer> ().material.mainTexture, mgoCircle.transform.gameObject.GetComponent<MeshRenderer> ().material.color);
			Destroy (go, 0.5f);
		}

		if (mgoSquare != null) {

			GameObject go = Instantiate (_goBlast, mgoSquare.transform.position, _goBlast.transform.localRotation) as GameObject;
			go.GetComponent<Blast> ().BlastItem (mgoSquare.transform.gameObject.GetComponent<MeshRenderer> ().material.mainTexture, mgoSquare.transform.gameObject.GetComponent<MeshRenderer> ().material.color);
			Destroy (go, 0.5f);
		}
	}
}
