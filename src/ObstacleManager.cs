/*
 * Spawns and recycles two falling pairs of obstacles, each pair a circle and a square on mirrored
 * sides high above the camera. Start builds both pairs hidden and frozen. Update then counts time
 * while unpaused, and every 1.2 seconds RelocateObstacle takes the next pair in turn, picks its
 * sides at random, recolors it, shows it and hands it to physics. CreateObstacle and
 * RelocateObstacle share miObstacleNo as the slot index. SetPause freezes and hides live pieces or
 * drops them again, and OnGameOver pauses once.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour {

	public GameObject _goBlast;

	public GameObject _goCircle;
	public GameObject _goSquare;

	/// <summary>
	/// Each array has two slots, one per pair, indexed by miObstacleNo.
	/// </summary>
	GameObject[] mgoCircle;
	GameObject[] mgoSquare;

	Vector3 mvInitialLeftPos;
	Vector3 mvInitialRightPos;

	float mfTime;
	float mfTimeGap;

	bool mbPause;
	bool mbGameOver;

	int miObstacleNo;

	// Use this for initialization
	void Start ()
	{
		mgoCircle = new GameObject[2];
		mgoSquare = new GameObject[2];
		mbGameOver = false;
		// The arrays are still empty here, so SetPause skips every slot and only resets the timer
		// and pause flag.
		SetPause (false);

		mfTimeGap = 1.2f;
		mfTime = 0f;

		//Based on screen resolution, calculating circle and square spawing position of left and right
		Vector3 vPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/4, 0, 0));

		// Keeps the circle prefab's z, while x and y are overwritten below.
		mvInitialRightPos = mvInitialLeftPos = _goCircle.transform.position;
		// The two spawn x values are mirror images around zero.
		mvInitialLeftPos.x = -vPos.x;
		mvInitialRightPos.x = vPos.x;

		mvInitialLeftPos.y = 10f;
		mvInitialRightPos.y = 10f;

		CreateObstacle ();
		CreateObstacle ();

		// The two CreateObstacle calls leave the counter at 2, so it is reset here to make
		// RelocateObstacle start at slot 0 instead of indexing past the arrays.
		miObstacleNo = 0;
	}

	void CreateObstacle()
	{
		// The integer Random.Range excludes its upper bound, so this is a 50/50 choice between 0
		// and 1.
		if (Random.Range (0, 2) == 1) {
			CreateCircle (mvInitialLeftPos);
			CreateSquare (mvInitialRightPos);
		} else {
			CreateCircle (mvInitialRightPos);
			CreateSquare (mvInitialLeftPos);
		}

		miObstacleNo += 1;
	}

	public void CreateCircle(Vector3 pos)
	{
		GameObject go = Instantiate (_goCircle, pos, _goCircle.transform.rotation) as GameObject;
		go.AddComponent<Rigidbody> ();
		go.AddComponent<Obstacle> ();
		go.transform.parent = transform;

		if (pos.x < 0) {
			go.GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._RightColor;
		} else {
			go.GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._LeftColor;
		}

		go.GetComponent<Obstacle> ()._bActive = false;
		go.GetComponent<Rigidbody> ().isKinematic = true;
		go.SetActive (false);

		// Stores into the current slot, so this must run before CreateObstacle increments the
		// counter.
		mgoCircle [miObstacleNo] = go;
	}

	public void CreateSquare(Vector3 pos)
	{
		GameObject go = Instantiate (_goSquare, pos, _goSquare.transform.rotation) as GameObject;
		go.AddComponent<Rigidbody> ();
		go.AddComponent<Obstacle> ();
		go.transform.parent = transform;

		if (pos.x < 0) {
			go.GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._RightColor;
		} else {
			go.GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._LeftColor;
		}

		go.GetComponent<Obstacle> ()._bActive = false;
		go.GetComponent<Rigidbody> ().isKinematic = true;
		go.SetActive (false);

		mgoSquare [miObstacleNo] = go;
	}

	void RelocateObstacle()
	{
		//Repositioning circle and square
		if (Random.Range (0, 2) == 1) {
			mgoCircle [miObstacleNo].transform.position = mvInitialLeftPos;
			mgoSquare [miObstacleNo].transform.position = mvInitialRightPos;

			mgoCircle [miObstacleNo].GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._LeftColor;
			mgoSquare [miObstacleNo].GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._RightColor;
		} else {
			mgoCircle [miObstacleNo].transform.position = mvInitialRightPos;
			mgoSquare [miObstacleNo].transform.position = mvInitialLeftPos;

			mgoCircle [miObstacleNo].GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._RightColor;
			mgoSquare [miObstacleNo].GetComponent<Renderer> ().material.color = Camera.main.GetComponent<ColorSelection> ()._LeftColor;
		}

		mgoCircle [miObstacleNo].SetActive (true);
		mgoSquare [miObstacleNo].SetActive (true);

		mgoCircle [miObstacleNo].GetComponent<Obstacle> ()._bActive = true;
		mgoSquare [miObstacleNo].GetComponent<Obstacle> ()._bActive = true;

		mgoCircle [miObstacleNo].GetComponent<Rigidbody> ().isKinematic = false;
		mgoSquare [miObstacleNo].GetComponent<Rigidbody> ().isKinematic = false;

		miObstacleNo += 1;

		// Cycles the slot 0, 1, 0, 1, so each pair is reused every other spawn.
		if (miObstacleNo > 1) {
			miObstacleNo = 0;
		}
	}
	
	void Update ()
	{
		if (mbPause) {
			return;
		}

		mfTime += Time.deltaTime;

		// At 60 fps (deltaTime about 0.0167), roughly 73 frames pass before this fires. Any
		// overshoot is dropped by the reset.
		if (mfTime > mfTimeGap) {
			
			mfTime = 0f;
			RelocateObstacle ();
		}
	}

	public void SetPause(bool val)
	{
		// Resetting the timer makes a full 1.2 second gap follow every pause or resume.
		mfTime = 0;
		mbPause = val;

		for (int i = 0; i < 2; i++) {
			
			// Only active pieces are touched, so pairs that have not yet been relocated stay
			// frozen and hidden.
			if (mgoCircle [i] != null && mgoCircle [i].active) {
				mgoCircle [i].GetComponent<Rigidbody> ().isKinematic = val;
				mgoCircle [i].GetComponent<MeshRenderer> ().enabled = !val;

				if (!val){
					// Resuming gives a fixed fall of 2 units per second rather than the velocity
					// the piece had before the pause.
					mgoCircle [i].GetComponent<Rigidbody> ().velocity = new Vector3 (0f, -2f, 0f);
				}
			}

			if (mgoSquare [i] != null && mgoSquare [i].active) {
				mgoSquare [i].GetComponent<Rigidbody> ().isKinematic = val;
				mgoSquare [i].GetComponent<MeshRenderer> ().enabled = !val;

				if (!val){
					mgoSquare [i].GetComponent<Rigidbody> ().velocity = new Vector3 (0f, -2f, 0f);
				}
			}
		}
	}

	public void OnGameOver()
	{
		// Makes repeated game-over calls harmless.
		if (mbGameOver) {
			return;
		}

		mbGameOver = true;
		SetPause (true);
	}
}
