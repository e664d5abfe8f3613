/*
 * Offers a reward for sharing the game on Twitter. PopupShare opens a notification popup whose
 * confirm callback is startLogin. startLogin reuses an existing Twitter session or starts a login,
 * and either path leads to LoginCompleteWithCompose. That method takes a screenshot and, half a
 * second later, opens a tweet composer with the win/loss record. A posted tweet adds 30 to
 * CoinMoney.
 */
using System;
using TwitterKit.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ShareTwitterController : MonoBehaviour {

    private const string hyperUrl = "hyperurl.co/iqfpiz";

    private const string androidUrl = "https://play.google.com/store/apps/details?id=com.selnotec.Demons";

    private const string iosUrl = "https://itunes.apple.com/us/app/デモンズアパート/id1230883812";

    // Use this for initialization
    void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Positional arguments: the Japanese text is the notification message, CloseCurrentPopup is
    /// the close callback, startLogin is the confirm callback and share is true. The remaining
    /// arguments repeat the defaults.
    /// </summary>
    public void PopupShare(){
		
        Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null,
        "", 0, 0, "シェアをして30$Getしよう!", null, Singleton<PopupController>.Instance.CloseCurrentPopup, startLogin, false, false, true, 20, 1.3f, false, 0.0f);
    }

    private static Action<ApiError> loginErrorHandler;

    //認証処理の開始
    public void startLogin() {
        Debug.Log("startLogin()");
        // The share popup and this object are hidden before login starts. ShareTwitter is reset to
        // 0 here and again when a tweet is posted or cancelled.
        Singleton<PopupController>.Instance.CloseCurrentPopup();
        HideObject();
        LocalStorage.ShareTwitter = 0;
        //TwitterKit APIコードを初期化
        Twitter.Init();


        if (Twitter.Session != null)
        {
            LoginCompleteWithCompose(Twitter.Session);
        }
        else
        {
            // A login failure is only logged; the composer never opens, so no coins are given.
            Twitter.LogIn(LoginCompleteWithCompose, (error) =>
            {
				Debug.Log(error.message);
			}); //認証されていなかったら認証画面を表示して認証処理を行う
        }
    }

    //認証に成功したとき
    public void LoginCompleteWithCompose(TwitterSession session) {
        // The image URI points at the same file name under persistentDataPath.
        Application.CaptureScreenshot("Screenshot.png");
        Debug.Log("Screenshot location=" + Application.persistentDataPath + "/Screenshot.png");
        //キャプチャした画像のフルパスを指定する
        string imageUri = "file://" + Application.persistentDataPath + "/Screenshot.png";

        //ツイート処理
        LeanTween.value(gameObject, 0, 1, 0.5f).setOnComplete(delegate ()
        {
            // A char concatenated with a string yields string concatenation, giving text such as
            // the game name followed by 12勝3敗 and then the short link.
            String textContent = "デモンズアパートで" + LocalStorage.NumberWinAll + '勝' + LocalStorage.NumberLose + "敗を記録中\n" + hyperUrl;
            Twitter.Compose(session, imageUri, textContent, null,
            (tweetId) =>
            {
	            Debug.Log("Tweet Success, tweetId=" + tweetId);
	            // The 30-coin reward is applied only in the success callback; the header is
	            // refreshed so the new total shows.
	            LocalStorage.CoinMoney += 30;
	            Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame();
	            LocalStorage.ShareTwitter = 0;
            },
            (error) =>
            {
	            Debug.Log("Tweet Failed " + error.message);

            },
            () =>
            {
	            Debug.Log("Compose cancelled");
	            LocalStorage.ShareTwitter = 0;
            });
        });
    }

    public void ShowObject(){
        gameObject.SetActive (true);
    }

    public void HideObject(){

        gameObject.SetActive (false);
    }
}
