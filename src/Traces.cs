/*
 * A pooled trail sprite that scrolls down like the splatters and returns to `EasyObjectPool` below
 * y -11 instead of being destroyed. Its colour uses static state shared by all traces. While
 * `inside` is true, newly enabled traces reuse the colour last copied from a splatter; otherwise
 * they take the controller's trace colour.
 */
using UnityEngine;
using System.Collections.Generic;
using MarchingBytes;

public class Traces : MonoBehaviour {
	public List<Sprite> sprites;
	[HideInInspector]
	public Color32 splatColor;
	SpriteRenderer spriteRenderer;
	[HideInInspector]
	public bool randomColor = true;
	/// <summary>
	/// Static, so one trace touching a splatter changes the colour every later enabled trace may
	/// start with.
	/// </summary>
	static Color current;
	static bool inside;

	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		transform.SetParent (PlatfromController._instance.spriteParent);
	}

	void Update ()
	{
		transform.position += new Vector3 (0, -1, 0) * PlatfromController._instance.blockMoveSpeed * Time.deltaTime;

		if (transform.position.y < -11) {
			EasyObjectPool.instance.ReturnObjectToPool (gameObject);
		}
	}

	
	// Use this for initialization
	void Start () {
		// The sprite is chosen only on the first `Start`, so a trace reused from the pool keeps
		// its sprite.
		spriteRenderer.sprite = sprites [Random.Range (0, sprites.Count)];
	}
	void OnEnable()
	{
		// `OnEnable` runs each time the pool reactivates the object, so the colour is reapplied on
		// every reuse.
		if (inside) {
			spriteRenderer.color = current;

		} else {
			spriteRenderer.color = PlatfromController._instance.traceColor;
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "GameController") {
			// Objects tagged `GameController` are read as carrying a `Splatter`; its colour is
			// applied here and stored for later traces.
			spriteRenderer.color = other.gameObject.transform.GetComponent<Splatter> ().splatColor;
			current = other.gameObject.transform.GetComponent<Splatter> ().splatColor;
		}
		if (other.gameObject.tag == "sp2") {
			// This check is separate from the one above, so an object with this tag overrides any
			// splatter colour set in the same call.
			spriteRenderer.color = PlatfromController._instance.traceColorOnbg;
		}
	}
	void BackToNormal(){
		inside = false;
	}

	public void ApplyStyle () {
		spriteRenderer.color = splatColor;
		transform.rotation = Quaternion.Euler (0, 0, Random.Range (0, 360));

	}
}
