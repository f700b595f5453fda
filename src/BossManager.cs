/*
 * Runs a boss enemy. On enable it rolls its health from PlatfromController.rate and colours its
 * sprites. In Update it slides down into view, follows iTween path "1", then loops path "2". While
 * it is low enough, it fires random missile patterns whose child blocks are set up as boss blocks.
 * In OnTriggerEnter, snake part hits cut its health and add score. At zero health it spawns break
 * effects, flags the boss as destroyed in PlatfromController, destroys itself and reports a kill
 * for skin progress. _instance points to the most recently awakened boss.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossManager : MonoBehaviour
{
    public static BossManager _instance;
    Vector3 movement;
    int direction = 1;
    public GameObject[] missilePatterns;
    public Color[] missilesColor;
    float rightLimit, leftLimit;
    /// <summary>
    /// Durations in seconds passed to iTween for the looping path and for the first entry path.
    /// </summary>
    public float timeToComletepath, timeToComleteFirstpath;
    /// <summary>
    /// Health multiplier range for the integer Random.Range, so the maximum is excluded; rate 20
    /// with 5 and 10 gives health 100 to 180 in steps of 20.
    /// </summary>
    public int ratioMin, ratioMax;
    /// <summary>
    /// Same multiplier rule, used for each missile block's health.
    /// </summary>
    public int MissileratioMin, MissileratioMax;
    public TextMesh numberText;
    public Transform spawnPos;
    /// <summary>
    /// Seconds gathered since the last missile wave.
    /// </summary>
    float counter;
    public int bossNumber;
    /// <summary>
    /// Counts every missile block spawned across all waves and decides when a power-up spawns.
    /// </summary>
    int incraser_counter;
    /// <summary>
    /// Makes sure the entry path tween starts only once.
    /// </summary>
    bool onceStart;
    public TypesOfWall typeofwall;
    /// <summary>
    /// Remaining health; hits subtract from it, and the boss dies once it falls below 1.
    /// </summary>
    public double priorityNumber;
    public SpriteRenderer[] mainObject;
    [HideInInspector] public double colorValue1;
    [HideInInspector] public double colorValue2;
    [HideInInspector] public double colorValue3;
    /// <summary>
    /// startPrioity keeps the starting health for colour progress and the death popup;
    /// valueforColor accumulates damage as a fraction of it.
    /// </summary>
    double startPrioity,valueforColor;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {

    }
    void OnEnable()
    {
        rightLimit = transform.localPosition.x + 1.4f;
        leftLimit = transform.localPosition.x - 1.4f;
        priorityNumber = PlatfromController._instance.rate * Random.Range(ratioMin, ratioMax);
        startPrioity = priorityNumber;
        SetValues();
        // Forced to WallLarge, so ChangeColor always takes its two-stage branch for the boss.
        typeofwall = TypesOfWall.WallLarge;
        for (int i = 0; i < mainObject.Length; i++)
        {
            // bossNumber must be a valid index into bossData.numberOfBoss.
            mainObject[i].color = PlatfromController._instance.bossData.numberOfBoss[bossNumber].bossColor;
        }
    }


    void MoveINLoop()
    {
        // Called by the entry tween's oncomplete; stops the running tweens before starting the
        // endless ping-pong along path "2".
        iTween.Stop();
        iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath(2.ToString()), "time", timeToComletepath, "loopType", "pingPong", "easeType", "linear"));

    }






    void Update()
    {
        // Nothing moves or fires once the boss is at or below y -0.8.
        if (transform.position.y > -0.8f)
        {
            if (transform.position.y > 6.8f)
            {
                // Above y 6.8 the boss drops 2 units per second along its own down axis until it
                // enters view.
                transform.Translate(new Vector3(0f, -2f * Time.smoothDeltaTime, 0f));
            }
            else
            {
                if (!onceStart)
                {

                    onceStart = true;

                    iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath(1.ToString()), "time", timeToComleteFirstpath, "loopType", "pingPong", "easeType", "linear", "oncomplete", "MoveINLoop"));
                }
                // Missiles fire only below y 4 and while PlatfromController.StopFire is false.
                if (transform.position.y < 4f)
                {
                    if (!PlatfromController._instance.StopFire)
                    {
                        counter += Time.deltaTime;

                        // A wave fires once more than 1.5 s has built up; the counter then resets
                        // to 0, so time beyond 1.5 s is lost.
                        if (counter > 1.5f)
                        {
                            int patternIndex = Random.Range(0, missilePatterns.Length);

                            GameObject pattern = Instantiate(missilePatterns[patternIndex]);

                            pattern.transform.SetParent(PlatfromController._instance.spriteParent);
                            pattern.transform.localPosition = spawnPos.position;

                            // Each child of the pattern must have Platfrom and BoxCollider
                            // components, and each one gets its own random health.
                            for (int i = 0; i < pattern.transform.childCount; i++)
                            {
                                GameObject childBlock = pattern.transform.GetChild(i).gameObject;
                                childBlock.GetComponent<Platfrom>().bossblock = true;
                                childBlock.GetComponent<Platfrom>().typeOfPlatfrom = Platfromtype.RightBlock;
                                childBlock.GetComponent<Platfrom>().showStar = false;
                                childBlock.GetComponent<Platfrom>().priorityNumber = PlatfromController._instance.rate * Random.Range(MissileratioMin, MissileratioMax); ;
                                childBlock.GetComponent<Platfrom>().blockCounted = true;
                                childBlock.GetComponent<Platfrom>().bonusBlock = true;
                                childBlock.GetComponent<Platfrom>().onceSeted = true;
                                childBlock.GetComponent<BoxCollider>().enabled = true;
                                childBlock.GetComponent<Platfrom>().blockMoveType = BlockMoveType.None;
                                childBlock.GetComponent<Platfrom>().distanceToMove = 0;
                                childBlock.GetComponent<Platfrom>().sideMovespeed = 0;
                                // SetValues runs after all fields are set so the block is built
                                // from them.
                                childBlock.transform.GetComponent<Platfrom>().SetValues();
                                childBlock.gameObject.SetActive(true);

                                incraser_counter += 1;
                                // With powerComesAfter 4, every 10th block spawned triggers
                                // SpawnPower, counted across waves.
                                if (incraser_counter % (PlatfromController._instance.powerComesAfter+6) == 0)
                                {
                                    PlatfromController._instance.SpawnPower();
                                }





                            }


                            counter = 0f;
                        }
                    }
                }
            }
        }

    }


    public void SetValues()
    {

        // Health is truncated to a whole number for the label.
        long health = (long)priorityNumber;


        numberText.text = UIManager._instance.GetAbreviation((int)health).ToString();





    }


    public void ChangeColor()
    {
        // Adds currentPower divided by starting health; with health 200 and power 10, each call
        // adds 0.05.
        valueforColor += ((1.0 / startPrioity)) * PlatfromController._instance.currentPower;
        if (typeofwall == TypesOfWall.WallSmall || typeofwall == TypesOfWall.WallMedium)
        {

            colorValue2 = (valueforColor * 10) / 100;
            for (int i = 0; i < mainObject.Length; i++)
            {
                mainObject[i].color = Color.Lerp(mainObject[i].color, PlatfromController._instance.levelSystemData.wall0.wallColor, (float)colorValue2);
            }
        }
        else if (typeofwall == TypesOfWall.WallLarge)
        {

            // For the large wall, 0.05 gives a lerp factor of 0.01 toward the medium colour;
            // factors above 1 are clamped by Color.Lerp.
            colorValue2 = (valueforColor * 10) / 50;
            for (int i = 0; i < mainObject.Length; i++)
            {
                mainObject[i].color = Color.Lerp(mainObject[i].color, PlatfromController._instance.levelSystemData.wallMedium.wallColor, (float)colorValue2);
            }

            // The second blend toward wall0's colour starts only once valueforColor exceeds 5.
            if (colorValue2 > 1)
            {
                colorValue3 = (valueforColor * 10) / 100;
                for (int i = 0; i < mainObject.Length; i++)
                {
                    mainObject[i].color = Color.Lerp(mainObject[i].color, PlatfromController._instance.levelSystemData.wall0.wallColor, (float)colorValue3);
                }
            }
        }


    }
    void OnTriggerEnter(Collider other)
    {

        // Only "part"-tagged colliders count; their sphere collider is turned off at once.
        if (other.gameObject.tag == "part")
        {
            other.gameObject.GetComponent<SphereCollider>().enabled = false;
            // collidedone stops the same part from being counted twice.
            if(!other.gameObject.GetComponent<SnakePart>().collidedone)
            {
                SoundManager._instance.ballHittingBlock.Play();
                other.gameObject.GetComponent<SnakePart>().collidedone = true;
                // Outside the tutorial, coins gained are capped at the remaining health: with 30
                // health and power 50, only 30 is added.
                if (!PlatfromController._instance._tutorialStarted)
                {
                    if (priorityNumber > PlatfromController._instance.currentPower)
                    {
                        PlatfromController._instance.coinNum += PlatfromController._instance.currentPower;
                    }
                    else
                    {
                        PlatfromController._instance.coinNum += priorityNumber;
                    }
                }
                
                // Simple balls deal the static simplePower, while others deal currentPower; the
                // coin gain above always uses currentPower.
                if (other.gameObject.GetComponent<SnakePart>().typeOfBall == Balltypes.Simple)
                {
                    priorityNumber -= PlatfromController.simplePower;
                }
                else
                {
                    priorityNumber -= PlatfromController._instance.currentPower;
                }
                // The label is refreshed only while health is positive.
                if (priorityNumber > 0)
                {
                    SetValues();
                }
                PlatfromController.score = (long)PlatfromController._instance.coinNum;
                UIManager._instance.playerScoretext.transform.GetComponent<Animator>().Play("IN");
                UIManager._instance.playerScoretext.text = PlatfromController._instance.ShowValueScore();
                // Health below 1 counts as dead, so a leftover 0.5 also kills the boss.
                if (priorityNumber < 1)
                {
                    if (!PlatfromController._instance._tutorialStarted)
                    {
                        if (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.highScore.ToString()) < PlatfromController.score)
                        {
                            // The new-score badge appears only when an existing positive high
                            // score is beaten, never on a first score.
                            if (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.highScore.ToString()) > 0)
                            {
                                UIManager._instance.newScoreImage.gameObject.SetActive(true);
                                UIManager._instance.newScoreImage.transform.GetComponent<Animator>().Play("IN");
                            }
                        }
                    }
                    UIManager._instance.playerScoretext.text = PlatfromController._instance.ShowValueScore();
                    if (!PlatfromController.onlyOneScore)
                    {
                        PlatfromController.onlyOneScore = true;
                    }

                    // Turns off the collider so no more hits land while the boss is torn down;
                    // Unity carries out Destroy only after this frame's code, so the lines below
                    // still run.
                    GetComponent<BoxCollider>().enabled = false;
                    for (int i = 0; i < mainObject.Length; i++)
                    {


                        GameObject blockEffect = Instantiate(PlatfromController._instance.blockBreak, mainObject[i].transform.position, Quaternion.identity);
                        blockEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.bossWall.wallColor;

                    }

                    GameObject deathEffect = Instantiate(PlatfromController._instance.bossdead, transform.gameObject.transform.position, Quaternion.identity);
                    // The popup shows the boss's starting health.
                    deathEffect.transform.GetComponent<CoinParticleManager>().numberText.text = UIManager._instance.GetAbreviation((long)startPrioity).ToString();
                    PlatfromController.bossDestroy = true;
                    PlatfromController.bossSpawn = false;
                    Destroy(this.gameObject);
                    ShopController._instance.SetBossProgressForSkins(SkinUnlockMission.KilledNumberOfBoss,1);
                }
                // A ball break effect spawns only while fewer than two "Particle"-tagged objects
                // exist, which caps how many play at once.
                GameObject[] particleforBreak = GameObject.FindGameObjectsWithTag("Particle");
                PlatfromController._instance.breakParticleCounter = particleforBreak.Length;
                if (PlatfromController._instance.breakParticleCounter < 2)
                {
                    GameObject snakeBreakParticle = Instantiate(PlatfromController._instance.ballBreakEffect, other.gameObject.transform.position, Quaternion.identity);
                    // The part needs a SpriteRenderer on its first child for the effect colour.
                    snakeBreakParticle.GetComponent<ParticleSystem>().startColor = other.transform.GetChild(0).GetComponent<SpriteRenderer>().color;

                }

                // Every counted hit returns the part to the pool instead of destroying it.
                MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(other.gameObject);
            }
        }

    }





}
