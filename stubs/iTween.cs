// Stand-in for the iTween plug-in: MoveTo, MoveBy and FadeTo run as a component on the object, frame by frame, in a straight line.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { easeInExpo, easeOutExpo }

	int miKind;		// 0 move to, 1 move by, 2 fade to (the alpha in x)
	Vector3 mvFrom;
	Vector3 mvTo;
	float mfTime;
	float mfDelay;
	float mfDone;
	bool mbBegun;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	static float Get (Hashtable hash, string strKey)
	{
		return hash.ContainsKey (strKey) ? Convert.ToSingle (hash [strKey]) : 0f;
	}

	static void Add (GameObject go, int iKind, Vector3 vTo, float fTime, float fDelay)
	{
		iTween tween = go.AddComponent<iTween> ();
		tween.miKind = iKind;
		tween.mvTo = vTo;
		tween.mfTime = fTime;
		tween.mfDelay = fDelay;
	}

	public static void MoveTo (GameObject go, Hashtable hash)
	{
		// Only the y, time and delay keys are read, so x and z stay put and any easetype is
		// ignored, whereas iTween reads more keys and eases the motion.
		Add (go, 0, new Vector3 (0f, Get (hash, "y"), 0f), Get (hash, "time"), Get (hash, "delay"));
	}

	public static void MoveBy (GameObject go, Vector3 vAmount, float fTime)
	{
		Add (go, 1, vAmount, fTime, 0f);
	}

	public static void FadeTo (GameObject go, float fAlpha, float fTime)
	{
		Add (go, 2, new Vector3 (fAlpha, 0f, 0f), fTime, 0f);
	}

	void Update ()
	{
		mfDone += Time.deltaTime;
		if (mfDone < mfDelay) {
			return;
		}
		Material mat = miKind == 2 ? GetComponent<Renderer> ().material : null;
		if (!mbBegun) {
			mbBegun = true;
			mvFrom = miKind == 2 ? new Vector3 (mat.color.a, 0f, 0f) : transform.position;
			if (miKind == 0) {
				mvTo = new Vector3 (mvFrom.x, mvTo.y, mvFrom.z);
			} else if (miKind == 1) {
				mvTo = mvFrom + mvTo;
			}
		}
		Vector3 v = Vector3.Lerp (mvFrom, mvTo, (mfDone - mfDelay) / mfTime);
		if (miKind == 2) {
			mat.color.a = v.x;
		} else {
			transform.position = v;
		}
		enabled = mfDone < mfDelay + mfTime;
	}
}
