/*
 * Holds the scene's audio sources so other scripts can play them through the static `_instance`.
 * `Awake` points `_instance` at whichever instance woke last.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager _instance;
	public AudioSource destroy;
	public AudioSource powercollect;
	public AudioSource coinCollect;
	public AudioSource click;
	public AudioSource GiftCollect;
	public AudioSource GiftAppear;
	public AudioSource ballHittingBlock;
	public AudioSource ballShooting;
	public AudioSource levelUp;
	public AudioSource blockbreak, blockbreak3D;
	public float startPitch, increasePitchBY;
	public int lastpitch;

	void Awake(){
		_instance = this;
	}

	public void IncreasePitch(){
	} 

	/// <summary>
	/// Only `startPitch` is reset to 1; `lastpitch` and `increasePitchBY` keep their values.
	/// </summary>
	public void ResetPitch(){
		startPitch = 1f;
	}

}
