/*
 * Starts Google Analytics tracking on Awake and sends game-over statistics as event hits under one
 * category.
 */
using UnityEngine;

public class GoogleAnalyticsController : MonoBehaviour 
{
    #region Singleton
    private static GoogleAnalyticsController instance;
    public static GoogleAnalyticsController Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(GoogleAnalyticsController)) as GoogleAnalyticsController;
            }
            return instance;
        }
    }
    #endregion

    #region CONSTANTS
    private const string CAT_GAME_OVER = "Game Over Stats";
    #endregion

    void Awake()
    {
        GoogleAnalytics.StartTracking();
    }

    /// <summary>
    /// Sends the state, the stage and a combined "state / stage" label, so the pair can also be
    /// counted together; -1 is passed as each hit's value.
    /// </summary>
    public static void SendGameOverStats(GameOverState pstate, int pstage)
    {
        GoogleAnalytics.Client.SendEventHit(CAT_GAME_OVER, "Game Over State", pstate.ToString(), -1);
        GoogleAnalytics.Client.SendEventHit(CAT_GAME_OVER, "Stage", pstage.ToString(), -1);
        GoogleAnalytics.Client.SendEventHit(CAT_GAME_OVER, "Game Over State / Stage", pstate.ToString() + " / " + pstage.ToString(), -1);
    }
}
