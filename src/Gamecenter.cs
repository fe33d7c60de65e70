/*
 * Signs in to the platform's social service and, on request, reports the saved high score to a
 * leaderboard and shows its UI.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class Gamecenter : MonoBehaviour {

    public AudioSource btnsnd;
    int highscore;
    static System.Action<bool> jw;

    void Start() { 
        Social.localUser.Authenticate(ProcessAuthentication);
        // Read only at Start, so a better score saved later in the same scene is not reported
        // until the scene reloads.
        highscore = PlayerPrefs.GetInt("HighScore");
    }

    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Authenticated");
        }
    }

    public void ShowLeaderboard()
    {
        Social.ReportScore(highscore, "LEADERBOARD_ID", (success) => { Debug.Log(success ? "Reported score successfully" : "Failed to report score"); });
        btnsnd.Play();
        Social.ShowLeaderboardUI();
    }
}
