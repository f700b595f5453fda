/*
 * Drives one falling numbered block. Each frame Update slides it down at the controller's
 * blockMoveSpeed, can sway it sideways between two limits, and takes it out of play below a y
 * threshold: boss blocks are destroyed, the rest go back to the shared object pool. When a snake
 * part tagged "part" enters it, OnTriggerEnter subtracts power from priorityNumber, adds score to
 * the controller's coinNum, and updates the tint with ChangeColor and the label with SetValues.
 * Once priorityNumber drops below 1 the block breaks and spawns effects, and ShowPerfecttetx pays
 * a row bonus when no obstacle with the same lineNumber is left; a star block also clears every
 * obstacle through StarBlockDestroy. The first SetValues call must come before any hit, because it
 * records startPrioity, the sway limits and the starting colours, guarded by onceSeted.
 */
using UnityEngine;

public class Platfrom : MonoBehaviour
{
    public Animator blockAnim;
    public Platfromtype typeOfPlatfrom;
    public TypesOfWall typeofwall;
    /// <summary>
    /// Row the block belongs to. It keys storedObject and the same-row checks in ShowPerfecttetx,
    /// and it is set to 0 when the block leaves play so the block no longer matches its old row.
    /// </summary>
    public int lineNumber;
    [HideInInspector]
    public bool showStar;
    /// <summary>
    /// Haptic used when a non-star block breaks; star blocks use Success instead.
    /// </summary>
    public iOSHapticFeedback.iOSFeedbackType blockDestroyVibrationEffect = iOSHapticFeedback.iOSFeedbackType.ImpactMedium;
    public SpriteRenderer mainObject;
    public SpriteRenderer wallLeft;
    public SpriteRenderer wallRight;
    public SpriteRenderer starSprite;
    public TextMesh numberText;

    /// <summary>
    /// Remaining hit points shown on the label. Each hit subtracts simplePower or currentPower, and
    /// the block breaks once this is below 1.
    /// </summary>
    public double priorityNumber;

    public Transform _slider;

    /// <summary>
    /// Local position the number text takes when the star is shown.
    /// </summary>
    public Transform startextPos;



    private Vector3 v3OrgPos;
    /// <summary>
    /// +1 moves right and -1 moves left; Update flips it after the block passes a limit.
    /// </summary>
    private int direction = 1;

    private Vector3 startScale;
    private float orgScale;
    private float endScale;
    /// <summary>
    /// Hits on such a block award no coins and lower no priority. It never breaks and ChangeColor
    /// leaves it alone.
    /// </summary>
    public bool nonDestroyBlock;

    /// <summary>
    /// Priority captured on the first SetValues call. ChangeColor divides by it, and
    /// ShowPerfecttetx adds it to the row sum.
    /// </summary>
    private double startPrioity;

    /// <summary>
    /// Running total of currentPower / startPrioity over all ChangeColor calls; it only grows.
    /// </summary>
    private double valueforColor;
    public ParticleSystem _destroyParticle;

    private Vector3 startTextPos;
    private int startFontSize;

    public double colorValue1;
    public double colorValue2;
    public double colorValue3;
    /// <summary>
    /// Guards the first-time setup in SetValues. Nothing in this class clears it, so that setup
    /// runs once per instance.
    /// </summary>
    public bool onceSeted;

    /// <summary>
    /// Local position at the first SetValues call; the sway limits are measured from its x.
    /// </summary>
    public Vector3 startPos;
    [HideInInspector]
    public float makeSpeedLess;

    private bool move;
    private float makeitLess;

