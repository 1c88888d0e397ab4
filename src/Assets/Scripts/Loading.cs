using UnityEngine;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
        LoadGame();
	}

    private void LoadGame()
    {
        Application.LoadLevel("GameScene");
    }
}
