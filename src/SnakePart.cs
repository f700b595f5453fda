/*
 * A pooled ball that moves upward each frame at a shared speed and returns itself to the pool once
 * it passes the top of the screen. While the power timer runs or the Power tank ability is active,
 * it grows to powerUpScale. Outside the tutorial, it also resets or raises the shared current
 * power and applies the selected shop skin.
 */
using UnityEngine;
public class SnakePart : MonoBehaviour
{
    /// <summary>
    /// Ball Power up scale
    /// </summary>
    public float powerUpScale;
    public Balltypes typeOfBall; 

    [HideInInspector]
    public bool collidedone;


    private SpriteRenderer _currentSprite;
    private Quaternion roation;
    /// <summary>
    /// What happen when object start
    /// </summary>
    void OnEnable()
    {
        transform.localScale = Vector3.one;
        gameObject.GetComponent<SphereCollider>().enabled = true;
        // Caches the SpriteRenderer on child zero, which Update repaints every frame, so the
        // prefab needs a sprite on its first child.
        _currentSprite = transform.GetChild(0).GetComponent< SpriteRenderer>();
        transform.localRotation = roation;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Pins depth at -5 every frame, whatever movement happened before.
        transform.position = new Vector3(transform.position.x, transform.position.y,-5);
        if (TankController._instance.timeforPowerBalls > 0)
        {
            transform.localScale = new Vector3(powerUpScale, powerUpScale, powerUpScale);
        }
        else
        {
            // Once the timer runs out, outside the tutorial, power is reset to the start value on
            // every frame.
            transform.localScale = Vector3.one;
            if (!PlatfromController._instance._tutorialStarted)
                PlatfromController._instance.currentPower = PlatfromController._instance.startBallPower;
        }


        // Checked after the timer branch, so the Power ability overrides the reset to scale one. Its
        // bonus is added only on top of that reset, so it counts once and not every frame.
        if (TankController._instance.currentTankAbility == TankAbility.Power)
        {
            transform.localScale = new Vector3(powerUpScale, powerUpScale, powerUpScale);
            if (TankController._instance.timeforPowerBalls <= 0 && !PlatfromController._instance._tutorialStarted)
                PlatfromController._instance.currentPower = PlatfromController._instance.currentPower + PlatfromController._instance.startBallPower * 1.15f;
                
        }
   
        // Translate moves in local space, so the ball follows its rotation. For example, a speed
        // of 10 with a 0.02 smoothed delta moves it 0.2 units.
        transform.Translate(new Vector3(0, PlatfromController._instance.ballConstantSpeed
        * Time.smoothDeltaTime, 0));
        //Screen Position of ball
        Vector3 objectPos = Camera.main.WorldToScreenPoint(transform.position);
        if (PlatfromController.callFiveWave)
        {
                // The screen y is compared with Screen.height, and collidedone is cleared so the
                // next reuse starts fresh.
                if (objectPos.y > Screen.height)
                {
                    MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(this.gameObject);
                    collidedone = false;
                }
            
        }
        else
        {
            if (objectPos.y > Screen.height)
            {
                MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(this.gameObject);
                collidedone = false;
            }
        }
       
        // PlayerPrefs returns 0 for a missing key, so an unset choice picks the first entry; the
        // skin changes only when one is set, but the color is always applied.
        if (!PlatfromController._instance._tutorialStarted)
        {if (PlatfromController._instance.ShopData.ballShopData[PlayerPrefs.GetInt("SelectCurrentBall")].ballSkin != null)
            {
                _currentSprite.sprite = PlatfromController._instance.ShopData.ballShopData[PlayerPrefs.GetInt("SelectCurrentBall")].ballSkin;
            }
            _currentSprite.color = PlatfromController._instance.ShopData.ballShopData[PlayerPrefs.GetInt("SelectCurrentBall")].ballColor;
        }
    }

    public void MoveObject()
    {
    }

 }