    /// <summary>
    /// Tints the block toward a target wall colour by an amount that grows with the damage dealt,
    /// not with time. Each call adds currentPower / startPrioity to valueforColor. Example:
    /// startPrioity 50 and currentPower 5 add 0.1 per call, so after five calls valueforColor is
    /// 0.5 and a WallSmall block lerps with factor 0.5 * 10 / 100 = 0.05. Non-destroy and bonus
    /// blocks are skipped, and Wall0 blocks match no branch, so they keep their colour.
    /// </summary>
    public void ChangeColor()
    {
        if (nonDestroyBlock == false && bonusBlock == false)
        {
            valueforColor += ((1d / startPrioity) * PlatfromController._instance.currentPower);
            if (typeofwall == TypesOfWall.WallSmall)
            {

                // Color.Lerp clamps the factor to 0..1. It starts from the current colour, so
                // repeated calls compound toward wall0's colour.
                colorValue2 = ((valueforColor * 10) / 100);
                wallLeft.color = Color.Lerp(wallLeft.color, PlatfromController._instance.levelSystemData.wall0.wallColor, ((float)colorValue2));
                mainObject.color = Color.Lerp(mainObject.color, PlatfromController._instance.levelSystemData.wall0.wallColor, ((float)colorValue2));
            }
            else if (typeofwall == TypesOfWall.WallMedium)
            {
                colorValue2 = ((valueforColor * 10f) / 100f);
                mainObject.color = Color.Lerp(mainObject.color, PlatfromController._instance.levelSystemData.wall0.wallColor, ((float)colorValue2));
                wallLeft.color = Color.Lerp(wallLeft.color, PlatfromController._instance.levelSystemData.wall0.wallColor, ((float)colorValue2));
            }
            else if (typeofwall == TypesOfWall.WallLarge)
            {
                // Large walls first move toward the medium colour with a divisor of 50, twice the
                // rate of the other tiers. Once that factor passes 1, meaning valueforColor is
                // above 5, a second lerp toward wall0 follows with the slower divisor.
                colorValue2 = ((valueforColor * 10f) / 50f);
                wallLeft.color = Color.Lerp(wallLeft.color, PlatfromController._instance.levelSystemData.wallMedium.wallColor, ((float)colorValue2));
                mainObject.color = Color.Lerp(mainObject.color, PlatfromController._instance.levelSystemData.wallMedium.wallColor, ((float)colorValue2));
                if (colorValue2 > 1f)
                {
                    colorValue3 = (valueforColor * 10f) / 100f;
                    mainObject.color = Color.Lerp(mainObject.color, PlatfromController._instance.levelSystemData.wall0.wallColor, ((float)colorValue3));
                    wallLeft.color = Color.Lerp(wallLeft.color, PlatfromController._instance.levelSystemData.wall0.wallColor, ((float)colorValue3));
                }
            }


        }
    }

    /// <summary>
    /// Counts decimal digits by repeated division by 10. Example: 4321 gives 4. Zero and negative
    /// values give 0.
    /// </summary>
    private int GetNumberOfDigits(int value)
    {
        int numbersOfDigits = 0;
        while (value > 0)
        {
            numbersOfDigits++;
            value /= 10;
        }
        return numbersOfDigits;
    }

