/*
 * Shape selection screen. On start it hides the banner, plays the pop-up sound and colors its
 * buttons, shapes and labels from the ColorSelection on the main camera. The only handled button
 * is Back, which loads the GameOver element, and the back key does the same.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShapeSelect : MonoBehaviour {

	public GameObject[] _goButtonArray;
	public GameObject[] _goShapesArray;
	public GameObject[] _goTextArray;

	void Start () {
		Interactor.CallStaticFun ("Hide Banner");
		SoundHandler.Instance.PlayPopUp ();
		SetButtonColor ();

		Interactor.CallStaticFun ("Google Analytics,0,ShapeSelect");
	}

	public void OnButtonClicked(GameObject goButton)
	{
		string strButtonName = goButton.name;

		if (strButtonName == "Back") {
			SoundHandler.Instance.PlayClick ();
			UIHandler.LoadElement ("GameOver");
		}
	}

	public void SetButtonColor()
	{
		Color leftColor;
		Color rightColor;

		for (int i = 0; i < _goButtonArray.Length; i++) {
			// Left of x = 0 the sprite takes the right color and its parent Image the left color;
			// on the right the pair is reversed.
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

		for (int i = 0; i < _goShapesArray.Length; i++) {
			// Shapes take a single color by side, by the same rule as the labels: the right color
			// on the left half and the left color on the right half.
			if (_goShapesArray [i].transform.position.x < 0) {
				leftColor = Camera.main.GetComponent<ColorSelection> ()._RightColor;
			} else {
				leftColor = Camera.main.GetComponent<ColorSelection> ()._LeftColor;
			}
			_goShapesArray [i].GetComponent<SpriteRenderer> ().color = leftColor;

		}

		for (int i = 0; i < _goTextArray.Length; i++) {

			if (_goTextArray [i].transform.position.x < 0)
				leftColor = Camera.main.GetComponent<ColorSelection> ()._RightColor;
			else
				leftColor = Camera.main.GetComponent<ColorSelection> ()._LeftColor;

			// These labels are TextMesh objects, not UI Text, so each entry must carry a TextMesh
			// component.
			_goTextArray [i].GetComponent<TextMesh> ().color = leftColor;
		}
	}
	void LateUpdate()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			UIHandler.LoadElement ("GameOver");
		}
	}
}
