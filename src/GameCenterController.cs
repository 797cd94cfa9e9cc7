/*
 * Wraps UM_GameServiceManager for connection, achievements and leaderboards, and stays alive
 * across scene loads. Start subscribes to the connect and disconnect callbacks, which record the
 * player name or log. Achievement and score calls do nothing unless the service is connected or
 * connecting; the calls that show UI start a connection attempt when it is neither. Incremental
 * progress is routed per platform: Game Center gets a recomputed percentage, Google Play gets the
 * step increment.
 */
using UnityEngine;
using UnionAssets.FLE;

public class GameCenterController : MonoBehaviour
{
    #region Singleton
    private static GameCenterController instance;
    public static GameCenterController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GameCenterController)) as GameCenterController;
            }
            return instance;
        }
    }
    #endregion

    public string playerName = string.Empty;
    private string testString = "empty";

    void Awake()
    {
        // Marks the whole root object persistent, so this component and its siblings survive scene
        // loads.
        DontDestroyOnLoad(transform.root.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
    }

    public void Connect()
    {
        Debug.Log("try to connect");
        testString = "try to connect";
        UM_GameServiceManager.Instance.Connect();
    }

    /// <summary>
    /// Counts CONNECTING as connected. When neither state holds and connect is true, it starts
    /// Connect but still returns false, so the caller does its work only on a later call.
    /// </summary>
    public bool IsConnected(bool connect)
    {
        if( UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED ||
            UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTING)
        {
            return true;
        }

        if(connect)
        {
            Connect();
        }

        return false;
    }

    public bool IsConnected()
    {
        return IsConnected(false);
    }

    /// <summary>
    /// Caches the display name in playerName for other code to read.
    /// </summary>
    private void OnPlayerConnected()
    {
        playerName = UM_GameServiceManager.Instance.Player.Name;
        Debug.Log("UM_GameServiceManager : Player Connected " + UM_GameServiceManager.Instance.Player.Name);
    }

    private void OnPlayerDisconnected()
    {
        Debug.Log("Player Disconnected");
    }

    public void ShowAchievements()
    {
        if(IsConnected(true))
        {
            Debug.Log("Show Achievements");
            UM_GameServiceManager.Instance.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// Returns true only when an unlock request was sent. It returns false without calling the
    /// service when there is no connection or the achievement's progress is already 100.
    /// </summary>
    public bool UnlockAchievement(string name)
    {
        if(IsConnected())
        {
            float progress = UM_GameServiceManager.Instance.GetAchievementProgress(name);
            Debug.Log("Achievement progress [" + name + "]: " + progress.ToString());
            if(progress == 100f)
            {
                return false;
            }

            UM_GameServiceManager.Instance.UnlockAchievement(name);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Does nothing unless connected and the id resolves both in UltimateMobileSettings and as a
    /// Google Play achievement. The Google Play entry supplies the type and TotalSteps used on both
    /// platforms. Platforms other than iOS and Android send nothing.
    /// </summary>
    public void AddAchievementProgress(string name, int steps)
    {
        if (!instance.IsConnected())
        {
            return;
        }

        UM_Achievement achievement = UltimateMobileSettings.Instance.GetAchievementById(name);
        if (achievement == null)
        {
            return;
        }

        GPAchievement gpAchievement = GooglePlayManager.Instance.GetAchievement(achievement.AndroidId);
        if (gpAchievement == null)
        {
            return;
        }

        int totalSteps = gpAchievement.TotalSteps;
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                // iOS takes the total percentage; e.g. 10 steps of a 50 step achievement at 40 sends
                // 60. As on Android, only incremental achievements get steps.
                if (gpAchievement.Type == GPAchievementType.TYPE_INCREMENTAL)
                {
                    GameCenterManager.SubmitAchievement(UM_GameServiceManager.Instance.GetAchievementProgress(name) + (float)steps / totalSteps * 100f, achievement.IOSId);
                }
                break;
            case RuntimePlatform.Android:
                if (gpAchievement.Type == GPAchievementType.TYPE_INCREMENTAL)
                {
                    // Android passes the run's step count as an increment.
                    GooglePlayManager.Instance.IncrementAchievementById(achievement.AndroidId, steps);
                }

                break;
        }
    }

    /// <summary>
    /// An empty name opens the list of all leaderboards, otherwise the named one opens. Nothing is
    /// shown until IsConnected(true) reports a connection.
    /// </summary>
    public void ShowLeaderBoard(string name = "")
    {
        Debug.Log("Show Leaderboards [" + name + "]");
        if(IsConnected(true))
        {
            if(string.IsNullOrEmpty(name))
            {
                UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
                Debug.Log("leaderboard is null or empty");
            }
            else
            {
                UM_GameServiceManager.Instance.ShowLeaderBoardUI(name);
                Debug.Log("show leaderboard");
            }
        }
    }

    public void SubmitScore(long score, string leaderboard)
    {
        if(IsConnected())
        {
            Debug.Log("Submit score [" + score.ToString() + "] to [" + leaderboard + "]");
            UM_GameServiceManager.Instance.SubmitScore(leaderboard, score);
        }
    }

    /// <summary>
    /// Picks the leaderboard from the player vehicle's GameObject name; any name other than Combi,
    /// Truck or Porsche submits to highscore.
    /// </summary>
    public void SubmitScore(long score)
    {
        string leaderboardId = "highscore";
        if (GameController.Instance.playerVehicle.name == "Combi")
        {
            leaderboardId = "leaderboard_combi";
        }
        if (GameController.Instance.playerVehicle.name == "Truck")
        {
            leaderboardId = "leaderboard_truck";
        }
        if (GameController.Instance.playerVehicle.name == "Porsche")
        {
            leaderboardId = "leaderboard_porsche";
        }
        SubmitScore(score, leaderboardId);
    }
}
