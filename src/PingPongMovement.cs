using UnityEngine;

public class PingPongMovement : MonoBehaviour
{
	public Vector3 _vMovementDirection;			//Possible movement direction x,y & z
	public Vector3 _vMovementSpeed;				//Possible movement speed x,y & z

	Vector3 mvInitialPos;

	bool mbStart;

	// Use this for initialization
	void Start () {
		mvInitialPos = transform.localPosition;
		Invoke ("AfterDelay", Random.Range (0.1f, 1f));
	}

	void AfterDelay()
	{
		mbStart = true;
	}
	
	// Update is called once per frame
	//Here we calculate the x,y,z sepratly, so that we can assign
	//different values to this component for x,y,z on run time
	//if variable direction x or y is 0 then there will be no movement
	//in that direction
	void Update ()
	{
		if (mbStart) {
			float x = 0f;
			float y = 0f;

			if (_vMovementDirection.x != 0f) {
				x = Mathf.PingPong (Time.time * _vMovementSpeed.x, _vMovementDirection.x);
			}

			if (_vMovementDirection.y != 0f) {
				y = Mathf.PingPong (Time.time * _vMovementSpeed.y, _vMovementDirection.y);
			}

			transform.localPosition = new Vector3 (mvInitialPos.x + x, mvInitialPos.y + y, mvInitialPos.z);
		}
	}
}
