/*
 * Seeds the saved lists of fallen units and graves through PlayerPrefsX, then buries and revives
 * units through the popups and checks the saved records, LocalStorage and the server's units. The
 * bury-then-revive case restarts on the saved data between the two steps. The full-graveyard case
 * replaces a grave and then attempts a revival with too few stones.
 */
using Xunit;

namespace Game.Tests {

	/// <summary>Burying fallen units in graves and reviving them.</summary>
	public class GraveTests {
		const string Notice = "PopupController/NotificationPopup/ShowText: ";
		// A goblin (unit 5) that fell in room 2 at level 3, rank 0, size 1: revival costs 3 + 0 + 1 stones.
		static readonly string[] Fallen = { "5_2_3_0_0_1_ゴブリン+8+60_0" };

		[Fact]
		public void AFallenUnitIsBuriedAndAfterARestartRevivedFromItsGraveIntoARoom() {
			using (Session first = Session.Saved(change: () => PlayerPrefsX.SetStringArray("UNIT_DIE_KEY", Fallen))) {
				first.Do("wait 8");
				Assert.Contains(Notice + "死んだ魔物をタップで墓に埋葬できます / 埋葬した魔物はルビー消費で復活が可能", first.Screen());
				first.Do("tap UnitDieController.GoToInter", "wait 1");
				Assert.Contains(Notice + "ゴブリンLv.03の墓を建てますか？", first.Screen());
				first.Do("tap NotificationPopupView.TapToYesCb", "wait 1", "tap HeaderView.TapClose", "wait 1");
				// The grave record starts with the grave's number and holds the unit id 5 in its
				// third field, which ListGraveData reads as UnitDieID.
				Assert.Equal("1_2_5_3_0_0_1_0_0_ゴブリン+8+60", PlayerPrefsX.GetStringArray("GRAVE_DATA_KEY")[0]);
				Assert.Empty(PlayerPrefsX.GetStringArray("UNIT_DIE_KEY"));

				using (Session s = new Session(first)) {
					s.Do("wait 8");
					Assert.True(StartGameController.Instance.ListGrave[0].gameObject.activeSelf);
					s.Do("tap TombController.GoToGrave", "wait 1", "tap UnitTombController.GoToRevival", "wait 1");
					Assert.Contains(Notice + "ゴブリンLv.03を復活させますか？", s.Screen());
					Assert.Contains("PopupController/NotificationPopup/NumberCoin: 4$", s.Screen());
					s.Do("tap NotificationPopupView.TapToYesCb", "wait 1", "tap RoomShowController#1.GoToRoom", "wait 1");
					// The saved game's 10 stones, less the 4 the revival costs, leave 6.
					Assert.Equal(6, LocalStorage.StoneMoney);
					RoomData room = LocalStorage.ListRoomData[1];
					Assert.Equal(5, room.UnitID);
					Assert.Equal(3, room.UnitLevel);
					Assert.Equal("ゴブリン+8+60", room.UnitNewName);
					Assert.Contains(s.Server.Units, u => u.Id == room.UnitIDOnServer);
					// The revived unit leaves its grave, so the grave's unit id goes back to 0.
					Assert.Equal(0, LocalStorage.ListGraveData[0].UnitDieID);
				}
			}
		}

		[Fact]
		public void AFallenUnitWhoseNameHasAnUnderscoreIsStillShownToBuryAfterARestart() {
			// The fields of these records are joined by underscores, so this name adds one
			// separator more than the fallen unit's record otherwise has.
			using (Session s = Session.Saved(change: () => PlayerPrefsX.SetStringArray("UNIT_DIE_KEY", new[] { "5_2_3_0_0_1_Go_bu+8+60_0" }))) {
				s.Do("wait 8", "tap UnitDieController.GoToInter", "wait 1");
				Assert.Contains(Notice + "Go_buLv.03の墓を建てますか？", s.Screen());
			}
		}

		[Fact]
		public void WithEveryGraveFullOneIsReplacedAndARevivalWithTooFewStonesOffersTheShop() {
			using (Session s = Session.Saved(change: () => {
				// Six graves, each holding a level 1 slime with unit id 1, fill the graveyard, and
				// three stones are fewer than the goblin's revival needs.
				string[] graves = new string[6];
				for (int grave = 0; grave < 6; grave++) {
					graves[grave] = (grave + 1) + "_3_1_1_0_0_0_0_0_スライム+4+40";
				}
				PlayerPrefsX.SetStringArray("GRAVE_DATA_KEY", graves);
				PlayerPrefsX.SetStringArray("UNIT_DIE_KEY", Fallen);
				LocalStorage.StoneMoney = 3;
			})) {
				s.Do("wait 8", "tap UnitDieController.GoToInter", "wait 1", "tap NotificationPopupView.TapToYesCb", "wait 1");
				Assert.Contains(Notice + "お墓がいっぱいです取り壊す墓 / 石をタップで選んでください", s.Screen());
				// Tapping the third tomb, index 2, picks the grave to tear down, while the fourth
				// keeps its slime.
				s.Do("tap UnitTombController#2.GoToRevival", "wait 1");
				Assert.Contains(Notice + "スライムLv.01のお墓を取り壊し / ゴブリンLv.03のお墓を建てますか？", s.Screen());
				s.Do("tap NotificationPopupView.TapToYesCb", "wait 1", "tap HeaderView.TapClose", "wait 1");
				Assert.Equal(5, LocalStorage.ListGraveData[2].UnitDieID);
				Assert.Equal(1, LocalStorage.ListGraveData[3].UnitDieID);

				s.Do("tap TombController#2.GoToGrave", "wait 1", "tap UnitTombController.GoToRevival", "wait 1", "tap NotificationPopupView.TapToYesCb", "wait 1");
				// Reviving the goblin now needs 4 stones against the 3 held, so nothing is paid or
				// changed, and the yes opens the stone shop.
				Assert.Contains(Notice + "魔石が足りません！購入しますか？", s.Screen());
				Assert.Equal(3, LocalStorage.StoneMoney);
				Assert.Equal(5, LocalStorage.ListGraveData[2].UnitDieID);
				s.Do("tap NotificationPopupView.TapToYesCb", "wait 1");
				Assert.True(PopupController.Instance.StonePopup.gameObject.activeSelf);
			}
		}
	}
}
