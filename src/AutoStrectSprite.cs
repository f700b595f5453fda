/*
 * Stretches the attached sprite once, at Start, so that its scale follows the main camera's
 * orthographic view height and the screen's aspect ratio.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class AutoStrectSprite : MonoBehaviour {

    public bool ExecuteOnUpdate;
    public bool KeepAspectRatio = true;

    void Start () {
        Resize(true);
    }

    private void Resize(bool keepAspect = false)
    {
        
        var renderer = GetComponent<SpriteRenderer>();
        
        float worldScreenHeight = Camera.main.orthographicSize * 2;
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
        Debug.LogError(worldScreenHeight+ " height "+ worldScreenWidth+" aaaa ");
        // Orthographic size 5 on a 1080x1920 screen gives height 10 and width 5.625, so a sprite 1
        // unit wide gets an x scale of 5.625 / 1 / 3 = 1.875.
        transform.localScale = new Vector3(worldScreenWidth / renderer.sprite.bounds.size.x / 3, worldScreenHeight / renderer.sprite.bounds.size.y / 6, 1);
        Debug.LogError(renderer.sprite.bounds.size.x + " sr.sprite.bounds.size.x " + renderer.sprite.bounds.size.y + " sr.sprite.bounds.size.y ");
    }
}
