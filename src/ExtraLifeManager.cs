using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The continue offer on the game-over screen. Sits on the game-over screen (UIManager.gameOver),
/// so OnEnable runs each time CameraMovement.GameOver shows it, and shows or hides the offer panel
/// (UIManager.extraGamelife) inside it.
/// </summary>
public class ExtraLifeManager : MonoBehaviour
{
    public static ExtraLifeManager _instance;

    public Transform lifepurchasebttn;
    public Transform lifeGivebttn;
    public Text lifeCounttetext;

    // Seconds the offer stays before the run ends on the game-over screen.
    private float offerTime = 5f;
    private IEnumerator countdown;

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        // This cohort has no extra life.
        if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife")
        {
            UIManager._instance.extraGamelife.SetActive(false);
            return;
        }
        StartCo();
    }

    /// <summary>
    /// Shows the offer with the give button and count when lives are saved, the purchase button
    /// otherwise, and (re)starts its countdown.
    /// </summary>
    public void StartCo()
    {
        UIManager._instance.extraGamelife.SetActive(true);
        int life = PlayerPrefs.GetInt(GamePlayerPrefs.NumberOfLife.ToString());
        lifepurchasebttn.gameObject.SetActive(life <= 0);
        lifeGivebttn.gameObject.SetActive(life > 0);
        lifeCounttetext.text = life.ToString();
        if (countdown != null)
        {
            StopCoroutine(countdown);
        }
        countdown = OfferCountdown();
        StartCoroutine(countdown);
    }

    IEnumerator OfferCountdown()
    {
        yield return new WaitForSeconds(offerTime);
        UIManager._instance.extraGamelife.SetActive(false);
    }

    /// <summary>
    /// The give button: spends one life and brings the tank back into the same run, score kept.
    /// </summary>
    public void GiveLife()
    {
        int life = PlayerPrefs.GetInt(GamePlayerPrefs.NumberOfLife.ToString());
        if (life <= 0)
        {
            return;
        }
        PlayerPrefs.SetInt(GamePlayerPrefs.NumberOfLife.ToString(), life - 1);
        StopCoroutine(countdown);
        UIManager._instance.extraGamelife.SetActive(false);
        UIManager._instance.gameOver.SetActive(false);
        UIManager._instance.gamePlay.SetActive(true);
        // The blocks on screen go back to the pool, so the tank is not hit again at once.
        GameObject[] obstacles = GameObject.FindGameObjectsWithTag("Obstacles");
        for (int i = 0; i < obstacles.Length; i++)
        {
            MarchingBytes.EasyObjectPool.instance.ReturnObjectToPool(obstacles[i].gameObject);
        }
        PlatfromController.startFrompLay = true;
        Instantiate(PlatfromController._instance.player1);
    }

    /// <summary>
    /// The purchase button: opens the life packs. The purchase result restarts the countdown.
    /// </summary>
    public void PurchaseLife()
    {
        UIManager._instance.OpenLifeIAP();
    }
}
