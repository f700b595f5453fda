/*
 * A sprite decal that picks a random sprite at `Start` and, when `randomColor` is set, takes on
 * `splatColor` and a random rotation. Each frame it scrolls down at the platform controller's
 * block speed and destroys itself below y -15.
 */
using UnityEngine;
using System.Collections.Generic;

public class Splatter : MonoBehaviour {
	public List<Sprite> sprites;
	[HideInInspector]
	public Color32 splatColor;
	SpriteRenderer spriteRenderer;
	[HideInInspector]
	public bool randomColor = true;

	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		// `PlatfromController._instance` must already exist when this object wakes, or reparenting
		// fails.
		transform.SetParent (PlatfromController._instance.spriteParent);
	}

	void Update ()
	{
		transform.position += new Vector3 (0, -1, 0) * PlatfromController._instance.blockMoveSpeed * Time.deltaTime;

		if (transform.position.y < -15) {
			Destroy (gameObject);
		}
	}

	
	// Use this for initialization
	void Start () {
		// Integer `Random.Range` excludes its upper bound, so every list index can be chosen; an
		// empty list throws here.
		spriteRenderer.sprite = sprites [Random.Range (0, sprites.Count)];
		// Callers that set `randomColor` false before `Start` runs keep the sprite's own colour
		// and rotation.
		if (randomColor) {
			ApplyStyle ();
		}
	}

	public void ApplyStyle () {
		spriteRenderer.color = splatColor;
		transform.rotation = Quaternion.Euler (0, 0, Random.Range (0, 360));

	}
}
