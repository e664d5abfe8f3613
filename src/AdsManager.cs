/*
 * Creates a full-screen board ad and a rewarded video ad when the component starts, and wires
 * their events so that each ad loads itself again. A failed load starts a new load at once. A
 * shown board ad and a closed video also start the next load, so a later show call can usually
 * find one ready. Other code calls ShowFullBoard and ShowVideo. OnDestroy releases the video ad.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.AD.FullBoard;
using NendUnityPlugin.AD.Native;
using NendUnityPlugin.AD.Video;


public class AdsManager : MonoBehaviour {
	public NendAdBanner AdsBanner;

	public NendAdFullBoard m_fullBoardAd;

	public NendAdNativeView nativeAdView;

	private NendAdRewardedVideo m_RewardedVideoAd;

	#region String Param
	/// <summary>
	/// Each spot id goes with the API key beside it. InitFullBoard and InitVideo pass each pair to
	/// the plugin's factory method.
	/// </summary>
	string spotId = "SPOT_ID_PLACEHOLDER";
	string apiKey = "API_KEY_PLACEHOLDER";
	string spotIdFullBoardAds = "FULLBOARD_SPOT_ID_PLACEHOLDER";
	string apiKeyFullBoardAds = "FULLBOARD_API_KEY_PLACEHOLDER";
	string spotIdRewardedVideo = "REWARDED_VIDEO_SPOT_ID_PLACEHOLDER";
	string apiKeyRewardedVideo = "REWARDED_VIDEO_API_KEY_PLACEHOLDER";
	#endregion

	void OnGUI() {

	}

	void Update () {

	}

	/// <summary>
	/// Each Init method creates its ad and attaches its handlers before it calls the first Load, so
	/// no load event can arrive before its handler exists.
	/// </summary>
	void Start () {
		InitFullBoard ();
		InitVideo ();
	}

	public void InitFullBoard(){
		m_fullBoardAd = NendAdFullBoard.NewFullBoardAd(spotIdFullBoardAds, apiKeyFullBoardAds);
		// When the factory returns null, no handlers are attached and LoadFullBoard and
		// ShowFullBoard do nothing.
		if (m_fullBoardAd != null) {
			// 읽어들임할 수있었다(버너 광고 표시가 준비되었다)
			m_fullBoardAd.AdLoaded += delegate(NendAdFullBoard instance) {
				Debug.Log("Load fullBoard success");
			};
			// 읽어들임에 실패(버너 광고 표시 하지 않는 조건이되어 있다)
			m_fullBoardAd.AdFailedToLoad += delegate(NendAdFullBoard instance, NendAdFullBoard.FullBoardAdErrorType type) {
				Debug.Log("Load fullBoard failure " + ((int)type).ToString());
				// The handler starts a new load right away, with no delay between attempts.
				LoadFullBoard();
			};
			// 전면 광고를 표시했다
			m_fullBoardAd.AdShown += delegate(NendAdFullBoard instance) {
				// The next ad is requested as soon as this one appears, so a later ShowFullBoard
				// has one pending.
				LoadFullBoard ();
				Debug.Log("Show fullBoard");
			};
			// 전면 광고의「자세히보기」를 탭했다
			m_fullBoardAd.AdClicked += delegate(NendAdFullBoard instance) {
				
			};
			// 전면 광고을 닫았다
			m_fullBoardAd.AdDismissed += delegate(NendAdFullBoard instance) {
				Debug.Log("dismiss fullBoard");
				// After the board ad closes, the banner is shown and then hidden again when a
				// 0.005-second tween on this object finishes.
				AdsBanner.Show();
				LeanTween.value(this.gameObject,0,1,0.005f).setOnComplete(delegate() {
					AdsBanner.Hide();
				});
			};
			LoadFullBoard ();
		}

	}

	public void InitVideo(){
		m_RewardedVideoAd = NendAdRewardedVideo.NewVideoAd(spotIdRewardedVideo, apiKeyRewardedVideo);
		if (m_RewardedVideoAd != null) {
			// 영상 광고의 로드에 성공했다
			m_RewardedVideoAd.AdLoaded += delegate(NendAdVideo instance) {
				Debug.Log("Load video success");
			};
			// 영상 로드 실패 (비디오 표시 하지 않는 조건이되어 있다) 
			m_RewardedVideoAd.AdFailedToLoad += delegate(NendAdVideo instance, int errorCode) {
				Debug.Log("Load video fail " + errorCode);
				// A failed video load starts another load at once, the same way the board ad does.
				LoadVideo();
			};
			// 영상의 재생 실패
			m_RewardedVideoAd.AdFailedToPlay += delegate(NendAdVideo instance) {
				
			};
			// 광고 표시
			m_RewardedVideoAd.AdShown += delegate(NendAdVideo instance) {
				Debug.Log("show video");
			};
			// 영상 광고의 재생이 시작되었다 
			m_RewardedVideoAd.AdStarted += delegate(NendAdVideo instance) {
				
			};
			// 영상 광고의 재생 중단 탭
			m_RewardedVideoAd.AdStopped += delegate(NendAdVideo instance) {
				
			};
			// 영상 광고의 재생 완료 
			m_RewardedVideoAd.AdCompleted += delegate(NendAdVideo instance) {
				
			};
			// 영상 광고의「자세히보기」를 탭했다
			m_RewardedVideoAd.AdClicked += delegate(NendAdVideo instance) {
				
			};
			// 영상 광고의「광고 정보」를 탭했다
			m_RewardedVideoAd.InformationClicked += delegate(NendAdVideo instance) {
				
			};
			// 영상 광고의 재생이 종료되었다
			m_RewardedVideoAd.AdClosed += delegate(NendAdVideo instance) {
				// Loads a fresh video once playback ends, so the next ShowVideo can pass its
				// IsLoaded check.
				LoadVideo();
			};
			// 보상형 영상으로 지급하는 보상을 결정할 때
			m_RewardedVideoAd.Rewarded += delegate(NendAdVideo instance, NendAdRewardedItem rewardedItem) {
				// The reward event only logs the currency name and amount here.
				Debug.Log("CurrencyName = " + rewardedItem.currencyName);
				Debug.Log("CurrencyAmount = " + rewardedItem.currencyAmount);

			};
			LoadVideo ();
		}
	}
	public void LoadFullBoard(){
		if (m_fullBoardAd != null) {
			m_fullBoardAd.Load ();

		}
	}
	public void ShowFullBoard(){
		if (m_fullBoardAd != null) {
			m_fullBoardAd.Show ();
		}
	}
	void OnDestroy() {
		if (m_RewardedVideoAd != null) {
			m_RewardedVideoAd.Release();
		}
	}
	public void LoadVideo (){
		m_RewardedVideoAd.Load();
	}
	public void ShowVideo(){
		// When no video has loaded yet, the call is ignored and nothing is shown.
		if (m_RewardedVideoAd.IsLoaded ()) {
			m_RewardedVideoAd.Show ();
		}
	}
	/// <summary>
	/// Loaded and LoadFail only write log lines.
	/// </summary>
	public void Loaded(){
		Debug.Log ("Load Native ads success");
	}

	public void LoadFail(){
		Debug.Log ("Load Native ads Failue");
	}
}