    /// <summary>
    /// Keeps the leading group of up to three digits and picks the suffix from the power of ten
    /// removed. Example: 1500 has 4 digits and 4 % 3 = 1, so the divisor is 10^3; the result 1.5
    /// gets "K" and prints as "1.50K". Values under 1000 are divided by 1 and get no suffix.
    /// </summary>
    private string GetAbreviation(int value)
    {
        int lengthOfval = GetNumberOfDigits(value);
        double _value;
        string _abre = string.Empty;
        if (lengthOfval % 3 == 0)
        {
            // When the digit count is a multiple of three, three digits stay before the point; for
            // example 123456 becomes 123.456 with "K".
            _value = value / Mathf.Pow(10, lengthOfval - 3);
            if (Mathf.Pow(10, lengthOfval - 3) / 1000 == 1)
            {
                _abre = "K";
            }
            else if (Mathf.Pow(10, lengthOfval - 3) / 1000000 == 1)
            {
                _abre = "M";
            }
            else if (Mathf.Pow(10, lengthOfval - 3) / 1000000000 == 1)
            {
                _abre = "B";
            }
        }
        else
        {
            _value = value / (Mathf.Pow(10, lengthOfval - lengthOfval % 3));
            if (Mathf.Pow(10, lengthOfval - lengthOfval % 3) / 1000 == 1)
            {
                _abre = "K";
            }
            else if (Mathf.Pow(10, lengthOfval - lengthOfval % 3) / 1000000 == 1)
            {
                _abre = "M";
            }
            else if (Mathf.Pow(10, lengthOfval - lengthOfval % 3) / 1000000000 == 1)
            {
                _abre = "B";
            }
        }
        int length = 0;
        // Whole results print with no decimals, others with two.
        if (_value % 1 > 0)
        {
            length = 2;
        }
        return _value.ToString("F" + length.ToString()) + _abre;
    }
     /// <summary>
     /// Refreshes the label, font size, star and sprites from priorityNumber; OnTriggerEnter calls
     /// it after each hit that leaves priority above 0. On the first call only (onceSeted false) it
     /// also captures startPrioity, the text position, the sway limits and the tier colours for
     /// left and right blocks. The cohort checks at the end run on every call, and the later ones
     /// can override the text position chosen earlier.
     /// </summary>
     public void SetValues()
    {
        numberText.transform.gameObject.SetActive(true);
        // The cast drops any fractional part of the priority before it is abbreviated.
        long count = (long)priorityNumber;
        UIManager._instance.GetAbreviation(count);
        numberText.text = UIManager._instance.GetAbreviation(count);
        string label = numberText.text.ToString();
        // Longer abbreviations get a smaller font so they fit inside the block. Labels of three
        // characters or fewer get the prefab's font size back.
        if (startFontSize == 0)
            startFontSize = numberText.fontSize;
        // A label of 5 or 6 characters gets size 34, one of 4 characters gets 43, and anything
        // longer than 6 gets 30.
        if (label.Length > 6)
        {
            numberText.fontSize = 30;
        }
        else
             if (label.Length > 4)
        {
            numberText.fontSize = 34;
        }
        else if (label.Length > 3)
        {
            numberText.fontSize = 43;
        }
        else
        {
            numberText.fontSize = startFontSize;
        }

        // Non-boss bonus blocks lose the star and get their text centred on every call.
        if ((bossblock == false) && (bonusBlock == true))
        {
            starSprite.gameObject.SetActive(false);
            numberText.transform.localPosition = new Vector3(0, 0, -0.33f);
        }
        if (onceSeted == false)
        {
            // Fixed once here, so later hits measure damage against the value the block spawned
            // with.
            startPrioity = priorityNumber;
            if (bossblock == false)
            {
                startTextPos = numberText.transform.localPosition;
                numberText.transform.localPosition = startTextPos;
                startTextPos.z = -1f;

                if (showStar)
                {
                    // In the 3D cohort the star keeps its prefab colour; every other cohort gets
                    // white.
                    if (VoodooSauce.GetPlayerCohort() == "3D")
                    {
                    }
                    else
                    {
                        starSprite.color = Color.white;
                    }
                    starSprite.gameObject.SetActive(true);

                    numberText.transform.localPosition = startextPos.localPosition;
                }
                else
                {
                    starSprite.gameObject.SetActive(false);
                    numberText.transform.localPosition = new Vector3(0, 0, -0.33f);
                }

            }

            // Example: MoveRight with startPos.x 1 and distanceToMove 2 sways between 1 and 3,
            // while MoveLeft would give -1 to 1. NoMove leaves both limits at their defaults.
            startPos = transform.localPosition;
            if (blockMoveType == BlockMoveType.MoveRight)
            {
                rightLimit = startPos.x + distanceToMove;
                leftLimit = startPos.x;
            }
            else if (blockMoveType == BlockMoveType.MoveLeft)
            {
                rightLimit = startPos.x;
                leftLimit = startPos.x - distanceToMove;
            }
            onceSeted = true;
            // Only left and right blocks take a tier colour here; other types keep their current
            // colours.
            if (typeOfPlatfrom == Platfromtype.LeftBlock || typeOfPlatfrom == Platfromtype.RightBlock)
            {
                if (typeofwall == TypesOfWall.Wall0)
                {
                    mainObject.color = PlatfromController._instance.levelSystemData.wall0.wallColor;
                    wallLeft.color = PlatfromController._instance.levelSystemData.wall0.wallColor;
                }
                else if (typeofwall == TypesOfWall.WallSmall)
                {
                    mainObject.color = PlatfromController._instance.levelSystemData.wallSmall.wallColor;
                    wallLeft.color = PlatfromController._instance.levelSystemData.wallSmall.wallColor;
                }
                else if (typeofwall == TypesOfWall.WallMedium)
                {
                    mainObject.color = PlatfromController._instance.levelSystemData.wallMedium.wallColor;
                    wallLeft.color = PlatfromController._instance.levelSystemData.wallMedium.wallColor;
                }
                else if (typeofwall == TypesOfWall.WallLarge)
                {
                    mainObject.color = PlatfromController._instance.levelSystemData.wallLarge.wallColor;
                    wallLeft.color = PlatfromController._instance.levelSystemData.wallLarge.wallColor;
                }
            }
            mainObject.transform.parent.gameObject.SetActive(true);
        }
        // Sprites are reset to the simple block sprite on every call, so the non-destroy sprite
        // stays only while the check below passes again.
        mainObject.sprite = PlatfromController._instance.levelSystemData.simpleBlockSprite;
        wallLeft.sprite = PlatfromController._instance.levelSystemData.simpleBlockSprite;
        numberText.transform.gameObject.SetActive(true);

        
        // Only the NewPatternSystem cohort shows non-destroy blocks with their own sprite and a
        // white tint, with the number hidden.
        if (nonDestroyBlock && VoodooSauce.GetPlayerCohort() == "NewPatternSystem")
        {
            mainObject.sprite = PlatfromController._instance.levelSystemData.nonDestroyBlockSprite;
            numberText.transform.gameObject.SetActive(false);
            mainObject.color = Color.white;

        }


        // Outside the 3D cohort this runs last, so it replaces any text position set above for
        // non-star blocks.
        if (VoodooSauce.GetPlayerCohort() != "3D")
        {
            numberText.color = Color.white;
            if (showStar == false)
            {
                numberText.transform.localPosition = new Vector3(-0.04f, 0.25f, -0.33f); ;
            }
        }
    }

