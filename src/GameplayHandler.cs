/*
 * Owns one round of play. LoadGame clears any earlier player and obstacle manager, recolors the
 * background and spawns fresh ones. It passes itself to the player, so a restart can call back
 * here.
 */
using UnityEngine;

public class GameplayHandler : MonoBehaviour {

	public GameObject _goPlayer;
	public GameObject _goObstacleManager;

	GameObject mgoPlayer;
	GameObject mgoObstacleManager;


	// Use this for initialization
	void Start () {
		Camera.main.GetComponent<ColorSelection>().SetBgColor();
	}

	public void LoadGame()
	{
		// Unloading first stops a restart from leaving a second player or obstacle set alive.
		UnloadGame ();

		Camera.main.GetComponent<ColorSelection>().SetBgColor();

		mgoPlayer = Instantiate (_goPlayer) as GameObject;
		mgoPlayer.GetComponent<Player> ().InitializePlayer (gameObject);

		mgoObstacleManager = Instantiate (_goObstacleManager) as GameObject;
	}

	public void UnloadGame()
	{
		if (mgoPlayer != null) {
			Destroy (mgoPlayer);
			mgoPlayer = null;
		}

		if (mgoObstacleManager != null) {
			Destroy (mgoObstacleManager);
			mgoObstacleManager = null;
		}
	}

	void OnDestroy()
	{
		UnloadGame ();
	}

	public void SetPause(bool val)
	{
		mgoObstacleManager.GetComponent<ObstacleManager> ().SetPause (val);
		mgoPlayer.GetComponent<Player> ().SetPause (val);
	}
}
