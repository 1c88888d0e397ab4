// Stand-in for the Unity editor's scene and prefab files: builds the scenes "Loading" and "GameScene" and their prefabs in code.
// Art is blank: named Sprite, Texture, Material and AudioClip objects.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	public static void Load (string strScene)
	{
		if (strScene == "Loading") {
			new GameObject ("Interactor").AddComponent<Interactor> ().mfTimer = 30f;
			new GameObject ("Loading").AddComponent<Loading> ();
			return;
		}

		GameObject goCamera = new GameObject ("Main Camera");
		goCamera.tag = "MainCamera";
		goCamera.AddComponent<Camera> ();
		ColorSelection colors = goCamera.AddComponent<ColorSelection> ();
		colors._goBgLeft = Background (goCamera, "BgLeft", -1.875f);
		colors._goBgRight = Background (goCamera, "BgRight", 1.875f);
		colors._arrColorL = new Color[] { new Color (0.2f, 0.2f, 0.25f), new Color (0.95f, 0.3f, 0.35f), new Color (0.15f, 0.55f, 0.9f) };
		colors._arrColorR = new Color[] { new Color (0.95f, 0.95f, 0.9f), new Color (1f, 0.85f, 0.25f), new Color (0.3f, 0.85f, 0.5f) };
		colors._sprBgImg = Art<Sprite> ("Background", 3);
		colors._texBgImg = Art<Texture> ("Shape", 7);
		colors._matCircle = new Material { name = "Circle" };
		colors._matSquare = new Material { name = "Square" };

		GameObject goSound = new GameObject ("SoundHandler");
		goSound.AddComponent<AudioSource> ();
		SoundHandler sound = goSound.AddComponent<SoundHandler> ();
		sound._audHit = new AudioClip { name = "Hit" };
		sound._audCollect = new AudioClip { name = "Collect" };
		sound._audClick = new AudioClip { name = "Click" };
		sound._audPopUp = new AudioClip { name = "PopUp" };
		sound._audSwap = new AudioClip { name = "Swap" };

		GameObject goMenu = Screen<MainMenu> ("MainMenu", 1, "Play", "LeaderBoard", "SoundOn", "SoundOff", "MoreGames", "Rate");
		MainMenu menu = goMenu.GetComponent<MainMenu> ();
		menu._goSoundOn = Named (goMenu, "SoundOn");
		menu._goSoundOff = Named (goMenu, "SoundOff");
		GameObject goHUD = Screen<GameplayHUD> ("GameplayHUD", 1, "Pause");
		GameplayHUD hud = goHUD.GetComponent<GameplayHUD> ();
		hud._goInstruction1 = Instruction (goHUD, "Tap to swap", -1.5f);
		hud._goInstruction2 = Instruction (goHUD, "Catch the twins", 1.5f);
		GameObject goShapes = Screen<ShapeSelect> ("ShapeSelect", 0, "Back");
		ShapeSelect shapes = goShapes.GetComponent<ShapeSelect> ();
		shapes._goShapesArray = new GameObject[7];
		for (int i = 0; i < shapes._goShapesArray.Length; i++) {
			shapes._goShapesArray [i] = Child (goShapes, "Shape" + i, i % 2 == 0 ? -1.5f : 1.5f, 3f - i);
			shapes._goShapesArray [i].AddComponent<SpriteRenderer> ();
		}
		shapes._goTextArray = new GameObject[] { Child (goShapes, "Title", -1.5f, 4f), Child (goShapes, "Unlock", 1.5f, 4f) };
		foreach (GameObject go in shapes._goTextArray) {
			go.AddComponent<TextMesh> ();
		}
		new GameObject ("UIHandler").AddComponent<UIHandler> ()._lsUIElements = new List<GameObject> {
			goMenu,
			goHUD,
			Screen<PauseScreen> ("PauseScreen", 1, "Resume", "Restart", "Home"),
			Screen<GameOver> ("GameOver", 5, "Restart", "Home", "ShapeSelect", "Share"),
			goShapes
		};

		GameObject goBlast = Prefab ("Blast", 0f);
		goBlast.AddComponent<Blast> ();
		Material matPiece = new Material { name = "Piece" };
		for (int i = 0; i < 5; i++) {
			Child (goBlast, "Piece", 0f, 0f).AddComponent<MeshRenderer> ().sharedMaterial = matPiece;
		}

		GameObject goPlayer = Prefab ("Player", 0f);
		Player player = goPlayer.AddComponent<Player> ();
		player._goCircle = Shape ("Circle", "Player", colors._matCircle);
		player._goSquare = Shape ("Square", "Player", colors._matSquare);
		player._goBlast = goBlast;

		GameObject goObstacles = Prefab ("ObstacleManager", 0f);
		ObstacleManager obstacles = goObstacles.AddComponent<ObstacleManager> ();
		obstacles._goCircle = Shape ("Circle", "Untagged", colors._matCircle);
		obstacles._goSquare = Shape ("Square", "Untagged", colors._matSquare);
		obstacles._goBlast = goBlast;

		GameObject goGameplay = Prefab ("GameplayHandler", 0f);
		GameplayHandler gameplay = goGameplay.AddComponent<GameplayHandler> ();
		gameplay._goPlayer = goPlayer;
		gameplay._goObstacleManager = goObstacles;
		new GameObject ("GameManager").AddComponent<GameManager> ()._goGameplayHandler = goGameplay;
	}

	/// <summary>
	/// Unity's Texture is abstract and Sprite and AudioClip have no public constructor, so only
	/// these stub types allow new T here.
	/// </summary>
	static T[] Art<T> (string strName, int iCount) where T : Object, new ()
	{
		T[] arr = new T[iCount];
		for (int i = 0; i < iCount; i++) {
			arr [i] = new T { name = strName + i };
		}
		return arr;
	}

	// an object outside the scene
	static GameObject Prefab (string strName, float fY)
	{
		GameObject go = new GameObject (strName);
		// Unity keeps prefabs as assets outside every scene, and taking the object out of the
		// roots imitates that.
		Engine.mRoots.Remove (go);
		go.transform.localPosition = new Vector3 (0f, fY, 0f);
		return go;
	}

	static GameObject Child (GameObject goParent, string strName, float fX, float fY)
	{
		GameObject go = new GameObject (strName);
		go.transform.parent = goParent.transform;
		go.transform.localPosition = new Vector3 (fX, fY, 0f);
		return go;
	}

	static GameObject Named (GameObject goParent, string strName)
	{
		foreach (Transform t in goParent.transform) {
			if (t.name == strName) {
				return t.gameObject;
			}
		}
		return null;
	}

	// half of the screen for a 3:4 screen; AdjustSizeandPositionUI fits it to this one
	static GameObject Background (GameObject goCamera, string strName, float fX)
	{
		GameObject go = Child (goCamera, strName, fX, 0f);
		go.transform.localScale = new Vector3 (3.75f, 10f, 1f);
		go.AddComponent<SpriteRenderer> ();
		AdjustSizeandPositionUI adjust = go.AddComponent<AdjustSizeandPositionUI> ();
		adjust._bAdjustSizeAccordingToScreenOnlyInX = true;
		adjust._bAdjustPositionAccordingToScreen = true;
		return go;
	}

	static GameObject Shape (string strName, string strTag, Material mat)
	{
		GameObject go = Prefab (strName, -3f);
		go.tag = strTag;
		go.AddComponent<MeshRenderer> ().sharedMaterial = mat;
		go.AddComponent<BoxCollider> ();
		return go;
	}

	static GameObject Instruction (GameObject goHUD, string strText, float fX)
	{
		GameObject go = Child (goHUD, "Instruction", fX, 1f);
		go.AddComponent<Text> ().text = strText;
		PingPongMovement pingPong = go.AddComponent<PingPongMovement> ();
		pingPong._vMovementDirection = new Vector3 (0f, 0.5f, 0f);
		pingPong._vMovementSpeed = new Vector3 (0f, 1f, 0f);
		return go;
	}

	// a UI screen off screen at y 16: buttons (Button, Image, an icon with a SpriteRenderer) and texts on both sides of x = 0
	static GameObject Screen<T> (string strName, int iTexts, params string[] strButtons) where T : MonoBehaviour, new ()
	{
		GameObject go = Prefab (strName, 16f);
		GameObject[] goIcons = new GameObject[strButtons.Length];
		for (int i = 0; i < strButtons.Length; i++) {
			GameObject goButton = Child (go, strButtons [i], i % 2 == 0 ? -1.5f : 1.5f, -1f - i / 2 * 1.5f);
			goButton.AddComponent<Button> ();
			goButton.AddComponent<Image> ();
			goIcons [i] = Child (goButton, "Icon", 0f, 0f);
			goIcons [i].AddComponent<SpriteRenderer> ();
		}
		GameObject[] goTexts = new GameObject[iTexts];
		for (int i = 0; i < iTexts; i++) {
			goTexts [i] = Child (go, "Text" + i, i % 2 == 0 ? -1.5f : 1.5f, 4f - i);
			goTexts [i].AddComponent<Text> ();
		}
		// The fields are set by name at run time, so a screen type without _goButtonArray or
		// _goTextArray throws here.
		dynamic screen = go.AddComponent<T> ();
		screen._goButtonArray = goIcons;
		screen._goTextArray = goTexts;
		return go;
	}
}