    /// <summary>
    /// Moves the block each frame, scaled by smoothDeltaTime. A tutorial right block above y -0.8
    /// slows down as makeSpeedLess grows: 0.5 per second above y 2.25 and 1.5 per second between 1
    /// and 2.25, with no change between 0 and 1. If normalTutorialBlock is set it falls at full
    /// speed; otherwise it stops falling at or below -0.8. All other blocks fall at blockMoveSpeed.
    /// Example: with blockMoveSpeed 3, two seconds above 2.25 give makeSpeedLess 1 and a falling
    /// speed of 2.
    /// </summary>
    void Update()
    {
        if (PlatfromController._instance._tutorialStarted && typeOfPlatfrom == Platfromtype.RightBlock)
        {
            if (transform.position.y > -0.8f && PlatfromController._instance.normalTutorialBlock == false)
            {
                if (transform.position.y > 2.25f)
                {
                    makeSpeedLess += 0.5f * Time.smoothDeltaTime;
                }
                else if (transform.position.y > 1f)
                {
                    makeSpeedLess += 1.5f * Time.smoothDeltaTime;
                }
                else if (transform.position.y < 0f)
                {

                }
                // Once makeSpeedLess passes blockMoveSpeed the block holds still rather than
                // moving up.
                if (makeSpeedLess <= PlatfromController._instance.blockMoveSpeed)
                {
                    transform.Translate(new Vector3(0, -(PlatfromController._instance.blockMoveSpeed - makeSpeedLess) * Time.smoothDeltaTime, 0));
                }
            }
            else if (PlatfromController._instance.normalTutorialBlock == true)
            {
                transform.Translate(new Vector3(0, -PlatfromController._instance.blockMoveSpeed * Time.smoothDeltaTime, 0));
            }

            if (transform.position.y < -10f)
            {
                if (bossblock == false)
                {
                    MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(this.gameObject);

                }
                else
                {
                    Destroy(this.gameObject);

                }

            }
        }
        else
        {

            transform.Translate(new Vector3(0, -PlatfromController._instance.blockMoveSpeed * Time.smoothDeltaTime, 0));
            // While callFiveWave is set, blocks fall a little further, to -10.21, before leaving
            // play.
            if (PlatfromController.callFiveWave)
            {
                if (transform.position.y < -10.21f)
                {
                    if (bossblock == false)
                    {
                        MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(this.gameObject);

                    }
                    else
                    {
                        Destroy(this.gameObject);

                    }
                    // Clearing the row stops a pooled block from counting toward its old row in
                    // ShowPerfecttetx.
                    lineNumber = 0;
                }
            }
            else
          if (transform.position.y < -10f)
            {
                if (bossblock == false)
                {
                    MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(this.gameObject);

                }
                else
                {
                    Destroy(this.gameObject);

                }
                lineNumber = 0;
            }

        }
        // The sway applies to tutorial and normal blocks alike. The direction flips only after the
        // block has passed a limit, so it can overshoot by one frame's step.
        if (blockMoveType != BlockMoveType.NoMove)
        {
            if (transform.localPosition.x > rightLimit)
            {
                direction = -1;
            }
            else if (transform.localPosition.x < leftLimit)
            {
                direction = 1;
            }
            movement = Vector3.right * direction * sideMovespeed * Time.smoothDeltaTime;
            transform.Translate(movement);
        }
    }



    /// <summary>
    /// Makes sure a block raises numberOfBlock at most once in the same-row check.
    /// </summary>
    public bool blockCounted;
    /// <summary>
    /// Bonus blocks are skipped by ChangeColor and by the payout in ShowPerfecttetx. Breaking a
    /// non-boss bonus block removes the first entry of numberOfBonusBlocks.
    /// </summary>
    public bool bonusBlock;

    public float distanceToMove;
    /// <summary>
    /// Boss blocks are destroyed instead of pooled, keep their parent in OnEnable, and skip the
    /// star and text placement in SetValues.
    /// </summary>
    public bool bossblock;
    /// <summary>
    /// Sway bounds in local x, set once by SetValues.
    /// </summary>
    private float rightLimit;
    private float leftLimit;
    public float sideMovespeed;
    public BlockMoveType blockMoveType;
    Vector3 movement;
    int timer;

