/*
 * Reacts to collisions on a TV. A Ball hit swaps in the broken texture, plays a sound, turns on
 * gravity so the TV drops, and shows the smoke and sparks hidden at Start, while hitting the floor
 * plays a second sound.
 */
using UnityEngine;

public class tvHit : MonoBehaviour {

	public AudioClip TvHit;
	public AudioClip TvGroundHit;
	public Texture textureBroken;

	public GameObject Smoke;
	public GameObject spark;
	public bool TvHasFallen;
	// Use this for initialization
	void Start () {
		Smoke.SetActive (false);
		spark.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnCollisionEnter(Collision collision)
	{
		// Set on every collision, the ball hit itself included.
		TvHasFallen = true;

		if (collision.gameObject.tag.Equals("Ball"))
		{
			gameObject.GetComponent<MeshRenderer>().material.mainTexture = textureBroken;
			GetComponent<AudioSource>().PlayOneShot(TvHit);
			print("Ball hit");
			GetComponent<Rigidbody>().useGravity = true;
			Smoke.SetActive (true);
			spark.SetActive (true);
		}

		if (collision.gameObject.tag.Equals("floor"))
		{
			GetComponent<AudioSource>().PlayOneShot(TvGroundHit);
			print("Ground Hit");
		}
	}
}
