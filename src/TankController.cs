/*
 * Runs the player's tank. OnEnable picks a 2D or 3D body from the player cohort, registers the
 * tank with PlatfromController, loads the selected tank's ability and skin from PlayerPrefs, and
 * works out the horizontal clamp limit. Each frame, Update clamps the position, counts down the
 * power-up timers, builds up a fire counter from ballRate and takes pooled "SnakeParts" balls in a
 * pattern set by the ability, then sphere-casts upward for obstacles. The collision callbacks
 * collect power-ups and turn obstacle contact into blocking, death or a spent shield. State is
 * shared through static singletons such as PlatfromController._instance.
 */
using MarchingBytes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Exposes itself through the static _instance, so other scripts always see the tank that most
/// recently ran Awake.
/// </summary>
public class TankController : MonoBehaviour
{

    /// <summary>
    /// World units per second that the 3D tank descends in MoveToPos; it is multiplied by
    /// Time.deltaTime on each frame.
    /// </summary>
    public float tankMoveSpeed;
    /// <summary>
    /// OnEnable activates exactly one of these two bodies, based on the player cohort.
    /// </summary>
    public Transform tankINTwoD, tankINThreeD;
    /// <summary>
    /// In the 3D cohort, Update places a pooled "Trace" object at each of these points whenever
    /// traceCounter passes 0.2.
    /// </summary>
    public Transform leftTrance, rightTrance;
    /// <summary>
    /// The threshold for shotGunCounter. That counter gains Time.deltaTime + 0.1 on each fire tick
    /// of a ShotGun tank, so this sets how many ticks pass between volleys.
    /// </summary>
    public float shotGunSpeed;
    [HideInInspector]
    public TankAbility currentTankAbility;
    /// <summary>
    /// Assigned in Awake. If several tanks exist, it holds the last one to wake.
    /// </summary>
    public static TankController _instance;
    /// <summary>
    /// Gets the selected tank skin in OnEnable. When a shield absorbs a hit, it switches to the
    /// skin of shop tank 0.
    /// </summary>
    public SpriteRenderer tankSprite;
    /// <summary>
    /// ballSpawnPos1 and ballSpawnPos2 are the two DoubleShoot muzzles. Both balls take
    /// ballSpawnPos1's local rotation.
    /// </summary>
    public Transform ballSpawnPos1;
    public Transform ballSpawnPos2;
    /// <summary>
    /// simpleBallRight and simpleBallLeft are the alternating extra muzzles used while
    /// timeforMutipleBalls is above zero.
    /// </summary>
    public Transform simpleBallRight;
    public Transform simpleBallLeft;
    /// <summary>
    /// power, speed and mutipleBall are popups shown for one second after a pickup. OnEnable tints
    /// each one and its child TextMesh with the level's score colour.
    /// </summary>
    public Transform power;
    public Transform speed;
    public Transform mutipleBall;
    /// <summary>
    /// Muzzles for the Sideway ability's extra pair of balls.
    /// </summary>
    public Transform sideLeft;
    public Transform sideRight;
    /// <summary>
    /// Muzzles for the Triple ability's extra pair of balls.
    /// </summary>
    public Transform tripleLeft;
    public Transform tripleRight;
    /// <summary>
    /// The single muzzle used on every tick by the ShootingSpeed and Triple abilities.
    /// </summary>
    public Transform middlePos;
    /// <summary>
    /// defaultRight and defaultleft are the alternating muzzles used by abilities that have no
    /// pattern of their own.
    /// </summary>
    public Transform defaultRight;
    public Transform defaultleft;
    /// <summary>
    /// Static, so it is shared by all tanks. It is set to true in each OnEnable.
    /// </summary>
    public static bool startFire;
    /// <summary>
    /// A ShotGun tank picks one of these three groups at random per volley. Every transform in the
    /// chosen group fires one ball.
    /// </summary>
    public Transform[] shotGunPosGrp1;
    public Transform[] shotGunPosGrp2;
    public Transform[] shotGunPosGrp3;
    /// <summary>
    /// Start colours for the collect particle of the speed, power and multiple-ball pickups.
    /// </summary>
    public Color _powerUPColor;
    public Color _speedColor;
    public Color _mBallColor;
    /// <summary>
    /// Remaining seconds for each power-up. A pickup adds PlatfromController's duration to the
    /// timer, so repeated pickups stack. Update counts each timer down while it is positive.
    /// </summary>
    public float timeforPowerBalls;
    public float timeforRateBalls;
    public float timeforMutipleBalls;
    /// <summary>
    /// The pool that every ball is taken from. It must match a pool set up in EasyObjectPool.
    /// </summary>
    string poolName = "SnakeParts";
    /// <summary>
    /// True while MoveToPos is descending. Update skips pinning y during that time.
    /// </summary>
    bool moveTank;
    /// <summary>
    /// posScreen.x is the right screen edge in world units minus a margin. Update clamps x to the
    /// symmetric range ±posScreen.x.
    /// </summary>
    Vector3 posScreen;
    /// <summary>
    /// World position of the pointer. A side contact with an obstacle is released only when the
    /// pointer lies away from that obstacle.
    /// </summary>
    Vector3 refrencePosTank;
    public int tankNumber;
    Vector3 pos;
    /// <summary>
    /// The fire accumulator. Every full 15 units gives one pass of the firing loop.
    /// </summary>
    float counter;
    /// <summary>
    /// Grows on each ShotGun fire tick and resets to zero when a volley fires.
    /// </summary>
    float shotGunCounter;
    /// <summary>
    /// Grows with scroll speed in the 3D cohort and resets when traces are spawned.
    /// </summary>
    float traceCounter;
    /// <summary>
    /// Despite their names, these flags only flip on each use to alternate muzzles or to skip every
    /// other tick. Nothing random is drawn for them.
    /// </summary>
    bool randomPos, randomPos2, randomPos3, randomPos4;
    /// <summary>
    /// Receives the result of the upward sphere cast in Update.
    /// </summary>
    RaycastHit hit;
    private void Awake()
    {
        // Runs before OnEnable on the same object, so _instance is set before OnEnable registers
        // the tank with PlatfromController.
        _instance = this;
    }
    void Start()
    {
        // SetParent keeps the world position by default. Resetting localScale afterwards makes the
        // tank take on the parent's scale.
        gameObject.transform.SetParent(PlatfromController._instance.spriteParent);
        transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Snaps y to the 3D model's height, then lowers the tank by tankMoveSpeed * deltaTime per
    /// frame until y is at or below tankYpos3D. It then clears moveTank so Update resumes pinning
    /// y. Example: a speed of 6 at 60 fps moves about 0.1 per frame. The last step can overshoot
    /// the target slightly.
    /// </summary>
    IEnumerator MoveToPos()
    {
        transform.position = new Vector3(transform.position.x, CameraShake.instance.threeModelD.position.y, transform.position.z);
        // Waits one frame after the snap before the descent begins.
        yield return new WaitForEndOfFrame();
        float ymove = 0;
        while (transform.position.y > CameraShake.instance.tankYpos3D)
        {
            ymove = tankMoveSpeed * Time.deltaTime;
            transform.position = new Vector3(transform.position.x, transform.position.y - ymove, transform.position.z);
            yield return new WaitForEndOfFrame();
        }
        moveTank = false;
    }
    /// <summary>
    /// The order matters here. The ability must be set before the skin checks read it, and the shop
    /// lookups need PlatfromController._instance and its ShopData to exist.
    /// </summary>
    void OnEnable()
    {
        // The 3D cohort enables the 3D body and starts the descent from above. Other cohorts use
        // the 2D body, and y is pinned at once.
        if (VoodooSauce.GetPlayerCohort() == "3D")
        {
            tankINTwoD.gameObject.SetActive(false);
            tankINThreeD.gameObject.SetActive(true);
            moveTank = true;
            StartCoroutine(MoveToPos());
        }
        else
        {
            tankINTwoD.gameObject.SetActive(true);
            tankINThreeD.gameObject.SetActive(false);
            moveTank = false;
        }
        startFire = true;
        transform.SetParent(PlatfromController._instance.spriteParent);
        // Added to the shared list here. OnDestroy removes it only outside the tutorial.
        PlatfromController.playersList.Add(gameObject);
        PlatfromController._instance.tanklatestPos = transform.position;

        // The saved TankNumber is used only outside the tutorial. Otherwise tankNumber becomes 1,
        // and either the tutorial ball rate and power are applied or, when neither booster is
        // active, HomeStats resets the values.
        if (PlayerPrefs.HasKey("TankNumber") && PlatfromController._instance._tutorialStarted == false)
        {
            tankNumber = PlayerPrefs.GetInt("TankNumber");
        }
        else
        {
            tankNumber = 1;
            if (PlatfromController._instance._tutorialStarted)
            {
                PlatfromController._instance.ballRate = UIManager._instance.ballData.tutorialBallRate;
                PlatfromController._instance.currentPower = UIManager._instance.ballData.tutorialBallPower;
            }
            else
            {
                if (!PlatfromController.isPowerBooster && !PlatfromController.isSpeedBooster)
                {
                    HomeStats._instance.SetValue();
                }
            }


        }
        // Must come before the skin blocks, because the second block tests currentTankAbility.
        SetCurrentTankAbility();
        // Both blocks assign the same skin. Its index comes from SelectCurrentTank, plus
        // CurrentTankSkin when newSkinSelect is nonzero. The net effect: a Shield tank gets its
        // skin only when sheildLife is set, and every other tank always gets it.
        if (PlatfromController._instance.sheildLife)
        {
            if (PlayerPrefs.GetInt("newSkinSelect") == 0)
            {
                tankSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankSkin;
            }
            else
            {
                tankSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankNewSkins[PlayerPrefs.GetInt("CurrentTankSkin")].tankSkin;
            }
        }
        if (currentTankAbility != TankAbility.Shield)
        {
            if (PlayerPrefs.GetInt("newSkinSelect") == 0)
            {
                tankSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankSkin;
            }
            else
            {
                tankSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankNewSkins[PlayerPrefs.GetInt("CurrentTankSkin")].tankSkin;
            }
        }
        // Needs Camera.main and the current screen size. It sets the x clamp limit used from the
        // first Update on.
        SetPosTank();
        // Tints the three popups and their labels to match the level's score text colour.
        power.GetComponent<SpriteRenderer>().color = PlatfromController._instance.levelSystemData.scoreTextColor;
        speed.GetComponent<SpriteRenderer>().color = PlatfromController._instance.levelSystemData.scoreTextColor;
        mutipleBall.GetComponent<SpriteRenderer>().color = PlatfromController._instance.levelSystemData.scoreTextColor;
        power.GetChild(0).GetComponent<TextMesh>().color = PlatfromController._instance.levelSystemData.scoreTextColor;
        speed.GetChild(0).GetComponent<TextMesh>().color = PlatfromController._instance.levelSystemData.scoreTextColor;
        mutipleBall.GetChild(0).GetComponent<TextMesh>().color = PlatfromController._instance.levelSystemData.scoreTextColor;
    }
    /// <summary>
    /// Reads the ability of the shop tank at index SelectCurrentTank. MovementSpeed doubles
    /// dragSestivity and uses a 0.71 × 0.71 collider. Power scales dragSestivity by 0.6 and widens
    /// the collider to 0.82. Each scaling multiplies the current value, so every call compounds it.
    /// The other abilities need no setup here; they act only through Update's firing branches.
    /// </summary>
    public void SetCurrentTankAbility()
    {
        currentTankAbility = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankAbility;
        if (currentTankAbility == TankAbility.DoubleShoot)
        {
        }
        else if (currentTankAbility == TankAbility.MovementSpeed)
        {
            PlatfromController._instance.dragSestivity = PlatfromController._instance.dragSestivity * 2f;
            transform.GetComponent<BoxCollider>().size = new Vector3(0.71f, 0.71f, 1);
        }
        else if (currentTankAbility == TankAbility.Power)
        {
            transform.GetComponent<BoxCollider>().size = new Vector3(0.82f, 0.71f, 1);
            PlatfromController._instance.dragSestivity = PlatfromController._instance.dragSestivity * 0.6f;
        }
        else if (currentTankAbility == TankAbility.Shield)
        {
        }
        else if (currentTankAbility == TankAbility.ShootingSpeed)
        {
        }
        else if (currentTankAbility == TankAbility.Sideway)
        {
        }
        else if (currentTankAbility == TankAbility.Triple)
        {
        }
    }
    /// <summary>
    /// ScreenToWorldPoint at (Screen.width, 0, 0) gives the world x of the right screen edge. A
    /// margin is subtracted: 0.56 on device models containing "iPad", 0.42 otherwise. Example: an
    /// edge at 2.8 on a phone gives 2.38, so x stays within [-2.38, 2.38].
    /// </summary>
    public void SetPosTank()
    {
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            Debug.LogError("This");
            posScreen = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
            posScreen.x = posScreen.x - 0.56f;
        }
        else
        {
            posScreen = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
            posScreen.x = posScreen.x - 0.42f;
        }
    }
    /// <summary>
    /// Clears the shield flag before creating a fresh player1 prefab, so the new tank starts
    /// without a shield.
    /// </summary>
    void SpawnPlayer()
    {
        PlatfromController._instance.sheildLife = false;
        Instantiate(PlatfromController._instance.player1);
    }
    /// <summary>
    /// Tear-down for a lost tank. It optionally triggers haptic feedback and destroys every object
    /// tagged "part". If PlatfromController asks for it, a tutorial tank is respawned after 1.5.
    /// Outside the tutorial, the tank leaves playersList and game over is raised.
    /// </summary>
    private void OnDestroy()
    {
        if (UIManager.isVibration)
        {
            iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Failure);
        }
        GameObject[] parts = GameObject.FindGameObjectsWithTag("part");
        for (int i = 0; i < parts.Length; i++)
        {
            Destroy(parts[i]);
        }

