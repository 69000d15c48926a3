/*
 * Keeps a single PlayServices object alive across scene loads and passes sign-in, score reports,
 * achievement progress and UI requests straight to Unity's Social API, using the id strings set on
 * the component. Scores and progress are sent as given. Only the sign-in result is logged; every
 * report callback ignores its result.
 */
using UnityEngine;

/// <summary>
/// Google Play Games through Unity's Social API: signs in, reports scores and achievement progress
/// to the ids set in the Inspector, and shows them. One instance lives across scenes.
/// </summary>
public class PlayServices : MonoBehaviour
{
    public static PlayServices instance = null;

    [Header("Leaderboards")]
    public string leaderboardMaxScore;
    public string leaderboardEnemyKill;

    [Header("Achievements")]
    public string achievementEnemyKill10;
    public string achievementEnemyKill20;
    public string achievementEnemyKill50;
    public string achievementEnemyKill100;

    void Awake()
    {
        // The first instance to wake becomes the shared one and survives scene loads. A copy in a
        // later scene destroys its own GameObject, so instance keeps pointing at the survivor and
        // Start, with its sign-in, runs on one object only.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        Social.localUser.Authenticate(success => Debug.Log("Play Services sign-in: " + success));
    }

    public void Leaderboard_MaxScore(long score)
    {
        Social.ReportScore(score, leaderboardMaxScore, success => { });
    }

    public void Leaderboard_EnemyKill(long kills)
    {
        Social.ReportScore(kills, leaderboardEnemyKill, success => { });
    }

    /// <summary>
    /// Social.ReportProgress takes progress as a percentage from 0 to 100, so a caller passes 100
    /// to complete the achievement. The same holds for the three methods below.
    /// </summary>
    public void Achivement_EnemyKill10(double progress)
    {
        Social.ReportProgress(achievementEnemyKill10, progress, success => { });
    }

    public void Achivement_EnemyKill20(double progress)
    {
        Social.ReportProgress(achievementEnemyKill20, progress, success => { });
    }

    public void Achivement_EnemyKill50(double progress)
    {
        Social.ReportProgress(achievementEnemyKill50, progress, success => { });
    }

    public void Achivement_EnemyKill100(double progress)
    {
        Social.ReportProgress(achievementEnemyKill100, progress, success => { });
    }

    public void ShowAchievementUI()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
}