    /// <summary>
    /// Handles a snake part entering the block. The part's collidedone flag makes sure each part is
    /// processed only once, and a processed part goes back to the pool at the end. Outside the
    /// tutorial a destroyable block awards the smaller of currentPower and the remaining priority,
    /// doubled while the points booster is on. Example: priority 3 hit with power 5 adds 3 (6 with
    /// the booster); a non-simple ball then takes the priority to -2 and the block breaks.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (typeOfPlatfrom != Platfromtype.Coins && other.gameObject.tag == "part")
        {
            if (VoodooSauce.GetPlayerCohort() == "3D")
            {
                blockAnim.Play("hit");
            }
            // The part's sphere collider is switched off even when the part was already processed.
            other.gameObject.GetComponent<SphereCollider>().enabled = false;
            GameObject hitEffect = null;
            if (VoodooSauce.GetPlayerCohort() == "3D")
            {
                hitEffect = Instantiate(PlatfromController._instance.blockhitparticle,
                    other.transform.position + new Vector3(0, -0.5f, 0), Quaternion.identity);
                hitEffect.GetComponent<ParticleSystem>().startColor = mainObject.color;
            }
            if (other.gameObject.GetComponent<SnakePart>().collidedone == false)
            {
                SoundManager._instance.ballHittingBlock.Play();
                // This call, the one below and the one after SetValues each add to valueforColor,
                // so a hit that leaves the block alive advances the tint three times.
                ChangeColor();
                if (priorityNumber > 0)
                {
                    ChangeColor();
                }
                other.gameObject.GetComponent<SnakePart>().collidedone = true;
                if (PlatfromController._instance._tutorialStarted == false && nonDestroyBlock == false)
                {
                    if (priorityNumber > PlatfromController._instance.currentPower)
                    {
                        if (PlatfromController.isPointsBooster == false)
                        {
                            PlatfromController._instance.coinNum = PlatfromController._instance.coinNum +
    PlatfromController._instance.currentPower;
                        }
                        else
                        {
                            PlatfromController._instance.coinNum = PlatfromController._instance.coinNum +
    PlatfromController._instance.currentPower * 2;
                        }

                    }
                    else
                    {
                        if (PlatfromController.isPointsBooster == false)
                        {
                            PlatfromController._instance.coinNum = PlatfromController._instance.coinNum +
                  priorityNumber;

                        }
                        else
                        {
                            PlatfromController._instance.coinNum = PlatfromController._instance.coinNum +
                  priorityNumber * 2;

                        }
                    }

                }

                if (nonDestroyBlock == false)
                {

                    if (other.gameObject.GetComponent<SnakePart>().typeOfBall == Balltypes.Simple)
                    {
                        // Simple balls subtract the controller's static simplePower; every other
                        // ball type subtracts currentPower.
                        priorityNumber -= PlatfromController.simplePower;
                    }
                    else
                    {
                        priorityNumber -= PlatfromController._instance.currentPower;
                    }
                }



                if (priorityNumber > 0)
                {
                    SetValues();
                    ChangeColor();
                }
                // score mirrors coinNum, truncated to a whole number.
                PlatfromController.score = (long)PlatfromController._instance.coinNum;
                if (nonDestroyBlock == false)
                {


                    UIManager._instance.playerScoretext.transform.GetComponent<Animator>().Play("IN");
                }
                UIManager._instance.playerScoretext.text = PlatfromController._instance.ShowValueScore();
                // The block breaks once priority is below 1, so a remainder of 0.5 counts as
                // destroyed.
                if (nonDestroyBlock == false && priorityNumber < 1)
                {
                    if (PlatfromController._instance.normalTutorialBlock == true)
                    {
                        PlatfromController._instance.destroyNormalTutorialBlock = true;
                    }
                    // numberOfBlock counts breaks in a row. In the tutorial every break counts.
                    // Otherwise a break in the same row as the last break counts once per block,
                    // and a break in a new row resets the count to 0. Example: the first break in
                    // a new row gives 0, and four more breaks in that row reach 4.
                    if (PlatfromController._instance._tutorialStarted == true)
                    {

                        PlatfromController._instance.numberOfBlock++;
                    }
                    else
                    if (lineNumber == PlatfromController.previousLineNumber)
                    {
                        if (blockCounted == false)
                        {
                            blockCounted = true;
                            PlatfromController._instance.numberOfBlock++;
                        }
                    }
                    else
                    {
                        PlatfromController._instance.numberOfBlock = 0;
                    }

                    if (PlatfromController._instance._tutorialStarted == false)
                    {

                        // The new-best badge shows only when a saved high score above 0 exists and
                        // the current score has passed it.
                        if (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.highScore.ToString()) < PlatfromController.score)
                        {
                            if (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.highScore.ToString()) > 0)
                            {
                                UIManager._instance.newScoreImage.gameObject.SetActive(true);
                                UIManager._instance.newScoreImage.transform.GetComponent<Animator>().Play("IN");
                            }


                        }
                    }
                    UIManager._instance.playerScoretext.text = PlatfromController._instance.ShowValueScore();


                    // More than three breaks in a row set destroySmallPlatfrom and, outside the
                    // tutorial, ask the controller to spawn a right platform.
                    if (PlatfromController._instance.numberOfBlock > 3)
                    {
                        PlatfromController._instance.destroySmallPlatfrom = true;
                        if (PlatfromController._instance._tutorialStarted == false)
                        {
                            PlatfromController._instance.SpwanPlatfromRight();
                        }
                    }

                    if (PlatfromController.onlyOneScore == false)
                    {
                        PlatfromController.onlyOneScore = true;
                    }

                    // Turning the collider off first stops any other part from hitting a block
                    // that is already breaking.
                    GetComponent<BoxCollider>().enabled = false;
                    // Recorded after the row check above, so the next break is compared against
                    // this block's row.
                    PlatfromController.previousLineNumber = lineNumber;
                    GameObject breakEffect = null;
                    if (VoodooSauce.GetPlayerCohort() == "3D")
                    {
                        // 3D break particles take the tier's wallColor; other cohorts use the
                        // tier's particleColor.
                        breakEffect = Instantiate(PlatfromController._instance.blockBreakD,
transform.position, Quaternion.identity);
                        if (typeofwall == TypesOfWall.Wall0)
                        {
                            breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wall0.wallColor;
                        }
                        else if (typeofwall == TypesOfWall.WallSmall)
                        {
                            breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallSmall.wallColor;
                        }
                        else if (typeofwall == TypesOfWall.WallMedium)
                        {
                            breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallMedium.wallColor;
                        }
                        else if (typeofwall == TypesOfWall.WallLarge)
                        {
                            breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallLarge.wallColor;
                        }
                    }
                    else
                    {
                        breakEffect = Instantiate(PlatfromController._instance.blockBreak,
         transform.position, Quaternion.identity);
                        if (typeofwall == TypesOfWall.Wall0)
                        {
                            breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wall0.particleColor;
                        }
                        else if (typeofwall == TypesOfWall.WallSmall)
                        {
                            breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallSmall.particleColor;
                        }
                        else if (typeofwall == TypesOfWall.WallMedium)
                        {
                            breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallMedium.particleColor;
                        }
                        else if (typeofwall == TypesOfWall.WallLarge)
                        {
                            breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallLarge.particleColor;
                        }
                    }


                    if (bonusBlock && (bossblock == false))
                    {
                        // Removes the first entry, whichever bonus block broke.
                        PlatfromController._instance.numberOfBonusBlocks.RemoveAt(0);

                    }
                    if (bossblock == false)
                    {
                        // In the 3D cohort the block hides its number, plays "break" and is pooled
                        // 0.125 s later by Deative. Other cohorts pool it at once.
                        if (VoodooSauce.GetPlayerCohort() == "3D")
                        {
                            numberText.gameObject.SetActive(false);
                            blockAnim.Play("break");
                            transform.GetComponent<Collider>().enabled = false;
                            Invoke("Deative", 0.125f);
                        }
                        else
                        {
                            MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(this.gameObject);
                        }
                    }
                    else
                    {
                        Destroy(this.gameObject);

                    }

                    // Each break adds one toward the shop's block-destroy mission.
                    ShopController._instance.Setprogrees(TankUnlockMission.NumberOfBlockDestroy, 1);



                    if (VoodooSauce.GetPlayerCohort() == "3D")
                    {
                        SoundManager._instance.blockbreak3D.Play();
                    }
                    else
                    {
                        SoundManager._instance.blockbreak.Play();
                    }

                    if (UIManager.isVibration)
                    {
                        if (showStar == false)
                        {
                            iOSHapticFeedback.Instance.Trigger(blockDestroyVibrationEffect);
                        }
                        else
                        {
                            iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Success);

                        }
                    }

