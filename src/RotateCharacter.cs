using UnityEngine;

public class RotateCharacter : MonoBehaviour {

	float xSpeed = 0.0f;
	float ySpeed = 50.0f;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		// deltaTime makes this 50 degrees per second around Y at any frame rate.
		transform.Rotate(xSpeed * Time.deltaTime, -ySpeed * Time.deltaTime, 0);
	}
}
