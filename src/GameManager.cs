/*
 * At startup it caps the frame rate at 60 and spawns one gameplay handler, which UnloadGame can
 * later destroy.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public GameObject _goGameplayHandler;

	GameObject mgoGameplayHandler;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		LoadGame ();
	}

	public void LoadGame()
	{
		mgoGameplayHandler = Instantiate (_goGameplayHandler) as GameObject;
	}

	public void UnloadGame()
	{
		if (mgoGameplayHandler != null) {
			Destroy (mgoGameplayHandler);
		}
	}
}