                    if (PlatfromController._instance._tutorialStarted == false)
                    {

                        // A block pooled later by Deative gets its line check there, not twice.
                        if (!IsInvoking("Deative"))
                            ShowPerfecttetx();
                        // A star block, outside the tutorial, clears all obstacles. showStar is
                        // cleared so this happens only once.
                        if (showStar == true)
                        {


                            StarBlockDestroy();
                            showStar = false;
                        }
                    }

                }
                // Counts the active objects tagged Particle and spawns the ball-break effect only
                // while fewer than two exist. It runs on every processed hit, broken or not, and
                // the effect takes the colour of the part's first child sprite.
                GameObject[] breakparticle = GameObject.FindGameObjectsWithTag("Particle");
                PlatfromController._instance.breakParticleCounter = breakparticle.Length;
                if (PlatfromController._instance.breakParticleCounter < 2)
                {
                    GameObject ballEffect = Instantiate(PlatfromController._instance.ballBreakEffect,
    other.gameObject.transform.position, Quaternion.identity);
                    ballEffect.GetComponent<ParticleSystem>().startColor = other.transform.GetChild(0).GetComponent<SpriteRenderer>().color;
                }
              // The part goes back to the pool after every processed hit.
              MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(other.gameObject);

            }
        }
    }



    /// <summary>
    /// Adds this block's starting priority to storedObject under its row. It then pays a
    /// perfect-row bonus once no object tagged Obstacles still carries the same lineNumber. The
    /// bonus is givePercentageForPerfect percent of the row sum: it goes into coinNum and is shown
    /// on a Perfecttext popup, and the row entry is then removed. Example: blocks of 10, 20 and 30
    /// at 50 percent store 60 and pay 30.
    /// </summary>
    private void ShowPerfecttetx()
    {
        if (PlatfromController._instance.storedObject.ContainsKey(lineNumber) == false)
        {
            PlatfromController._instance.storedObject.Add(lineNumber, (long)startPrioity);
        }
        else
        {
            PlatfromController._instance.storedObject[lineNumber] += (long)startPrioity;
        }
        // Removes this block from the controller's rightline list when it is in it.
        if (PlatfromController._instance.rightline.Contains(this.gameObject))
        {
            PlatfromController._instance.rightline.Remove(this.gameObject);
        }
        // Bonus blocks and row 0, the value given to cleared blocks, never pay out.
        if (bonusBlock == false && lineNumber > 0)
        {


            int counter = 0;
            GameObject[] obstacles = GameObject.FindGameObjectsWithTag("Obstacles");

            for (int i = 0; i < obstacles.Length; i++)
            {
                // This tests this block's own flag, so for a boss block counter stays 0 and the
                // bonus pays whenever this point is reached.
                if (bossblock == false)
                {
                    // An obstacle without a Platfrom component throws when its lineNumber is read;
                    // the empty catch skips it.
                    try
                    {

                        if (lineNumber == obstacles[i].transform.GetComponent<Platfrom>().lineNumber)
                        {
                            counter++;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }



            }
            if (counter < 1)
            {
                print("done" + PlatfromController._instance.storedObject[lineNumber]);
                GameObject perfectText = Instantiate(PlatfromController._instance.Perfecttext,
                   new Vector3(0f, 0.5f, 0), Quaternion.identity);
                // The popup amount uses whole-number arithmetic, with the percentage cast to long
                // first, so any fraction is dropped.
                perfectText.GetComponent<CoinParticleManager>().numberText.text = "+" +
                        UIManager._instance.GetAbreviation(PlatfromController._instance.storedObject[lineNumber]
                        * (long)PlatfromController._instance.levelSystemData.givePercentageForPerfect / 100);
                PlatfromController._instance.coinNum = (PlatfromController._instance.coinNum +
                    PlatfromController._instance.storedObject[lineNumber]
                    * PlatfromController._instance.levelSystemData.givePercentageForPerfect / 100);
                PlatfromController.score = (long)PlatfromController._instance.coinNum;
                UIManager._instance.playerScoretext.transform.GetComponent<Animator>().Play("IN");
                UIManager._instance.playerScoretext.text = PlatfromController._instance.ShowValueScore();
                // With the entry removed, the next block in this row starts a new sum.
                PlatfromController._instance.storedObject.Remove(lineNumber);


            }
        }
    }
    /// <summary>
    /// Runs 0.125 s after a 3D-cohort break. It pools the block, spawns a splatter 0.9 further
    /// along z in a random colour from the tier's splatterColors, then runs the row check. Integer
    /// Random.Range excludes its upper bound, so any index in the array can be picked.
    /// </summary>
    void Deative()
    {
        MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(this.gameObject);
        GameObject splatter = Instantiate(PlatfromController._instance.splatterEffect,
       gameObject.transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity);
        if (typeofwall == TypesOfWall.Wall0)
        {
            splatter.GetComponent<Splatter>().splatColor = (Color32)PlatfromController._instance.levelSystemData.wall0.splatterColors[Random.Range(0, PlatfromController._instance.levelSystemData.wall0.splatterColors.Length)];
        }
        else if (typeofwall == TypesOfWall.WallSmall)
        {
            splatter.GetComponent<Splatter>().splatColor = (Color32)PlatfromController._instance.levelSystemData.wallSmall.splatterColors[Random.Range(0, PlatfromController._instance.levelSystemData.wallSmall.splatterColors.Length)];
        }
        else if (typeofwall == TypesOfWall.WallMedium)
        {
            splatter.GetComponent<Splatter>().splatColor = (Color32)PlatfromController._instance.levelSystemData.wallMedium.splatterColors[Random.Range(0, PlatfromController._instance.levelSystemData.wallMedium.splatterColors.Length)];
        }
        else if (typeofwall == TypesOfWall.WallLarge)
        {
           splatter.GetComponent<Splatter>().splatColor = (Color32)PlatfromController._instance.levelSystemData.wallLarge.splatterColors[Random.Range(0, PlatfromController._instance.levelSystemData.wallLarge.splatterColors.Length)];
        }
        ShowPerfecttetx();
    }

    /// <summary>
    /// Clears every active object tagged Obstacles. Each one is pooled, its lineNumber set to 0,
    /// and its remaining priorityNumber, truncated, added to a total. Break effects, and splatters
    /// in the 3D cohort, use that obstacle's own tier. Outside the tutorial the total goes into
    /// coinNum, and the score text updates either way. Example: obstacles with 4, 7.9 and 12 left
    /// add 23.
    /// </summary>
    void StarBlockDestroy()
    {
        long counter = 0;
        GameObject[] obstacles = GameObject.FindGameObjectsWithTag("Obstacles");
        for (int i = 0; i < obstacles.Length; i++)
        {
            MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(obstacles[i].gameObject);
            counter += (long)obstacles[i].transform.GetComponent<Platfrom>().priorityNumber;
            // Row 0 keeps these blocks out of later row counts in ShowPerfecttetx.
            obstacles[i].transform.GetComponent<Platfrom>().lineNumber = 0;
            TypesOfWall childtype = obstacles[i].transform.GetComponent<Platfrom>().typeofwall;
            GameObject breakEffect = null;
            GameObject splatter = null;
            if (VoodooSauce.GetPlayerCohort() == "3D")
            {
                breakEffect = Instantiate(PlatfromController._instance.blockBreakD,
   obstacles[i].transform.position, Quaternion.identity);
                splatter = Instantiate(PlatfromController._instance.splatterEffect,
              obstacles[i].transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity);
                if (childtype == TypesOfWall.Wall0)
                {
                    splatter.GetComponent<Splatter>().splatColor = (Color32)PlatfromController._instance.levelSystemData.wall0.splatterColors[Random.Range(0, PlatfromController._instance.levelSystemData.wall0.splatterColors.Length)];
                }
                else if (childtype == TypesOfWall.WallSmall)
                {
                    splatter.GetComponent<Splatter>().splatColor = (Color32)PlatfromController._instance.levelSystemData.wallSmall.splatterColors[Random.Range(0, PlatfromController._instance.levelSystemData.wallSmall.splatterColors.Length)];
                }
                else if (childtype == TypesOfWall.WallMedium)
                {
                    splatter.GetComponent<Splatter>().splatColor = (Color32)PlatfromController._instance.levelSystemData.wallMedium.splatterColors[Random.Range(0, PlatfromController._instance.levelSystemData.wallMedium.splatterColors.Length)];
                }
                else if (childtype == TypesOfWall.WallLarge)
                {
                    splatter.GetComponent<Splatter>().splatColor = (Color32)PlatfromController._instance.levelSystemData.wallLarge.splatterColors[Random.Range(0, PlatfromController._instance.levelSystemData.wallLarge.splatterColors.Length)];
                }
            }
            else
            {
                breakEffect = Instantiate(PlatfromController._instance.blockBreak,
   obstacles[i].transform.position, Quaternion.identity);
            }
            // In both cohorts this break effect takes the tier's wallColor, unlike the
            // single-block break, which uses particleColor outside 3D.
            if (childtype == TypesOfWall.Wall0)
            {
                breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wall0.wallColor;
            }
            else if (childtype == TypesOfWall.WallSmall)
            {
                breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallSmall.wallColor;
            }
            else if (childtype == TypesOfWall.WallMedium)
            {
                breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallMedium.wallColor;
            }
            else if (childtype == TypesOfWall.WallLarge)
            {
                breakEffect.GetComponent<ParticleSystem>().startColor = PlatfromController._instance.levelSystemData.wallLarge.wallColor;
            }


        }
        if (PlatfromController._instance._tutorialStarted == false)
        {
            PlatfromController._instance.coinNum = (PlatfromController._instance.coinNum + counter);
        
        }
        PlatfromController.score = (long)PlatfromController._instance.coinNum;
        UIManager._instance.playerScoretext.transform.GetComponent<Animator>().Play("IN");
        UIManager._instance.playerScoretext.text = PlatfromController._instance.ShowValueScore();

    }

    /// <summary>
    /// A coin object that touches a collider tagged Obstacles is lifted one unit. Any object that
    /// hits something tagged Finish leaves play: boss blocks are destroyed, the rest are pooled.
    /// Its row's partial priority sum is dropped and lineNumber is reset.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (typeOfPlatfrom == Platfromtype.Coins && other.gameObject.GetComponent<Collider>().tag == "Obstacles")
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
            Debug.LogError("zDetected");
        }

        if (other.gameObject.tag == "Finish")
        {
            Debug.LogError("Destry");
            if (!bossblock)
            {
                MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(this.gameObject);
                
            }
            else
            {
                Destroy(this.gameObject);

            }
            if (PlatfromController._instance.storedObject.ContainsKey(lineNumber))
            {

                PlatfromController._instance.storedObject.Remove(lineNumber);
            }
            
            lineNumber = 0;
        }
    }

    /// <summary>
    /// Each time the object is enabled, a non-boss block is reparented under the controller's
    /// spriteParent and reset to unit scale.
    /// </summary>
    void OnEnable()
    {

        if (bossblock == false)
        {
            transform.SetParent(PlatfromController._instance.spriteParent);
            transform.localScale = Vector3.one;
        }

        // Keeps the depth of the stored text position at -1, as SetValues does.
        startTextPos.z = -1f;
    }

    /// <summary>
    /// Hides the object two levels above _slider when one is assigned.
    /// </summary>
    void Start()
    {
       
        if (_slider)
        {
            _slider.transform.parent.parent.transform.gameObject.SetActive(false);
        }
    }

    void CallIt()
    {



    }
}
