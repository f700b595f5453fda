using System.Collections.Generic;
using UnityEngine;
#if UNITY_IOS
using NotificationServices = UnityEngine.iOS.NotificationServices;
using NotificationType = UnityEngine.iOS.NotificationType;
#endif
public class LocalNotificationManager : MonoBehaviour
{
    List<string> textForShow = new List<string>();
    void Start()
    {
    }
    void RegisterForNotif()
    {
    }

    void ScheduleNotification()
    {
        textForShow.Clear();

        long highScore = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.highScore.ToString()) + Random.Range(5, 50);

        textForShow.Add("Hey, come back and play!!!");
        textForShow.Add("Can you beat " + highScore.ToString() + "??");
        textForShow.Add("Time to shoot some cubes!!!");
        textForShow.Add("Hey, let's shoot up!!!");
        textForShow.Add("How long can you survive? Come back and play!!!");
    }
    void OnApplicationPause(bool isPause)
    {
    }
}
