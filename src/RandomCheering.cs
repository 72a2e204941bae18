/*
 * Once, one second after Start, sets the animator's RandomAnim integer to a random value from 0 to
 * 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomCheering : MonoBehaviour {

	private void Start()
	{
		StartCoroutine(RandomAnim());
	}

	IEnumerator RandomAnim()
	{
		yield return new WaitForSeconds(1f);
		GetComponent<Animator>().SetInteger("RandAnim", Random.Range(0, 6));
		yield return new WaitForSeconds(1f);
	}

}
