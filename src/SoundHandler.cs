/*
 * Plays one-shot effects and background music through this object's AudioSource, but only while
 * the stored "Sound" preference is 1. A missing key reads as 0, so sounds stay silent until that
 * preference is set.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour {

	static SoundHandler mInstance;

	public AudioClip _audHit;
	public AudioClip _audCollect;
	public AudioClip _audClick;
	public AudioClip _audPopUp;
	public AudioClip _audSwap;

	// Use this for initialization
	void Start () {
		// The static instance is set in Start, so Instance returns null to any caller before this
		// object has started.
		mInstance = this;
	}

	public static SoundHandler Instance
	{
		get {
			return mInstance;
		}
	}

	public void PlayClick () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			gameObject.GetComponent<AudioSource>().PlayOneShot (_audClick);
		}
	}

	public void PlayCollect () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			gameObject.GetComponent<AudioSource>().PlayOneShot (_audCollect);
		}
	}

	public void PlayHit () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			gameObject.GetComponent<AudioSource>().PlayOneShot (_audHit);
		}
	}

	public void PlayPopUp () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			gameObject.GetComponent<AudioSource>().PlayOneShot (_audPopUp);
		}
	}

	public void PlaySwap () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			gameObject.GetComponent<AudioSource>().PlayOneShot (_audSwap);
		}
	}

	public void PlayBGM(bool val)
	{
		if (val) {

			if (PlayerPrefs.GetInt ("Sound") == 1) {
				gameObject.GetComponent<AudioSource> ().Play ();
			}
		} else {
			// Pausing does not check the preference, unlike starting.
			gameObject.GetComponent<AudioSource> ().Pause ();
		}
	}
}
