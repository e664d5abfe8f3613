using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GoogleConnect : MonoBehaviour {
	void OnGUI(){
		
	}
     
    void Start(){
        PlayGamesClientConfiguration config = new
			PlayGamesClientConfiguration.Builder().Build();
		

        PlayGamesPlatform.DebugLogEnabled = true;

        PlayGamesPlatform.InitializeInstance(config);

        PlayGamesPlatform.Activate();


		// Sign-in is tried at start with the consent dialog allowed. Activate has to come before
		// this call.
		PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
    }
     
	public void SignInCallback(bool success) {
        if (success) {
            Debug.Log("(Lollygagger) Sign-in success...");
        }
        else {
            Debug.Log("(Lollygagger) Sign-in failed...");
        }
    }

	/// <summary>
	/// Works as a toggle: it signs in when signed out and signs out otherwise.
	/// </summary>
	public void SignIn() {
		if (!PlayGamesPlatform.Instance.localUser.authenticated) {
			// Sign in with Play Games Services, showing the consent dialog
			// by setting the second parameter to isSilent=false.
			PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
		} else {
			// Sign out of play games
			PlayGamesPlatform.Instance.SignOut();
		}
	}

	/// <summary>
	/// Shows the leaderboards.
	/// </summary>
	public void ShowLeaderboards(){
		if (PlayGamesPlatform.Instance.localUser.authenticated) {
			// Show leaderboards
			PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}
	}

	/// <summary>
	/// Adds the score1.
	/// </summary>
	public void AddScore1(){
		// Score = (StageMax-1)*8 + SceneMax; stage 3, scene 5 gives 21.
		if (PlayGamesPlatform.Instance.localUser.authenticated) {
			// Update leaderboard
			PlayGamesPlatform.Instance.ReportScore((((LocalStorage.StageMax-1) * 8) + LocalStorage.SceneMax),"LEADERBOARD_ID_PLACEHOLDER",(bool success) => {});
		}
	}
}
