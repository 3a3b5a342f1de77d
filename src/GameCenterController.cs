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
        DontDestroyOnLoad(gameObject);
    }

    public void ReportScore(long score)
	{
		
	}

    public void ShowLeaderboard()
    {
    }

    public void ReportProgress(string achievementId, double progress)
    {
      
    }

    public void ShowAchievements()
    {
   
    }

    void ProcessAuthentication(bool success)
	{
		
	}
	
    void ProcessLoadedAchievements (IAchievement[] achievements)
    {
    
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
