/*
 * Cycles a UI Text's color toward colors picked at random from the ball data asset. Each pass
 * eases toward one color for about a second of frames, waits colorChangewaitduration, then clears
 * started and calls ChangColor to begin the next pass. While started is set, a call to ChangColor
 * does nothing, so no parallel pass starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CircleButtonColorChange : MonoBehaviour
{

    public float colorChangeSpeed;
    public float colorChangewaitduration;
    private float timer;
    Color32 colorValue;
    IEnumerator corotine;
    bool started;


    void Start()
    {
        ChangColor();
    }

    public void ChangColor()
    {
        if (!started)
        {
            started = true;
            corotine = Update_Fade();
            StopCoroutine(Update_Fade());
            StartCoroutine (Update_Fade());
        }
       
    }

    IEnumerator Update_Fade()
    {
        int colorNumber = Random.Range(0, UIManager._instance.ballData.colorsForCircleBackGround.Length);

        while (timer < 1f)
        {
            timer += Time.deltaTime;

            colorValue = Color.Lerp(colorValue, UIManager._instance.ballData.colorsForCircleBackGround[colorNumber], Time.deltaTime * (colorChangeSpeed));
            // Alpha is forced to 255 so the text stays opaque whatever alpha the palette color
            // has.
            colorValue.a = 255;

            transform.GetComponent<UnityEngine.UI.Text>().color = colorValue;

            yield return new WaitForSeconds(0);
        }
        yield return new WaitForSeconds(colorChangewaitduration);
        timer = 0;
        started = false;
        ChangColor();
    }
}
