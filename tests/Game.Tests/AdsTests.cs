/*
 * Plays one saved game through five ticket trainings and a won fight, checking when the full-board
 * ad is shown and when the result's banner appears and goes away again.
 */
using NendUnityPlugin.AD.FullBoard;
using Xunit;

namespace Game.Tests {

	/// <summary>The ads: the interstitial after every fifth training ticket, the banner on the result.</summary>
	public class AdsTests {
		[Fact]
		public void TheInterstitialFollowsTheFifthTicketAndTheBannerTheResult() {
			using (Session s = Rooms.Start()) {
				s.Do("tap RoomView#0.TapToRoom", "wait 1");
				for (int ticket = 1; ticket <= 5; ticket++) {
					Assert.Equal(0, NendAdFullBoard.ShowCount);
					s.Do("tap RoomPopupView.TapToTrainCb", "tap NotificationPopupController.GoToYes", "wait 5");
				}
				Assert.Equal(1, NendAdFullBoard.ShowCount);
				// The saved game from Rooms.Start holds five tickets and each training spends one,
				// so none remain.
				Assert.Equal(0, LocalStorage.TicketMoney);

				s.Do("tap RoomPopupView.TapToCloseCb");
				Rooms.WinAFight(s);
				Assert.False(AppMannager.Instance.adsManager.AdsBanner.Shown);
				s.Do("tap PopupController.GoToUnitDie", "wait 1");
				Assert.True(AppMannager.Instance.adsManager.AdsBanner.Shown);
				s.Do("tap HeaderView.TapClose", "wait 1");
				Assert.False(AppMannager.Instance.adsManager.AdsBanner.Shown);
				Assert.Equal(PlayMode.Prepair, AppMannager.Mode);
			}
		}
	}
}
