/*
 * Turns each child of this object into a fragment of a burst. Each fragment takes the texture and
 * tint of the broken piece, then scatters and fades over half a second.
 */
using UnityEngine;

public class Blast : MonoBehaviour {


	
	// Use this for initialization
	void Start () {
	
	}
	
	public void BlastItem(Texture texVal, Color colorVal)
	{
		foreach (Transform child in transform) {
			// One random scale is used for all three axes, so each fragment keeps its proportions.
			float fScale = Random.Range(0.15f, 0.25f);
			child.localScale = new Vector3(fScale, fScale, fScale);
			child.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
			child.gameObject.GetComponent<MeshRenderer>().material.color = colorVal;
			child.gameObject.GetComponent<MeshRenderer>().material.mainTexture = texVal;
			iTween.MoveBy(child.gameObject, new Vector3(Random.Range(-2f, 3f), Random.Range(-2f, 3f), child.gameObject.transform.position.z), 0.5f);
			iTween.FadeTo(child.gameObject, 0, 0.5f);
		}
	}


}
