/*
 * Removes its own game object once `afterseconds` have passed, counting from when `Start` runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyParticle : MonoBehaviour {
	public float afterseconds;
	void Start ()
	{
		StartCoroutine (DestroyAfter(afterseconds));
	}

	IEnumerator DestroyAfter(float delay)
	{
		// `WaitForSeconds` uses scaled time, so the delay stretches when `Time.timeScale` is
		// lowered and never ends while it is zero.
		yield return new WaitForSeconds (delay);

		Destroy (gameObject);
	}
}
