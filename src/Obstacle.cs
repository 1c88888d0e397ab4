/*
 * Handles an obstacle touching a player piece. A piece with the same object name collects it for a
 * point and a burst. A piece with a different name ends the round after a short slow-motion pause.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

	public GameObject _goBlast;

	GameObject mgoPlayer;

	public bool _bActive;

	void OnTriggerEnter(Collider col)
	{

		// The match is decided by comparing names, so an obstacle counts as a catch only when its
		// name equals the piece's.
		if (col.name != gameObject.name && col.tag == "Player") {

			// Invoke runs on scaled time, so at a time scale of 0.1 the 0.025 s delay lasts about
			// 0.25 s of real time.
			Time.timeScale = 0.1f;
			Invoke ("ResetObstacle", 0.025f);
			mgoPlayer = col.gameObject;

			SoundHandler.Instance.PlayHit ();
		}else if (col.tag == "Player"){
			
			_goBlast = transform.parent.gameObject.GetComponent<ObstacleManager> ()._goBlast;

			if (col.name == "Square(Clone)") {
				
				SoundHandler.Instance.PlayCollect ();

				GameObject go = Instantiate (_goBlast, col.transform.position, _goBlast.transform.localRotation) as GameObject;
				go.GetComponent<Blast> ().BlastItem (col.transform.gameObject.GetComponent<MeshRenderer> ().material.mainTexture, col.transform.gameObject.GetComponent<MeshRenderer> ().material.color);
				Destroy (go, 0.5f);
			} else if(col.name == "Circle(Clone)"){
				
				SoundHandler.Instance.PlayCollect ();

				GameObject go = Instantiate (_goBlast, col.transform.position, _goBlast.transform.localRotation) as GameObject;
				go.GetComponent<Blast> ().BlastItem (col.transform.gameObject.GetComponent<MeshRenderer> ().material.mainTexture, col.transform.gameObject.GetComponent<MeshRenderer> ().material.color);
				Destroy (go, 0.5f);
			}

			// The piece is a child of the Player object, so the point is credited through its
			// parent.
			col.gameObject.transform.parent.gameObject.GetComponent<Player> ().SetScore (1);

			gameObject.GetComponent<Rigidbody> ().isKinematic = true;

			_bActive = false;

			gameObject.SetActive (false);
		}
	}

	void ResetObstacle()
	{
		gameObject.transform.parent.gameObject.GetComponent<ObstacleManager> ().OnGameOver ();
		transform.GetComponent<Rigidbody> ().isKinematic = true;
		mgoPlayer.transform.parent.gameObject.GetComponent<Player> ().OnGameOver ();
		// Time is still scaled to 0.1 here, so this 0.1 s wait before normal speed returns lasts
		// about a second of real time.
		Invoke ("ResetTimeDelay", 0.1f);
	}

	void ResetTimeDelay()
	{
		Time.timeScale = 1f;
	}
}
