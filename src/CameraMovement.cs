/*
 * Holds a static instance and keeps the screen awake. GameOver runs once a started round has no
 * players left. It stores a beaten high score, restarts the game-over screen, shows the high
 * score, and hides the new-score badge one second later.
 */
using UnityEngine;
/// <summary>
/// Camera movement.
/// </summary>
public class CameraMovement : MonoBehaviour {
    public static CameraMovement _insatnce;
    public static bool highScore=false;
    void Awake()
    {
        _insatnce = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Whenthe player leaves the screen, at this time we can highScore our scores
    /// </summary>
    public void GameOver()
    {
        if (UIManager.gameStarted)
        {
                // Clearing startFrompLay makes the body run only once per round, even if GameOver
                // is called again.
                if (PlatfromController.startFrompLay)
                {
                    if (PlatfromController.playersList.Count == 0)
                    {
                        PlatfromController.startFrompLay = false;

                        if (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.highScore.ToString()) < PlatfromController.score)
                        {
                            
                            highScore = true;
                            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.highScore.ToString(), PlatfromController.score.ToString());
                            if (UIManager._instance.newScoreImage.transform.gameObject.activeSelf)
                            {

                                UIManager._instance.newScoreImage.transform.GetComponent<Animator>().Play("Out");
                            }
                            // Stops a second pending SetFalse from being queued.
                            if (!IsInvoking("SetFalse"))
                            {
                                Invoke("SetFalse", 1);
                            }

                        }
                        // Turning the panel off and on sends it OnDisable and OnEnable again, even
                        // if it was already showing.
                        UIManager._instance.gameOver.SetActive(false);
                        UIManager._instance.gameOver.SetActive(true);
                        UIManager._instance.highScoreNumber.text=PlatfromController._instance.ShowValueHIghScore();
                    }
                }
        }
    }
    /// <summary>
    /// Sets the false.
    /// </summary>
    void SetFalse()
    {
        UIManager._instance.newScoreImage.gameObject.SetActive(false);
    }

    
    


}
