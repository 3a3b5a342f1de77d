/*
 * Persistent singleton over Unity's Social API. Awake authenticates the local user, and a
 * successful login loads achievements only to log how many there are. It reports scores to the
 * single leaderboard "LB_Score", reports achievement progress, and opens the built-in leaderboard
 * and achievement UIs. All result callbacks only log.
 */
using UnityEngine;

using UnityEngine.SocialPlatforms;

public class GameCenterController : TankWorldBase
{
    static GameCenterController instance;
    private string leaderBoardID = "LB_Score";

    public static GameCenterController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = InstantiateResourceAndSetRoot(ResourcePath.gameCenterController);
                instance = obj.GetComponent<GameCenterController>();
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        // Keeps this object alive across scene loads, so authentication runs from this Awake
        // rather than once per scene.
        DontDestroyOnLoad(gameObject);
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    public void ReportScore(long score)
	{
		Social.ReportScore(score, leaderBoardID, HandleScoreReported);
	}

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// The progress value is passed through unchanged; the Social API treats it as a percentage
    /// from 0 to 100.
    /// </summary>
    public void ReportProgress(string achievementId, double progress)
    {
        Social.ReportProgress(achievementId, progress, HandleProgressReported);
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    void ProcessAuthentication(bool success)
	{
		if (success)
		{
			Social.LoadAchievements(ProcessLoadedAchievements);
		}
	}
	
    void ProcessLoadedAchievements (IAchievement[] achievements)
    {
        Debug.Log("Got " + achievements.Length + " achievements");
    }

    void HandleProgressReported(bool success)
    {
        Debug.Log("HandleProgressReported: success = " + success);
    }

    void HandleScoreReported(bool success)
    {
        Debug.Log("HandleScoreReported: success = " + success);
    }
}
