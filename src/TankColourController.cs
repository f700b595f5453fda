/*
 * Tints the tank's border sprite to signal timed power-ups and a shield. Each collect method
 * starts a coroutine that sets the border to the power-up colour and waits until the matching
 * TankController timer falls below startBlinkAfterPercentage percent of its starting value. The
 * coroutine then blinks every blinkSpeed seconds until the timer drops below 1 percent, and
 * finally clears the border. The power and rate effects also subtract from PlatfromController's
 * currentPower or ballRate as they end. Coroutines can overlap, and all of them write
 * tankBorder.color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TankColourController : MonoBehaviour
{
    public Color afterBallPowerCollect;
    public Color afterRatePowerCollect;
    public Color afterMutipleBallCollect;
    public SpriteRenderer tankBorder;
    /// <summary>
    /// Set in Awake, so the last TankColourController to wake is the one other scripts reach.
    /// </summary>
    public static TankColourController _instance;
    public int startBlinkAfterPercentage;
    public float blinkSpeed;
    private Color startColor;
    public float allTime;
    public bool stopblinking;


    private void Awake()
    {
        _instance = this;
    }


    void Start()
    {
        // Transparent black (alpha 0), so the resting border is invisible.
        startColor = new Color(0f, 0f, 0f, 0f);
        tankBorder.color = startColor;
    }

    public void BallPowerCollectEffect()
    {
        // The timer value at the moment of collection becomes the 100 percent reference for the
        // thresholds.
        StartCoroutine(ShowColorEffect(afterBallPowerCollect, TankController._instance.timeforPowerBalls));

    }
    public void BallRateCollectEffect()
    {
        StartCoroutine(ShowColorEffect2(afterRatePowerCollect, TankController._instance.timeforRateBalls));

    }
    public void BallMutipleCollectEffect()
    {
        StartCoroutine(ShowColorEffect3(afterMutipleBallCollect, TankController._instance.timeforMutipleBalls));
    }
    public void ShowSheildEffect()
    {
        StartCoroutine(ShowSheildBlink());

    }

    /// <summary>
    /// Blinks for a fixed count: the check blinks &gt; 3 ends it after the 4th on/off cycle, each cycle
    /// lasting 2 × blinkSpeed.
    /// </summary>
    IEnumerator ShowSheildBlink()
    {
        float blinks = 0;
        bool stopblinking = false;
        while (!stopblinking)
        {
            tankBorder.color = startColor;
            yield return new WaitForSeconds(blinkSpeed);
            tankBorder.color = afterMutipleBallCollect;
            yield return new WaitForSeconds(blinkSpeed);
            blinks++;
            if (blinks > 3)
                stopblinking = true;
        }
        tankBorder.color = startColor;
    }

    IEnumerator ShowColorEffect(Color _applyThis, float timeCurrent)
    {
        bool stopblinking = false;
        tankBorder.color = startColor;

        float time = 0;
        while (time <= 1)
        {
            // Each pass adds more than 1, so the loop ends after one pass in the same frame, and
            // Lerp with t above 1 sets the full colour.
            time += Time.deltaTime + 1;
            tankBorder.color = Color.Lerp(tankBorder.color, _applyThis, time);
        }

        // For example, with a starting time of 10 and startBlinkAfterPercentage 30, blinking
        // begins once the timer is below 3.
        yield return new WaitUntil(() => TankController._instance.timeforPowerBalls < timeCurrent / 100 * startBlinkAfterPercentage);
        tankBorder.color = startColor;

        // Each effect has its own stopblinking, so one effect ending does not cut another's
        // blinking or its bonus short.
        while (!stopblinking)
        {
            tankBorder.color = startColor;
            yield return new WaitForSeconds(blinkSpeed);
            tankBorder.color = _applyThis;
            yield return new WaitForSeconds(blinkSpeed);

            // Checked only after a full on/off cycle. With a starting time of 10, the loop ends
            // once the timer is below 0.1.
            if (TankController._instance.timeforPowerBalls < timeCurrent / 100 * 1)
                stopblinking = true;

        }

        tankBorder.color = startColor;
        // Tanks without the Power ability lose 1.30 × startBallPower; Power tanks lose 1.15 ×.
        if (TankController._instance.currentTankAbility != TankAbility.Power)
        {
            PlatfromController._instance.currentPower -= PlatfromController._instance.startBallPower * 1.30f;
        }
        else
        {
            PlatfromController._instance.currentPower -= PlatfromController._instance.startBallPower * 1.15f;
        }

    }
    IEnumerator ShowColorEffect2(Color _applyThis, float timeCurrent)
    {
        bool stopblinking = false;
        tankBorder.color = startColor;

        float time = 0;
        while (time <= 1)
        {
            time += Time.deltaTime + 1;
            tankBorder.color = Color.Lerp(tankBorder.color, _applyThis, time);
        }
        yield return new WaitUntil(() => TankController._instance.timeforRateBalls < timeCurrent / 100 * startBlinkAfterPercentage);
        tankBorder.color = startColor;

        while (!stopblinking)
        {
            tankBorder.color = startColor;
            yield return new WaitForSeconds(blinkSpeed);
            tankBorder.color = _applyThis;
            yield return new WaitForSeconds(blinkSpeed);

            if (TankController._instance.timeforRateBalls < timeCurrent / 100 * 1)
                stopblinking = true;

        }
        tankBorder.color = startColor;
        // Tanks without the Power ability lose the full startBallRate; Power tanks lose 0.20 ×
        // startBallRate.
        if (TankController._instance.currentTankAbility != TankAbility.Power)
        {
            PlatfromController._instance.ballRate -= PlatfromController._instance.startBallRate;
        }
        else
        {
            PlatfromController._instance.ballRate -= PlatfromController._instance.startBallRate * 0.20f;
        }

    }

    IEnumerator ShowColorEffect3(Color _applyThis, float timeCurrent)
    {
        bool stopblinking = false;
        tankBorder.color = startColor;

        float time = 0;
        while (time <= 1)
        {
            time += Time.deltaTime + 1;
            tankBorder.color = Color.Lerp(tankBorder.color, _applyThis, time);
        }
        // The multiple-ball effect only blinks and clears; it changes no platform value when it
        // ends.
        yield return new WaitUntil(() => TankController._instance.timeforMutipleBalls < timeCurrent / 100 * startBlinkAfterPercentage);

        tankBorder.color = startColor;

        while (!stopblinking)
        {
            tankBorder.color = startColor;
            yield return new WaitForSeconds(blinkSpeed);
            tankBorder.color = _applyThis;
            yield return new WaitForSeconds(blinkSpeed);

            if (TankController._instance.timeforMutipleBalls < timeCurrent / 100 * 1)
                stopblinking = true;

        }
        tankBorder.color = startColor;

    }

    void StopBlick()
    {
        stopblinking = true;
    }
}
