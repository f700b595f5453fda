using UnityEngine;
using UnityEngine.SocialPlatforms;
#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif
#if UNITY_ANDROID
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
#endif
public class LeaderBoardManager : MonoBehaviour
{
    public static bool loginSuccessful;
    public string leaderboardID;
    public static bool onceDone;
    public void ShowLeaderBoard()
    {
    
    }
}
