using System.Collections.Generic;
using MarchingBytes;
using UnityEngine;

/// <summary>
/// The run's controller: starts and ends runs, lays out the falling rows of blocks and the
/// power-ups, brings in the boss, moves the tank by the drag and holds the run's numbers.
/// </summary>
public class PlatfromController : MonoBehaviour
{
    public static PlatfromController _instance;

    public static long score;
    public static float simplePower;
    public static float simpleRate;
    public static List<GameObject> playersList = new List<GameObject>();
    /// <summary>
    /// CameraMovement.GameOver acts only while this is set; it is kept set while a run's tank lives.
    /// </summary>
    public static bool startFrompLay;
    public static bool callFiveWave;
    public static bool onlyOneScore;
    public static int previousLineNumber;
    public static bool bossSpawn;
    public static bool bossDestroy;
    public static bool pasueGame;
    public static bool isPowerBooster;
    public static bool isSpeedBooster;
    public static bool isPointsBooster;

    public LevelSystemData levelSystemData;
    public ShopData ShopData;
    public BossData bossData;
    public LevelPatternsData levelPatternsData;

    public float currentPower;
    public float ballRate;
    public float startBallPower;
    public float startBallRate;
    public float startBallPowerBackUp;
    public float startBallRateBackUp;
    public float rate = 1f;
    public float blockMoveSpeed = 1.5f;
    public float ballConstantSpeed = Constants.SPEED;
    public double coinNum;
    public float timescale = 1f;
    public float dragSestivity = 1f;
    public bool stopMoving;
    public Vector3 tanklatestPos;
    public bool sheildLife;
    public bool StopFire;
    public bool collectPowerUP;
    public bool _tutorialStarted;
    public bool normalTutorialBlock;
    public bool destroyNormalTutorialBlock;
    public bool destroySmallPlatfrom;
    public int numberOfBlock;
    public bool tankNeeded;
    /// <summary>
    /// A power-up comes with every this many rows.
    /// </summary>
    public int powerComesAfter = 4;
    public float timeFforPowerBalls = 8f;
    public float timeFforRateBalls = 8f;
    public float timeFforMutipleBalls = 8f;
    /// <summary>
    /// One block of every this many rows carries a star.
    /// </summary>
    public int starComesAfter = 6;
    /// <summary>
    /// Free space between two rows, in world units.
    /// </summary>
    public float rowGap = 3f;

    /// <summary>
    /// Line number to the summed starting counts of its broken blocks (the line bonus).
    /// </summary>
    public Dictionary<int, long> storedObject = new Dictionary<int, long>();
    /// <summary>
    /// The blocks of the latest row.
    /// </summary>
    public List<GameObject> rightline = new List<GameObject>();
    /// <summary>
    /// Bonus blocks in the order they were spawned; Platfrom removes the first when one breaks.
    /// </summary>
    public List<GameObject> numberOfBonusBlocks = new List<GameObject>();
    public int breakParticleCounter;
    public Color traceColor = new Color(0f, 0f, 0f, 0.25f);
    public Color traceColorOnbg = new Color(1f, 1f, 1f, 0.25f);

    public Transform spriteParent;
    public SpriteRenderer _playerMaterial;
    public GameObject iapButton;

    public GameObject player1;
    public GameObject blockBreak;
    public GameObject blockBreakD;
    public GameObject blockhitparticle;
    public GameObject ballBreakEffect;
    public GameObject splatterEffect;
    public GameObject Perfecttext;
    public GameObject bossdead;
    public GameObject playerDeathd;
    public GameObject playerDeathEffect;
    public GameObject lifeItemParticle;
    /// <summary>
    /// Power-ups, collected by the tank by their tag: "Destroy" (rate), "SpawnItem" (power),
    /// "MBall" (multi-ball).
    /// </summary>
    public GameObject ratePowerUp;
    public GameObject powerPowerUp;
    public GameObject multiBallPowerUp;

