/*
 * Picks a paired set of colors and one shared sprite for the two background halves, then gives the
 * circle and square materials two different textures. Player reads _LeftColor and _RightColor to
 * tint the pieces, so SetBgColor has to run before any piece is created.
 */
using UnityEngine;

public class ColorSelection : MonoBehaviour {

	public GameObject _goBgLeft;
	public GameObject _goBgRight;

	public Color[] _arrColorL;
	public Color[] _arrColorR;

	public Color _LeftColor;
	public Color _RightColor;

	public Sprite[] _sprBgImg;

	public Texture[] _texBgImg;

	public Material _matCircle;
	public Material _matSquare;


	int miBgVal;

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetBgColor()
	{
		// The index is drawn from _arrColorL's length and reused for _arrColorR, so the two arrays
		// are paired by index and _arrColorR must be at least as long.
		int iVal = Random.Range (0, _arrColorL.Length);

		if (Random.Range (0, 2) == 0) {
			_LeftColor = _arrColorL [iVal];
			_RightColor = _arrColorR [iVal];
		} else {
			_LeftColor = _arrColorR [iVal];
			_RightColor = _arrColorL [iVal];
		}

		_goBgLeft.GetComponent<SpriteRenderer> ().color = _LeftColor;
		_goBgRight.GetComponent<SpriteRenderer> ().color = _RightColor;

		if (iVal == 0) {
			miBgVal = Random.Range (0, _sprBgImg.Length);
			Camera.main.backgroundColor = Color.gray;
		} else {
			miBgVal = Random.Range (0, _sprBgImg.Length);
			Camera.main.backgroundColor = Color.white;
		}

		_goBgLeft.GetComponent<SpriteRenderer>().sprite = _sprBgImg[miBgVal];
		_goBgRight.GetComponent<SpriteRenderer>().sprite = _sprBgImg[miBgVal];

		SetPlayer ();

	}

	void SetPlayer()
	{
		// More textures unlock as the stored high score rises; a high score of 75 gives 4, so
		// Random.Range picks indices 0 to 3.
		int iDivision = 2;
		int iHighScore = PlayerPrefs.GetInt ("HighScore");

		if (iHighScore >= 30) {
			iDivision = 3;
		}

		if (iHighScore >= 60) {
			iDivision = 4;
		}

		if (iHighScore >= 100) {
			iDivision = 5;
		}

		if (iHighScore >= 150) {
			iDivision = 6;
		}

		if (iHighScore >= 200) {
			iDivision = _texBgImg.Length;
		}

		int iPlayerVal = Random.Range (0, iDivision);

		_matCircle.mainTexture = _texBgImg[iPlayerVal]; 

		int iPlayerVal1 = Random.Range (0, iDivision);

		// Redraws until the square's texture differs from the circle's.
		while (iPlayerVal1 == iPlayerVal) {
			iPlayerVal1 = Random.Range (0, iDivision);
		}

		_matSquare.mainTexture = _texBgImg[iPlayerVal1]; 

	}
}
