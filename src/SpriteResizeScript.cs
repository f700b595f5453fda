/*
 * Stretches this object's sprite to fill the main orthographic camera's view, each time the object
 * starts or is enabled. Objects without a SpriteRenderer are left alone.
 */
using UnityEngine;

public class SpriteResizeScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        this.Resize();
    }

    void OnEnable()
    {
        this.Resize();
    }

    void Resize()
    {
        SpriteRenderer spriteRenderer = this.GetComponent<SpriteRenderer>();

        if (spriteRenderer == null) return;

        this.transform.localScale = Vector3.one;

        float width = spriteRenderer.sprite.bounds.size.x;
        float height = spriteRenderer.sprite.bounds.size.y;

        // Example: an orthographic size of 5 on a 1080x1920 screen gives a view of 10 by 5.625
        // world units, so a 2 by 4 sprite is scaled 2.8125 by 2.5, not necessarily keeping its
        // proportions.
        float worldScreenHeight = Camera.main.orthographicSize * 2;
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        //Set me scale to match the screensize
        Vector3 currentScale = this.transform.localScale;
        currentScale.x = worldScreenWidth / width;
        this.transform.localScale = currentScale;

        currentScale = this.transform.localScale;
        currentScale.y = worldScreenHeight / height;
        this.transform.localScale = currentScale;

    }

}