        if (PlatfromController._instance.tankNeeded)
        {
            PlatfromController._instance.SpwanPlayerTutorial(1.5f);
        }
        if (PlatfromController._instance._tutorialStarted == false)
        {
            // A NullReferenceException from either call is caught and ignored. This ensures the
            // time scale below is still reset to 1.
            try
            {
                PlatfromController.playersList.Remove(gameObject);
                CameraMovement._insatnce.GameOver();
            }
            catch (System.NullReferenceException)
            {

            }
        }
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Called through Invoke 0.1 s after the 3D death animation starts. It spawns the 3D death
    /// effect, plays the sound and destroys the tank.
    /// </summary>
    private void GiveDeath()
    {
        Instantiate(PlatfromController._instance.playerDeathd, gameObject.transform.position, Quaternion.identity);
        SoundManager._instance.destroy.Play();
        Destroy(gameObject);
    }

    /// <summary>
    /// Works out which side of the obstacle is touched by comparing the first contact point with
    /// the obstacle's bounds centre. The band widths come from this tank's own collider size, not
    /// the obstacle's. A contact above the centre does nothing. A contact below the centre within
    /// half the tank's width kills the tank or spends the shield. A side contact may release the
    /// block.
    /// </summary>
    void OnCollisionStay(Collision other)
    {

        if (other.gameObject.tag == "Obstacles")
        {
            // Movement is blocked at the start of every stay step. Only the side branches can
            // release it.
            PlatfromController._instance.stopMoving = true;
            Collider collider = other.collider;

            float colliderBoundsWeight = GetComponent<Collider>().bounds.size.x;
            float colliderBoundsHeight = GetComponent<Collider>().bounds.size.y;

            Vector3 pointCollisionPosition = other.contacts[0].point;
            Vector3 pointColliderCenter = collider.bounds.center;

            // Example: an obstacle centred at (0, 5) and a tank 0.71 wide. A contact at (0.2, 5.3)
            // lands here and changes nothing. A contact at (0.2, 4.6) is below the centre and
            // within ±0.355, so it takes the next branch.
            if (pointCollisionPosition.y > pointColliderCenter.y
               && pointCollisionPosition.x < pointColliderCenter.x + colliderBoundsWeight / 2
               && pointCollisionPosition.x > pointColliderCenter.x - colliderBoundsWeight / 2)
            {

            }
            else if (pointCollisionPosition.y < pointColliderCenter.y
               && pointCollisionPosition.x < pointColliderCenter.x + colliderBoundsWeight / 2
               && pointCollisionPosition.x > pointColliderCenter.x - colliderBoundsWeight / 2)
            {
                // Call Death as well as Shake
                if (!PlatfromController._instance.sheildLife)
                {
                    // A hit from below without a shield.
                    CameraShake.instance.DoShake();
                    if (VoodooSauce.GetPlayerCohort() == "3D")
                    {
                        tankINThreeD.GetComponent<Animator>().Play("Death");
                        // OnCollisionStay runs on every physics step during the 0.1 s delay. This
                        // guard keeps GiveDeath from being scheduled more than once.
                        if (!IsInvoking("GiveDeath"))
                        {
                            Invoke("GiveDeath", 0.1f);
                        }
                    }
                    else
                    {
                        // The 2D cohort dies at once, with no animation delay.
                        Instantiate(PlatfromController._instance.playerDeathEffect, gameObject.transform.position, Quaternion.identity);
                        SoundManager._instance.destroy.Play();
                        Destroy(gameObject);
                    }
                }
                else
                {
                    // The shield absorbs the hit. The obstacle is destroyed, the skin reverts to
                    // shop tank 0, and a break effect is spawned. sheildLife stays true for 0.5 s,
                    // so hits in that window are also absorbed.
                    Invoke("SetFasleSheild", 0.5f);
                    CameraShake.instance.DoShake();
                    SoundManager._instance.destroy.Play();
                    Destroy(other.gameObject);
                    tankSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[0].tankSkin;
                    TankColourController._instance.ShowSheildEffect();
                    GameObject breakEffect = null;
                    if (VoodooSauce.GetPlayerCohort() == "3D")
                    {
                        breakEffect = Instantiate(PlatfromController._instance.blockBreakD, other.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        breakEffect = Instantiate(PlatfromController._instance.blockBreak, other.transform.position, Quaternion.identity);
                    }

                    // Colours the break particles with the wall type's colour. Wall types not
                    // listed here keep the prefab's colour.
                    if (other.gameObject.transform.GetComponent<Platfrom>().typeofwall == TypesOfWall.Wall0)
                    {
                        breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wall0.wallColor;
                    }
                    else if (other.transform.GetComponent<Platfrom>().typeofwall == TypesOfWall.WallSmall)
                    {
                        breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallSmall.wallColor;
                    }
                    else if (other.gameObject.transform.GetComponent<Platfrom>().typeofwall == TypesOfWall.WallMedium)
                    {
                        breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallMedium.wallColor;
                    }
                    else if (other.gameObject.transform.GetComponent<Platfrom>().typeofwall == TypesOfWall.WallLarge)
                    {
                        breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallLarge.wallColor;
                    }
                }

            }
            else if (pointCollisionPosition.x > pointColliderCenter.x
                && pointCollisionPosition.y < pointColliderCenter.y + colliderBoundsHeight / 2
               && pointCollisionPosition.y > pointColliderCenter.y - colliderBoundsHeight / 2)
            {
                // Right-side contact: the block is lifted only if the pointer lies to the right of
                // the tank, meaning the drag moves away from the obstacle.
                refrencePosTank = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (refrencePosTank.x > transform.position.x)
                {
                    PlatfromController._instance.stopMoving = false;
                }
            }
            else if (pointCollisionPosition.x < pointColliderCenter.x
                && pointCollisionPosition.y < pointColliderCenter.y + colliderBoundsHeight / 2
               && pointCollisionPosition.y > pointColliderCenter.y - colliderBoundsHeight / 2)
            {
                // Left-side contact, mirrored: the block is lifted only when the pointer lies to
                // the left of the tank.
                refrencePosTank = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (refrencePosTank.x < transform.position.x)
                {
                    PlatfromController._instance.stopMoving = false;
                }
            }

        }
    }
    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "Obstacles")
        {
            // Leaving any obstacle always lifts the movement block.
            PlatfromController._instance.stopMoving = false;
        }
    }
    /// <summary>
    /// Hides all three popups, whichever one was shown. A pending call from an earlier pickup can
    /// hide a newer popup before its full second has passed.
    /// </summary>
    void AnimationEnd()
    {
        speed.gameObject.SetActive(false);
        power.gameObject.SetActive(false);
        mutipleBall.gameObject.SetActive(false);
    }
    /// <summary>
    /// Handles pickups by tag. "Destroy" raises the ball rate, "SpawnItem" raises the power, and
    /// "MBall" extends the multiple-ball timer. Each pickup is destroyed after its effect,
    /// particle, sound and popup. Touching an "Obstacles" object only blocks movement and records
    /// the tank's position.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Destroy")
        {
            PlatfromController._instance.collectPowerUP = true;
            // In the tutorial, the rate is set to a fixed post-pickup value and the rate timer is
            // not extended.
            if (PlatfromController._instance._tutorialStarted)
            {
                PlatfromController._instance.ballRate = UIManager._instance.ballData.tutorialBallRateAfterPowerUp;
            }
            else
            {
                // Mission progress for collected power-ups is counted only outside the tutorial
                // for this pickup and the power pickup. The MBall pickup always counts it.
                ShopController._instance.Setprogrees(TankUnlockMission.CollectNummberOfPowerUP, 1L);
                if (currentTankAbility != TankAbility.Power)
                {
                    // Example: with startBallRate 2 and ballRate 2, a normal tank goes to 4, while
                    // a Power tank gets only +0.4 and goes to 2.4.
                    PlatfromController._instance.ballRate = PlatfromController._instance.ballRate + PlatfromController._instance.startBallRate;
                }
                else
                {
                    PlatfromController._instance.ballRate = PlatfromController._instance.ballRate + (PlatfromController._instance.startBallRate * 0.2f);
                }
                timeforRateBalls = timeforRateBalls + PlatfromController._instance.timeFforRateBalls;
            }
            TankColourController._instance.BallRateCollectEffect();
            GameObject particle = Instantiate(PlatfromController._instance.lifeItemParticle, other.gameObject.transform.position, Quaternion.identity);
            particle.GetComponent<ParticleSystem>().startColor = _speedColor;
            SoundManager._instance.powercollect.Play();
            speed.gameObject.SetActive(true);
            Invoke("AnimationEnd", 1f);
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "SpawnItem")
        {
            PlatfromController._instance.collectPowerUP = true;
            if (PlatfromController._instance._tutorialStarted)
            {
                PlatfromController._instance.currentPower = UIManager._instance.ballData.tutorialBallPowerAfterPowerUp;
                timeforPowerBalls = timeforPowerBalls + PlatfromController._instance.timeFforPowerBalls;
            }
            else
            {
                ShopController._instance.Setprogrees(TankUnlockMission.CollectNummberOfPowerUP, 1L);
                if (currentTankAbility != TankAbility.Power)
                {
                    // Example: with startBallPower 10 and currentPower 10, a normal tank goes to
                    // 23 and a Power tank to 21.5. In the tutorial, the power is instead set to a
                    // fixed value.
                    PlatfromController._instance.currentPower = PlatfromController._instance.currentPower + (PlatfromController._instance.startBallPower * 1.3f);
                }
                else
                {
                    PlatfromController._instance.currentPower = PlatfromController._instance.currentPower + (PlatfromController._instance.startBallPower * 1.15f);
                }
                timeforPowerBalls = timeforPowerBalls + PlatfromController._instance.timeFforPowerBalls;
            }


            TankColourController._instance.BallPowerCollectEffect();
            GameObject particle = Instantiate(PlatfromController._instance.lifeItemParticle, other.gameObject.transform.position, Quaternion.identity);
            particle.GetComponent<ParticleSystem>().startColor = _powerUPColor;
            SoundManager._instance.powercollect.Play();
            power.gameObject.SetActive(true);
            Invoke("AnimationEnd", 1f);
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "Obstacles")
        {

            PlatfromController._instance.stopMoving = true;
            // Records where the tank stood when it touched the obstacle.
            PlatfromController._instance.tanklatestPos = transform.position;
        }
        else if (other.gameObject.tag == "MBall")
        {
            ShopController._instance.Setprogrees(TankUnlockMission.CollectNummberOfPowerUP, 1L);
            timeforMutipleBalls = timeforMutipleBalls + PlatfromController._instance.timeFforMutipleBalls;
            TankColourController._instance.BallMutipleCollectEffect();
            GameObject particle = Instantiate(PlatfromController._instance.lifeItemParticle, other.gameObject.transform.position, Quaternion.identity);
            particle.GetComponent<ParticleSystem>().startColor = _mBallColor;
            SoundManager._instance.powercollect.Play();
            mutipleBall.gameObject.SetActive(true);
            Invoke("AnimationEnd", 1f);
            Destroy(other.gameObject);
        }
    }
    private void OnMouseDown()
    {
        // Clicking or touching the tank's own collider lifts the movement block.
        PlatfromController._instance.stopMoving = false;
    }
    void Update()
    {
        if (VoodooSauce.GetPlayerCohort() == "3D")
        {
            // Because the increment is scaled by blockMoveSpeed, the spacing of the traces follows
            // the scroll speed.
            traceCounter = traceCounter + Time.deltaTime * PlatfromController._instance.blockMoveSpeed;
            if (traceCounter > 0.2f)
            {
                EasyObjectPool.instance.GetObjectFromPool("Trace", leftTrance.gameObject.transform.position, Quaternion.identity);
                EasyObjectPool.instance.GetObjectFromPool("Trace", rightTrance.gameObject.transform.position, Quaternion.identity);

                traceCounter = 0;
            }
        }
        if (currentTankAbility == TankAbility.ShootingSpeed)
        {
            // Overwrites ballRate on every frame. For a ShootingSpeed tank, this replaces any
            // increase from a speed pickup on the next frame.
            PlatfromController._instance.ballRate = PlatfromController._instance.startBallRate * 1.5f;
        }
        // All three timers write the same allTime field. When several timers are running, the last
        // one written in this order wins.
        if (timeforRateBalls > 0)
        {
            timeforRateBalls = timeforRateBalls - (Time.deltaTime * 1);
            TankColourController._instance.allTime = timeforRateBalls;
        }

        if (timeforPowerBalls > 0)
        {
            timeforPowerBalls = timeforPowerBalls - (Time.deltaTime * 1);
            TankColourController._instance.allTime = timeforPowerBalls;
        }

        if (timeforMutipleBalls > 0)
        {
            timeforMutipleBalls = timeforMutipleBalls - (Time.deltaTime * 1);
            TankColourController._instance.allTime = timeforMutipleBalls;
        }
        pos = transform.position;
        // x is clamped to ±posScreen.x. While the tank is not descending, y is pinned to tankYPos
        // because min and max are equal.
        pos.x = Mathf.Clamp(transform.position.x, -posScreen.x, posScreen.x);
        if (!moveTank)
        {
            pos.y = Mathf.Clamp(transform.position.y, CameraShake.instance.tankYPos, CameraShake.instance.tankYPos);
        }

        transform.position = pos;

        if (!PlatfromController._instance.StopFire)
        {
            if (!PlatfromController.pasueGame)
            {
                // The counter gains deltaTime plus ballRate on each frame. Example: with ballRate
                // 5 at 60 fps, it passes 15 on the third frame. A counter of 31.2 gives two loop
                // passes.
                counter = counter + Time.deltaTime + PlatfromController._instance.ballRate;
                if (counter > 15f)
                {
                    // One pass of the firing pattern per full 15 in the counter.
                    for (int i = 0; i < (int)(counter / 15f); i++)
                    {
                        if (currentTankAbility != TankAbility.ShotGun)
                        {
                            if (currentTankAbility == TankAbility.DoubleShoot)
                            {
                                // DoubleShoot fires two balls on every pass and plays no shot
                                // sound.
                                var vSnakePart1 = EasyObjectPool.instance.GetObjectFromPool(poolName, ballSpawnPos1.transform.position, ballSpawnPos1.transform.localRotation);
                                vSnakePart1.GetComponent<SnakePart>().collidedone = false;
                                vSnakePart1.transform.SetParent(PlatfromController._instance.spriteParent);

                                var vSnakePart2 = EasyObjectPool.instance.GetObjectFromPool(poolName, ballSpawnPos2.transform.position, ballSpawnPos1.transform.localRotation);
                                vSnakePart2.GetComponent<SnakePart>().collidedone = false;
                                vSnakePart2.transform.SetParent(PlatfromController._instance.spriteParent);
                            }
                            else
                            {
                                // ShootingSpeed and Triple both fire from middlePos on every pass.
                                // The branches differ only in flipping randomPos.
                                if (currentTankAbility == TankAbility.ShootingSpeed || currentTankAbility == TankAbility.Triple)
                                {
                                    if (randomPos)
                                    {
                                        randomPos = false;
                                        SoundManager._instance.ballShooting.Play();
                                        var vSnakePart3 = EasyObjectPool.instance.GetObjectFromPool(poolName, middlePos.transform.position, middlePos.transform.localRotation);
                                        vSnakePart3.GetComponent<SnakePart>().collidedone = false;
                                        vSnakePart3.transform.SetParent(PlatfromController._instance.spriteParent);
                                    }
                                    else
                                    {
                                        randomPos = true;
                                        SoundManager._instance.ballShooting.Play();
                                        var vSnakePart3 = EasyObjectPool.instance.GetObjectFromPool(poolName, middlePos.transform.position, middlePos.transform.localRotation);
                                        vSnakePart3.GetComponent<SnakePart>().collidedone = false;
                                        vSnakePart3.transform.SetParent(PlatfromController._instance.spriteParent);
                                    }
                                }
                                else if (!randomPos)
                                {
                                    randomPos = true;
                                    SoundManager._instance.ballShooting.Play();
                                    var vSnakePart3 = EasyObjectPool.instance.GetObjectFromPool(poolName, defaultRight.transform.position, defaultRight.transform.localRotation);
                                    vSnakePart3.GetComponent<SnakePart>().collidedone = false;
                                    vSnakePart3.transform.SetParent(PlatfromController._instance.spriteParent);
                                }
                                else
                                {
                                    randomPos = false;
                                    SoundManager._instance.ballShooting.Play();
                                    var vSnakePart3 = EasyObjectPool.instance.GetObjectFromPool(poolName, defaultleft.transform.position, defaultleft.transform.localRotation);
                                    vSnakePart3.GetComponent<SnakePart>().collidedone = false;
                                    vSnakePart3.transform.SetParent(PlatfromController._instance.spriteParent);
                                }

                                // Sideway adds a left and right side pair on every other pass.
                                if (currentTankAbility == TankAbility.Sideway)
                                {
                                    if (!randomPos2)
                                    {
                                        randomPos2 = true;
                                        SoundManager._instance.ballShooting.Play();
                                        var vSnakePart4 = EasyObjectPool.instance.GetObjectFromPool(poolName, sideLeft.transform.position, sideLeft.transform.localRotation);
                                        vSnakePart4.GetComponent<SnakePart>().collidedone = false;
                                        vSnakePart4.transform.SetParent(PlatfromController._instance.spriteParent);
                                        SoundManager._instance.ballShooting.Play();
                                        var vSnakePart5 = EasyObjectPool.instance.GetObjectFromPool(poolName, sideRight.transform.position, sideRight.transform.localRotation);
                                        vSnakePart5.GetComponent<SnakePart>().collidedone = false;
                                        vSnakePart5.transform.SetParent(PlatfromController._instance.spriteParent);
                                    }
                                    else
                                    {
                                        randomPos2 = false;
                                    }
                                }
                                // Triple adds its angled pair on every other pass, on top of the
                                // middle shot.
                                if (currentTankAbility == TankAbility.Triple)
                                {
                                    if (!randomPos3)
                                    {
                                        randomPos3 = true;
                                        SoundManager._instance.ballShooting.Play();
                                        var vSnakePart4 = EasyObjectPool.instance.GetObjectFromPool(poolName, tripleLeft.transform.position, tripleLeft.transform.localRotation);
                                        vSnakePart4.GetComponent<SnakePart>().collidedone = false;
                                        vSnakePart4.transform.SetParent(PlatfromController._instance.spriteParent);
                                        SoundManager._instance.ballShooting.Play();
                                        var vSnakePart5 = EasyObjectPool.instance.GetObjectFromPool(poolName, tripleRight.transform.position, tripleRight.transform.localRotation);
                                        vSnakePart5.GetComponent<SnakePart>().collidedone = false;
                                        vSnakePart5.transform.SetParent(PlatfromController._instance.spriteParent);
                                    }
                                    else
                                    {
                                        randomPos3 = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // ShotGun fires only when its own counter passes shotGunSpeed.
                            // Example: with shotGunSpeed 0.3 and about 0.117 added per pass, a
                            // volley fires on every third pass.
                            shotGunCounter = shotGunCounter + Time.deltaTime + 0.1f;

                            if (shotGunCounter > shotGunSpeed)
                            {
                                shotGunCounter = 0;
                                // The integer Random.Range excludes the upper bound, so it yields
                                // 0, 1 or 2, one per group.
                                int random = Random.Range(0, 3);
                                if (random == 0)
                                {
                                    for (int k = 0; k < shotGunPosGrp1.Length; k++)
                                    {
                                        SoundManager._instance.ballShooting.Play();
                                        var vSnakePart3 = EasyObjectPool.instance.GetObjectFromPool(poolName, shotGunPosGrp1[k].transform.position, shotGunPosGrp1[k].localRotation);
                                        vSnakePart3.GetComponent<SnakePart>().collidedone = false;
                                        vSnakePart3.transform.SetParent(PlatfromController._instance.spriteParent);
                                    }
                                }
                                else if (random == 1)
                                {
                                    for (int k = 0; k < shotGunPosGrp2.Length; k++)
                                    {
                                        SoundManager._instance.ballShooting.Play();
                                        var vSnakePart3 = EasyObjectPool.instance.GetObjectFromPool(poolName, shotGunPosGrp2[k].transform.position, shotGunPosGrp2[k].localRotation);
                                        vSnakePart3.GetComponent<SnakePart>().collidedone = false;
                                        vSnakePart3.transform.SetParent(PlatfromController._instance.spriteParent);
                                    }
                                }
                                else if (random == 2)
                                {
                                    for (int k = 0; k < shotGunPosGrp3.Length; k++)
                                    {
                                        SoundManager._instance.ballShooting.Play();
                                        var vSnakePart3 = EasyObjectPool.instance.GetObjectFromPool(poolName, shotGunPosGrp3[k].transform.position, shotGunPosGrp3[k].localRotation);
                                        vSnakePart3.GetComponent<SnakePart>().collidedone = false;
                                        vSnakePart3.transform.SetParent(PlatfromController._instance.spriteParent);
                                    }
                                }
                            }
                        }

                        // While the multiple-ball timer runs, each pass adds one extra ball,
                        // alternating left and right. Only the left shot plays a sound.
                        if (timeforMutipleBalls > 0)
                        {
                            if (!randomPos4)
                            {
                                randomPos4 = true;
                                SoundManager._instance.ballShooting.Play();
                                var vSnakePart3 = EasyObjectPool.instance.GetObjectFromPool(poolName, simpleBallLeft.transform.position, simpleBallLeft.transform.localRotation);
                                vSnakePart3.GetComponent<SnakePart>().collidedone = false;
                                vSnakePart3.transform.SetParent(PlatfromController._instance.spriteParent);
                            }
                            else
                            {
                                randomPos4 = false;
                                var vSnakePart3 = EasyObjectPool.instance.GetObjectFromPool(poolName, simpleBallRight.transform.position, simpleBallRight.transform.localRotation);
                                vSnakePart3.GetComponent<SnakePart>().collidedone = false;
                                vSnakePart3.transform.SetParent(PlatfromController._instance.spriteParent);
                            }
                        }
                    }

                    // Keeps only the fractional part. Example: after a counter of 31.2 has fired
                    // twice, it becomes 0.2, not 1.2.
                    counter = counter - (int)counter;
                }
            }

        }
        // Sweeps a sphere of radius 0.3 upward by 0.05 on each frame. An obstacle found this way
        // is treated like a hit from below. Without a shield, the tank dies at once in both
        // cohorts, with no 3D death animation delay. With a shield, the hit is absorbed as in
        // OnCollisionStay.
        if (Physics.SphereCast(transform.position, 0.3f, Vector3.up, out hit, 0.05f))
        {
            if (hit.collider.tag == "Obstacles")
            {
                if (!PlatfromController._instance.sheildLife)
                {
                    CameraShake.instance.DoShake();
                    if (VoodooSauce.GetPlayerCohort() == "3D")
                    {
                        Instantiate(PlatfromController._instance.playerDeathd, gameObject.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(PlatfromController._instance.playerDeathEffect, gameObject.transform.position, Quaternion.identity);
                    }
                    SoundManager._instance.destroy.Play();
                    Destroy(gameObject);
                }
                else
                {
                    Invoke("SetFasleSheild", 0.5f);
                    CameraShake.instance.DoShake();
                    SoundManager._instance.destroy.Play();
                    Destroy(hit.collider.gameObject);
                    tankSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[0].tankSkin;
                    TankColourController._instance.ShowSheildEffect();
                    GameObject breakEffect = null;
                    if (VoodooSauce.GetPlayerCohort() == "3D")
                    {
                        breakEffect = Instantiate(PlatfromController._instance.blockBreakD, hit.collider.gameObject.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        breakEffect = Instantiate(PlatfromController._instance.blockBreak, hit.collider.gameObject.transform.position, Quaternion.identity);
                    }

                    if (hit.collider.gameObject.transform.GetComponent<Platfrom>().typeofwall == TypesOfWall.Wall0)
                    {
                        breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wall0.wallColor;
                    }
                    else if (hit.collider.gameObject.transform.GetComponent<Platfrom>().typeofwall == TypesOfWall.WallSmall)
                    {
                        breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallSmall.wallColor;
                    }
                    else if (hit.collider.gameObject.transform.GetComponent<Platfrom>().typeofwall == TypesOfWall.WallMedium)
                    {
                        breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallMedium.wallColor;
                    }
                    else if (hit.collider.gameObject.transform.GetComponent<Platfrom>().typeofwall == TypesOfWall.WallLarge)
                    {
                        breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallLarge.wallColor;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs through Invoke 0.5 s after a shield absorbs a hit, and ends the shield.
    /// </summary>
    void SetFasleSheild()
    {
        PlatfromController._instance.sheildLife = false;
    }
}