    // Rows start above the screen top (the camera shows y -5..5); blocks are 1-unit squares.
    const float RowStartY = 6f;
    const float BlockSpacing = 1.1f;
    const float BossStartY = 8f;

    float dragSestivityBackUp;
    float lastDragX;
    float rowDistanceCounter;
    float nextRowDistance;
    float powerDistance;
    bool powerDue;
    int rowsSpawned;
    int lineCounter;
    int bonusRowsLeft;
    double bonusRowValue;
    bool[] bossWaveDone = new bool[0];
    bool bossPending;
    int pendingBossWave;
    long bankedScore;
    bool runBanked;
    GameObject tutorialBlock;
    List<GameObject> fallingPowerUps = new List<GameObject>();

    void Awake()
    {
        _instance = this;
        // The list is static: tanks of an earlier scene are gone.
        playersList.Clear();
        dragSestivityBackUp = dragSestivity;
    }

    void Start()
    {
        // UIManager.Awake hides the home screen; the game opens on it.
        UIManager._instance.homeScreen.SetActive(true);
        UIManager._instance.totalCoin.text = UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()));
        UIManager._instance.totalGemsHomescreen.text = UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString()));
        Camera.main.backgroundColor = levelSystemData.homeScreenColor;
        SpinTimerManager.Instance.timeLimitInSeconds = SpinTimerManager.Instance.ballData.giftTimeLimitInSeconds;
        SpinTimerManager.Instance.StartTime();
    }

    public void FromHomeStartGame()
    {
        StartGame();
    }

    /// <summary>
    /// Starts a run (or the tutorial run when _tutorialStarted is set): clears the screen, resets
    /// the run's numbers, applies held boosters and brings the tank in.
    /// </summary>
    public void StartGame()
    {
        BankRunScore();
        CancelInvoke("SpawnBoss");
        CancelInvoke("TutorialToHome");
        ClearScreen();

        score = 0;
        coinNum = 0;
        bankedScore = 0;
        runBanked = false;
        onlyOneScore = false;
        previousLineNumber = 0;
        numberOfBlock = 0;
        lineCounter = 0;
        rowsSpawned = 0;
        rowDistanceCounter = 0;
        nextRowDistance = 0;
        powerDue = false;
        storedObject.Clear();
        rightline.Clear();
        numberOfBonusBlocks.Clear();
        bossSpawn = false;
        bossDestroy = false;
        bossPending = false;
        bossWaveDone = new bool[levelSystemData.bossWaves.Length];
        StopFire = false;
        stopMoving = false;
        collectPowerUP = false;
        destroySmallPlatfrom = false;
        normalTutorialBlock = false;
        destroyNormalTutorialBlock = false;
        dragSestivity = dragSestivityBackUp;
        SetLevelValues();

        UIManager._instance.homeScreen.SetActive(false);
        UIManager._instance.gameOver.SetActive(false);
        UIManager._instance.tutorialScreen.SetActive(false);
        UIManager._instance.gamePlay.SetActive(true);
        UIManager._instance.playerScoretext.gameObject.SetActive(true);
        UIManager._instance.playerScoretext.text = ShowValueScore();
        UIManager.gameStarted = true;
        startFrompLay = true;

        if (_tutorialStarted)
        {
            tankNeeded = true;
            sheildLife = false;
            bonusRowsLeft = 0;
            isPowerBooster = false;
            isSpeedBooster = false;
            isPointsBooster = false;
        }
        else
        {
            tankNeeded = false;
            HomeStats._instance.SetValue();
            ApplyBoosters();
            sheildLife = ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankAbility == TankAbility.Shield;
            SetBonusRows();
            ShopController._instance.Setprogrees(TankUnlockMission.PlayNumberOFGames, 1);
        }

        playersList.RemoveAll(p => p == null);
        if (playersList.Count == 0)
        {
            Instantiate(player1);
        }
        if (_tutorialStarted)
        {
            SpawnTutorialBlock();
        }
    }

    /// <summary>
    /// Spends one of each booster the player holds for this run.
    /// </summary>
    void ApplyBoosters()
    {
        isPowerBooster = UseBooster(GamePlayerPrefs.NumberOfPowerBooster);
        if (isPowerBooster)
        {
            startBallPower = startBallPower * 2f;
            currentPower = startBallPower;
            startBallPowerBackUp = startBallPower;
        }
        isSpeedBooster = UseBooster(GamePlayerPrefs.NumberOfSpeedBooster);
        if (isSpeedBooster)
        {
            startBallRate = startBallRate * 2f;
            ballRate = startBallRate;
            startBallRateBackUp = startBallRate;
        }
        isPointsBooster = UseBooster(GamePlayerPrefs.NumberOfPointsBooster);
    }

    bool UseBooster(GamePlayerPrefs booster)
    {
        long count = UIManager._instance.GetPlayerPrefsValue(booster.ToString());
        if (count > 0)
        {
            UIManager._instance.SetPlayerPrefsValue(booster.ToString(), (count - 1).ToString());
            return true;
        }
        return false;
    }

    /// <summary>
    /// After an upgrade (CreteBonusPattern) the run opens with rows of bonus blocks, as many and as
    /// strong as the BallData bonus band of the power level gives.
    /// </summary>
    void SetBonusRows()
    {
        bonusRowsLeft = 0;
        if (PlayerPrefs.GetInt("CreteBonusPattern") != 1)
        {
            return;
        }
        PlayerPrefs.SetInt("CreteBonusPattern", 0);
        long level = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString());
        BonusPatternLevelSystem[] bands = UIManager._instance.ballData.numberOfBonusLevels;
        for (int i = 0; i < bands.Length; i++)
        {
            if (level >= bands[i].levelNumberMin && level <= bands[i].levelNumberMax)
            {
                bonusRowsLeft = bands[i].numberOfRows;
                bonusRowValue = bands[i].pointIncreaseForEachLevel * level;
            }
        }
    }

    /// <summary>
    /// Takes every block, boss, boss block and power-up of the last run off the screen.
    /// </summary>
    void ClearScreen()
    {
        GameObject[] obstacles = GameObject.FindGameObjectsWithTag("Obstacles");
        for (int i = 0; i < obstacles.Length; i++)
        {
            Platfrom block = obstacles[i].GetComponent<Platfrom>();
            if (block && block.bossblock)
            {
                Destroy(obstacles[i]);
            }
            else
            {
                EasyObjectPool.instance.ReturnObjectToPool(obstacles[i]);
            }
            if (block)
            {
                block.lineNumber = 0;
            }
        }
        if (BossManager._instance)
        {
            Destroy(BossManager._instance.gameObject);
        }
        for (int i = 0; i < fallingPowerUps.Count; i++)
        {
            if (fallingPowerUps[i])
            {
                Destroy(fallingPowerUps[i]);
            }
        }
        fallingPowerUps.Clear();
    }

    void Update()
    {
        playersList.RemoveAll(p => p == null);
        if (playersList.Count == 0)
        {
            // A tank that died against a block leaves the drag stopped, and each tank's ability
            // scales the drag again: a tank that comes back (continue, tutorial) starts free.
            stopMoving = false;
            dragSestivity = dragSestivityBackUp;
        }
        MoveTank();
        MovePowerUps();
        if (!UIManager.gameStarted)
        {
            return;
        }
        if (playersList.Count > 0)
        {
            // UIManager.OnHomeScreen clears it a second after the start; the game-over check needs it.
            startFrompLay = true;
            runBanked = false;
        }
        else
        {
            BankRunScore();
        }

        if (_tutorialStarted)
        {
            UpdateTutorial();
            return;
        }
        if (playersList.Count == 0)
        {
            return;
        }

        SetLevelValues();
        if (bossDestroy)
        {
            bossDestroy = false;
        }
        CheckBossWave();
        if (bossSpawn || bossPending)
        {
            return;
        }

        rowDistanceCounter += blockMoveSpeed * Time.smoothDeltaTime;
        if (powerDue && rowDistanceCounter >= powerDistance)
        {
            powerDue = false;
            SpawnPower();
        }
        if (rowDistanceCounter >= nextRowDistance)
        {
            rowDistanceCounter -= nextRowDistance;
            SpawnRow();
        }
    }

    /// <summary>
    /// Moves the tank in x by the finger's horizontal move since the last frame. TankController
    /// clamps it to the screen.
    /// </summary>
    void MoveTank()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastDragX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        }
        if (Input.GetMouseButton(0))
        {
            float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            if (!stopMoving && playersList.Count > 0)
            {
                playersList[0].transform.position += new Vector3((x - lastDragX) * dragSestivity, 0f, 0f);
            }
            lastDragX = x;
        }
    }

    /// <summary>
    /// Power-ups fall with the blocks and are removed below the screen.
    /// </summary>
    void MovePowerUps()
    {
        for (int i = fallingPowerUps.Count - 1; i >= 0; i--)
        {
            if (!fallingPowerUps[i])
            {
                fallingPowerUps.RemoveAt(i);
                continue;
            }
            fallingPowerUps[i].transform.Translate(new Vector3(0f, -blockMoveSpeed * Time.smoothDeltaTime, 0f));
            if (fallingPowerUps[i].transform.position.y < -10f)
            {
                Destroy(fallingPowerUps[i]);
                fallingPowerUps.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// The score band of levelSystemData.numberOfLevels sets the block rate and fall speed; above
    /// the last band the last one holds.
    /// </summary>
    Levels CurrentLevel()
    {
        Levels[] levels = levelSystemData.numberOfLevels;
        for (int i = 0; i < levels.Length; i++)
        {
            if (score >= levels[i].MinScore && score <= levels[i].MaxScore)
            {
                return levels[i];
            }
        }
        return levels[levels.Length - 1];
    }

    void SetLevelValues()
    {
        Levels level = CurrentLevel();
        rate = level.Rate;
        blockMoveSpeed = level.blockMoveSpeed;
    }

    /// <summary>
    /// Each boss band brings its boss once per run, waitingTime seconds after it is reached.
    /// </summary>
    void CheckBossWave()
    {
        if (VoodooSauce.GetPlayerCohort() == "WithOutBoss" || bossSpawn || bossPending)
        {
            return;
        }
        WaveClass[] waves = levelSystemData.bossWaves;
        for (int i = 0; i < waves.Length; i++)
        {
            if (!bossWaveDone[i] && score >= waves[i].MinScore && score <= waves[i].MaxScore)
            {
                bossWaveDone[i] = true;
                bossPending = true;
                pendingBossWave = i;
                Invoke("SpawnBoss", waves[i].waitingTime);
                return;
            }
        }
    }

    void SpawnBoss()
    {
        bossPending = false;
        if (playersList.Count == 0 || !UIManager.gameStarted)
        {
            return;
        }
        int bossNumber = Mathf.Min(pendingBossWave, bossData.numberOfBoss.Length - 1);
        // BossManager drops in by itself from above the screen.
        Instantiate(bossData.numberOfBoss[bossNumber].bossPrefab, new Vector3(0f, BossStartY, 0f), Quaternion.identity);
        bossSpawn = true;
    }

    /// <summary>
    /// Spawns a row now, after a streak in one line, when the last row is clear of the top.
    /// </summary>
    public void SpwanPlatfromRight()
    {
        if (UIManager.gameStarted && playersList.Count > 0 && !bossSpawn && !bossPending
            && rowDistanceCounter > BlockSpacing)
        {
            rowDistanceCounter = 0;
            SpawnRow();
        }
    }

    /// <summary>
    /// Lays out the next row (or pattern) of the current band above the screen.
    /// </summary>
    void SpawnRow()
    {
        Levels level = CurrentLevel();
        rowsSpawned++;
        rightline.Clear();
        List<Platfrom> blocks = new List<Platfrom>();
        int gridRows = 1;

        if (bonusRowsLeft > 0)
        {
            bonusRowsLeft--;
            lineCounter++;
            for (int c = 0; c < 5; c++)
            {
                Platfrom block = SpawnBlock(ColumnX(c, 5), RowStartY, TypesOfWall.Wall0, level);
                block.priorityNumber = bonusRowValue;
                block.bonusBlock = true;
                numberOfBonusBlocks.Add(block.gameObject);
                blocks.Add(block);
            }
        }
        else
        {
            TypeOfLevels type = PickRowType(level.typeOfLevels);
            if (type == TypeOfLevels.FourBlock || type == TypeOfLevels.FiveBlock)
            {
                int count = type == TypeOfLevels.FourBlock ? 4 : 5;
                lineCounter++;
                for (int c = 0; c < count; c++)
                {
                    blocks.Add(SpawnBlock(ColumnX(c, count), RowStartY, RandomWall(level), level));
                }
            }
            else if (type == TypeOfLevels.PatternsLevel || type == TypeOfLevels.HardStaticPatterLevel)
            {
                LevelPatternsData.PatternsData[] set = type == TypeOfLevels.PatternsLevel
                    ? levelPatternsData.numberofPatterns : levelPatternsData.hardStaticPatterns;
                LevelPatternsData.PatternsData pattern = set[Random.Range(0, set.Length)];
                gridRows = pattern.column[0].row.Length;
                // Row 0 of the grid comes down first; each grid row is its own line.
                for (int r = 0; r < gridRows; r++)
                {
                    lineCounter++;
                    for (int c = 0; c < pattern.column.Length; c++)
                    {
                        if (pattern.column[c].row[r] != 0)
                        {
                            blocks.Add(SpawnBlock(ColumnX(c, pattern.column.Length), RowStartY + r * BlockSpacing, RandomWall(level), level));
                        }
                    }
                }
            }
            else
            {
                LevelPatternsData.MovingLevelsPatternsData[] set = type == TypeOfLevels.MovingLevels
                    ? levelPatternsData.numberofMovingLevels : levelPatternsData.hardMovingPatterns;
                LevelPatternsData.MovingLevelsPatternsData pattern = set[Random.Range(0, set.Length)];
                gridRows = pattern.column[0].row.Length;
                for (int r = 0; r < gridRows; r++)
                {
                    lineCounter++;
                    for (int c = 0; c < pattern.column.Length; c++)
                    {
                        LevelPatternsData.MovingBlock cell = pattern.column[c].row[r];
                        if (cell.showBlock)
                        {
                            Platfrom block = SpawnBlock(ColumnX(c, pattern.column.Length), RowStartY + r * BlockSpacing, RandomWall(level), level);
                            block.nonDestroyBlock = cell.nonDestryBlock;
                            block.blockMoveType = cell.blockMoveType;
                            block.distanceToMove = cell.distanceToMove;
                            block.sideMovespeed = cell.moveSpeed;
                            blocks.Add(block);
                        }
                    }
                }
            }
        }

        // One breakable block of every starComesAfter rows carries the star.
        if (rowsSpawned % starComesAfter == 0)
        {
            List<Platfrom> candidates = blocks.FindAll(b => !b.nonDestroyBlock && !b.bonusBlock);
            if (candidates.Count > 0)
            {
                candidates[Random.Range(0, candidates.Count)].showStar = true;
            }
        }
        for (int i = 0; i < blocks.Count; i++)
        {
            blocks[i].SetValues();
            rightline.Add(blocks[i].gameObject);
        }

        nextRowDistance = (gridRows - 1) * BlockSpacing + rowGap;
        if (rowsSpawned % powerComesAfter == 0)
        {
            // The power-up comes in the middle of the gap above this row.
            powerDue = true;
            powerDistance = (gridRows - 1) * BlockSpacing + rowGap / 2f;
        }
    }

    static TypeOfLevels PickRowType(TypeOfLevels type)
    {
        switch (type)
        {
            case TypeOfLevels.FiveBlock_PatternLevel:
                return Random.Range(0, 2) == 0 ? TypeOfLevels.FiveBlock : TypeOfLevels.PatternsLevel;
            case TypeOfLevels.FiveBlock_MovingLevels:
                return Random.Range(0, 2) == 0 ? TypeOfLevels.FiveBlock : TypeOfLevels.MovingLevels;
            case TypeOfLevels.Pattern_MovingLevels:
                return Random.Range(0, 2) == 0 ? TypeOfLevels.PatternsLevel : TypeOfLevels.MovingLevels;
            case TypeOfLevels.FiveBlock_PatternLevel_MovingBlock:
                int pick = Random.Range(0, 3);
                return pick == 0 ? TypeOfLevels.FiveBlock : pick == 1 ? TypeOfLevels.PatternsLevel : TypeOfLevels.MovingLevels;
            case TypeOfLevels.HardStatic_HardMoving_Levels:
                return Random.Range(0, 2) == 0 ? TypeOfLevels.HardStaticPatterLevel : TypeOfLevels.HardMovingpatternLevel;
            default:
                return type;
        }
    }

    static float ColumnX(int column, int count)
    {
        return (column - (count - 1) / 2f) * BlockSpacing;
    }

    static TypesOfWall RandomWall(Levels level)
    {
        return level.numberOfWalls[Random.Range(0, level.numberOfWalls.Length)];
    }

    WallSystem GetWall(TypesOfWall type)
    {
        switch (type)
        {
            case TypesOfWall.WallSmall: return levelSystemData.wallSmall;
            case TypesOfWall.WallMedium: return levelSystemData.wallMedium;
            case TypesOfWall.WallLarge: return levelSystemData.wallLarge;
            default: return levelSystemData.wall0;
        }
    }

    /// <summary>
    /// Takes a block from the "Block" pool and sets it up as a plain static block of the given wall
    /// kind on the current line. The caller may change it, then calls SetValues.
    /// </summary>
    Platfrom SpawnBlock(float x, float y, TypesOfWall wall, Levels level)
    {
        GameObject go = EasyObjectPool.instance.GetObjectFromPool("Block", new Vector3(x, y, 0f), Quaternion.identity);
        // OnEnable put it under spriteParent at unit scale.
        go.transform.localPosition = new Vector3(x, y, 0f);
        Platfrom block = go.GetComponent<Platfrom>();
        WallSystem wallSystem = GetWall(wall);
        block.lineNumber = lineCounter;
        block.priorityNumber = Mathf.Max(wallSystem.minValue, rate * Random.Range(wallSystem.ratioMin, wallSystem.ratioMax));
        block.typeofwall = wall;
        block.typeOfPlatfrom = Platfromtype.RightBlock;
        block.showStar = false;
        block.bonusBlock = false;
        block.nonDestroyBlock = false;
        block.blockMoveType = BlockMoveType.NoMove;
        block.distanceToMove = 0f;
        block.sideMovespeed = 0f;
        block.makeSpeedLess = 0f;
        block.onceSeted = false;
        block.blockCounted = false;
        block.bossblock = false;
        go.GetComponent<BoxCollider>().enabled = true;
        return block;
    }

    /// <summary>
    /// Drops one power-up, picked at random, above the screen in one of the five columns.
    /// </summary>
    public void SpawnPower()
    {
        int pick = Random.Range(0, 3);
        GameObject prefab = pick == 0 ? ratePowerUp : pick == 1 ? powerPowerUp : multiBallPowerUp;
        GameObject power = Instantiate(prefab);
        power.transform.SetParent(spriteParent);
        power.transform.localPosition = new Vector3(ColumnX(Random.Range(0, 5), 5), RowStartY, 0f);
        fallingPowerUps.Add(power);
    }

    /// <summary>
    /// Banks the points of the run that are not banked yet into the saved coins, once the run's
    /// tank is gone and the game-over screen shows. A continued run banks only its new points.
    /// </summary>
    void BankRunScore()
    {
        if (!UIManager.gameStarted || _tutorialStarted || runBanked || playersList.Count > 0
            || !UIManager._instance.gameOver.activeSelf)
        {
            return;
        }
        runBanked = true;
        long newPoints = score - bankedScore;
        bankedScore = score;
        long coins = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()) + newPoints;
        UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), coins.ToString());
        UIManager._instance.totalCoin.text = UIManager._instance.GetAbreviation(coins);
        // The stats panel opens before the mission count, whose unlock notification would lock
        // the panels for a moment. StatsPanel exists only once its panel has been enabled.
        if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade B")
        {
            long totalPower = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalPower.ToString()) + newPoints;
            long totalSpeed = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalSpeed.ToString()) + newPoints;
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalPower.ToString(), totalPower.ToString());
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalSpeed.ToString(), totalSpeed.ToString());
            UIManager._instance.SetStasPanel();
            if (StatsPanel._instance)
            {
                StatsPanel._instance.AutoUpgrade(totalPower, totalSpeed);
            }
        }
        else if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade A")
        {
            UIManager._instance.SetStasPanel();
            if (StatsPanel._instance)
            {
                StatsPanel._instance.AutoUpgradeA(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()));
            }
        }
        ShopController._instance.Setprogrees(TankUnlockMission.MakeScore, newPoints);
    }

    /// <summary>
    /// First a block that slows to a stop above the tank, then a normal falling one; breaking that
    /// one completes the tutorial.
    /// </summary>
    void UpdateTutorial()
    {
        if (destroyNormalTutorialBlock)
        {
            TutorialManager._instance.completext.gameObject.SetActive(true);
            _tutorialStarted = false;
            tankNeeded = false;
            UIManager.doneTutorial = true;
            UIManager.gameStarted = false;
            Invoke("TutorialToHome", 2f);
            return;
        }
        if (!tutorialBlock.activeSelf && playersList.Count > 0)
        {
            // The slowing block is broken, or the falling one went past: a falling one comes.
            normalTutorialBlock = true;
            SpawnTutorialBlock();
        }
    }

    void SpawnTutorialBlock()
    {
        float x = playersList.Count > 0 ? playersList[0].transform.position.x : 0f;
        lineCounter++;
        Platfrom block = SpawnBlock(x, RowStartY, TypesOfWall.Wall0, CurrentLevel());
        block.SetValues();
        tutorialBlock = block.gameObject;
    }

    void TutorialToHome()
    {
        for (int i = 0; i < playersList.Count; i++)
        {
            Destroy(playersList[i]);
        }
        playersList.Clear();
        ClearScreen();
        TutorialManager._instance.completext.gameObject.SetActive(false);
        UIManager._instance.gamePlay.SetActive(false);
        UIManager._instance.playerScoretext.gameObject.SetActive(false);
        UIManager._instance.homeScreen.SetActive(true);
    }

    /// <summary>
    /// Brings a tank back after delay seconds while the tutorial needs one.
    /// </summary>
    public void SpwanPlayerTutorial(float delay)
    {
        Invoke("SpawnTutorialPlayer", delay);
    }

    void SpawnTutorialPlayer()
    {
        playersList.RemoveAll(p => p == null);
        if (tankNeeded && playersList.Count == 0)
        {
            Instantiate(player1);
        }
    }

    public string ShowValueScore()
    {
        return UIManager._instance.GetAbreviation(score);
    }

    public string ShowValueHIghScore()
    {
        return UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.highScore.ToString()));
    }
}
