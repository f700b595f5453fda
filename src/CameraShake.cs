/*
 * Sets up the camera for the player's cohort and runs a decaying shake. Awake publishes the
 * component as a static instance. Start picks the 3D or flat layout, sets tankYPos, and only then
 * records this object's resting pose. DoShake starts a per-frame jitter that shrinks by shakeDecay
 * each frame and then restores that pose. StopShake cancels the jitter and restores the pose
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform threeModelD;

    public Transform character;
    public Transform threeDPlane;
    
    public Vector3 camera3DRoatation;
    public Vector3 camera3DPosition;
    public float tankYpos3D;


    public float shakeIntensity = 0.5f;
    private Vector3 OriginalPos;
    private Quaternion OriginalRot;
    public float shakeDecay = 0.02f;

    #region shakePositonRotation
    public bool shakePosition;
    public bool shakeRotation;
    #endregion

    private bool isShakeRunning;

    public static CameraShake instance;
    bool tiltCamera;

    public float waitTimeToStartShake;
    public float waitTimeToStartTilt;
    /// <summary>
    /// Set only in Start: tankYpos3D in the 3D cohort, otherwise a fixed -2.32.
    /// </summary>
    [HideInInspector]
    public float tankYPos;
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        

        if(VoodooSauce.GetPlayerCohort()=="3D")
        {
            Camera.main.transform.Rotate(camera3DRoatation);
            Camera.main.transform.position = camera3DPosition;
            tankYPos = tankYpos3D;
        }
        else
        {
            tankYPos = -2.32f;
        }

        if (VoodooSauce.GetPlayerCohort()=="3D")
        {
            threeModelD.gameObject.SetActive(true);
            character.gameObject.SetActive(false);
            threeDPlane.gameObject.SetActive(true);
        }
        else
        {
            character.gameObject.SetActive(true);
            threeModelD.gameObject.SetActive(false);
            threeDPlane.gameObject.SetActive(false);
        }

        // Recorded after the cohort setup, so that if this object is the main camera, the shake
        // returns to the moved 3D pose.
        OriginalPos = transform.position;
        OriginalRot = transform.rotation;
    }

    public void DoShake()
    {
        // Started by name so that StopCoroutine with the same name in StopShake can cancel it.
        StartCoroutine("WaitAndShake");
    }

    public void StopShake()
    {
        // The coroutine's own reset at its end is skipped when it is stopped, so it is done here.
        StopCoroutine("WaitAndShake");
        isShakeRunning = false;
        transform.position = OriginalPos;
        transform.rotation = OriginalRot;
    }
    IEnumerator WaitAndShake()
    {
        // A second DoShake while one is running starts a coroutine that ends at once, so shakes
        // neither stack nor restart.
        if (!isShakeRunning)
        {
            isShakeRunning = true;

            float currentShakeIntensity = shakeIntensity;
            
            // With the defaults 0.5 and 0.02, the loop runs for about 25 frames. A shakeDecay of
            // zero or less keeps it running until StopShake.
            while (currentShakeIntensity > 0)
            {
                if (shakePosition)
                {
                    transform.position = OriginalPos + Random.insideUnitSphere * currentShakeIntensity;
                }

                if (shakeRotation)
                {
                    transform.rotation = new Quaternion(
                    OriginalRot.x + Random.Range(-currentShakeIntensity, currentShakeIntensity) * .2f,
                    OriginalRot.y + Random.Range(-currentShakeIntensity, currentShakeIntensity) * .2f,
                    OriginalRot.z + Random.Range(-currentShakeIntensity, currentShakeIntensity) * .2f,
                    OriginalRot.w + Random.Range(-currentShakeIntensity, currentShakeIntensity) * .2f);
                }

                currentShakeIntensity -= shakeDecay;
                yield return null;
            }
            isShakeRunning = false;
            transform.position = OriginalPos;
            transform.rotation = OriginalRot;
        }
    }
}
