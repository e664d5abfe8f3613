// Stand-in for the nend ad SDK (NendUnityPlugin): banner, native view, full-board and rewarded video ads.
// No ad is fetched or drawn: loads succeed at once and every event is raised synchronously.
// Test-readable state: NendAd.Shown (per banner), NendAdFullBoard.ShowCount (static).
using UnityEngine;

namespace NendUnityPlugin.AD {
	public class NendAd : MonoBehaviour {
		// Whether the banner is shown at the moment.
		public bool Shown;

		public virtual void Show() {
			Shown = true;
		}

		public virtual void Hide() {
			Shown = false;
		}
	}

	public class NendAdBanner : NendAd {
	}
}

namespace NendUnityPlugin.AD.Native {
	public class NendAdNativeView : MonoBehaviour {
	}
}

namespace NendUnityPlugin.AD.FullBoard {
	public class NendAdFullBoard {
		public enum FullBoardAdErrorType {
			FailedToLoad
		}

		public delegate void NendAdFullBoardLoaded(NendAdFullBoard instance);
		public delegate void NendAdFullBoardFailedToLoad(NendAdFullBoard instance, FullBoardAdErrorType type);
		public delegate void NendAdFullBoardShown(NendAdFullBoard instance);
		public delegate void NendAdFullBoardClick(NendAdFullBoard instance);
		public delegate void NendAdFullBoardDismiss(NendAdFullBoard instance);

		public event NendAdFullBoardLoaded AdLoaded;
		public event NendAdFullBoardFailedToLoad AdFailedToLoad;
		public event NendAdFullBoardShown AdShown;
		public event NendAdFullBoardClick AdClicked;
		public event NendAdFullBoardDismiss AdDismissed;

		// How many times a full-board ad has been shown.
		public static int ShowCount;

		/// <summary>
		/// The spot ID and API key are ignored and every call gives a fresh object; the real SDK
		/// uses them to request ads for that spot.
		/// </summary>
		public static NendAdFullBoard NewFullBoardAd(string spotId, string apiKey) {
			return new NendAdFullBoard();
		}

		public void Load() {
			if (AdLoaded != null) {
				AdLoaded(this);
			}
		}

		public void Show() {
			ShowCount++;
			if (AdShown != null) {
				AdShown(this);
			}
			if (AdDismissed != null) {
				AdDismissed(this);
			}
		}
	}
}

namespace NendUnityPlugin.AD.Video {
	public class NendAdRewardedItem {
		public string currencyName;
		public int currencyAmount;
	}

	public class NendAdVideo {
		public delegate void NendAdVideoLoaded(NendAdVideo instance);
		public delegate void NendAdVideoFailedToLoad(NendAdVideo instance, int errorCode);
		public delegate void NendAdVideoFailedToPlay(NendAdVideo instance);
		public delegate void NendAdVideoShown(NendAdVideo instance);
		public delegate void NendAdVideoStarted(NendAdVideo instance);
		public delegate void NendAdVideoStopped(NendAdVideo instance);
		public delegate void NendAdVideoCompleted(NendAdVideo instance);
		public delegate void NendAdVideoClick(NendAdVideo instance);
		public delegate void NendAdVideoInformationClick(NendAdVideo instance);
		public delegate void NendAdVideoClosed(NendAdVideo instance);

		public event NendAdVideoLoaded AdLoaded;
		public event NendAdVideoFailedToLoad AdFailedToLoad;
		public event NendAdVideoFailedToPlay AdFailedToPlay;
		public event NendAdVideoShown AdShown;
		public event NendAdVideoStarted AdStarted;
		public event NendAdVideoStopped AdStopped;
		public event NendAdVideoCompleted AdCompleted;
		public event NendAdVideoClick AdClicked;
		public event NendAdVideoInformationClick InformationClicked;
		public event NendAdVideoClosed AdClosed;

		bool loaded;

		public void Load() {
			loaded = true;
			if (AdLoaded != null) {
				AdLoaded(this);
			}
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			loaded = false;
			if (AdShown != null) {
				AdShown(this);
			}
			if (AdStarted != null) {
				AdStarted(this);
			}
			if (AdCompleted != null) {
				AdCompleted(this);
			}
			OnPlayCompleted();
			if (AdClosed != null) {
				AdClosed(this);
			}
		}

		public void Release() {
			loaded = false;
		}

		// Called between AdCompleted and AdClosed; the rewarded video raises Rewarded here.
		protected virtual void OnPlayCompleted() {
		}
	}

	public class NendAdRewardedVideo : NendAdVideo {
		public delegate void NendAdVideoRewarded(NendAdVideo instance, NendAdRewardedItem rewardedItem);

		public event NendAdVideoRewarded Rewarded;

		public static NendAdRewardedVideo NewVideoAd(string spotId, string apiKey) {
			return new NendAdRewardedVideo();
		}

		protected override void OnPlayCompleted() {
			if (Rewarded != null) {
				// The reward is always one unit named "reward", whereas the real SDK reports the
				// currency name and amount configured for the ad spot.
				NendAdRewardedItem item = new NendAdRewardedItem();
				item.currencyName = "reward";
				item.currencyAmount = 1;
				Rewarded(this, item);
			}
		}
	}
}
