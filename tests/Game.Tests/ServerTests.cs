using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using Xunit;

namespace Game.Tests {

	/// <summary>The game server: units registered, rental income, a friend's unit borrowed for a fight.</summary>
	public class ServerTests {

		/// <summary>Another player's game calling the server: returns the answer's "data".</summary>
		static JsonElement Call(Session s, string path, string token, params string[] form) {
			// Each form item is split at '=', and only the first two pieces are sent, so a value
			// that contains '=' is cut off at it.
			using (HttpClient http = new HttpClient()) {
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, s.Server.Url + "/api/v1" + path);
				request.Content = new FormUrlEncodedContent(form.Select(f => f.Split('=')).Select(f => new KeyValuePair<string, string>(f[0], f[1])));
				// On sign-up and login the token is null, so the header becomes just "Bearer ".
				request.Headers.Add("Authorization", "Bearer " + token);
				return JsonDocument.Parse(http.Send(request).Content.ReadAsStringAsync().Result).RootElement.GetProperty("data");
			}
		}

		static string SignUp(Session s, string name) {
			// A new account takes two calls: one to create it, which returns its account id, and
			// one to log in, which returns the token.
			string account = Call(s, "/users", null, "username=" + name, "device=phone").GetProperty("account_id").GetString();
			return Call(s, "/login", null, "account_id=" + account).GetProperty("token").GetString();
		}

		/// <summary>Another player rents this player's slime, one fight for each battle status.</summary>
		static void RentTheSlime(Session s, params int[] statuses) {
			string renter = SignUp(s, "Jiro");
			foreach (int status in statuses) {
				// The slime in room 0 is the unit the game registered at start, so its server id
				// is the one that gets rented.
				Call(s, "/rent-unit", renter, "unit_id=" + LocalStorage.ListRoomData[0].UnitIDOnServer, "battle_status=" + status);
			}
		}

		/// <summary>Two free relief draws into rooms 2 and 3, then room 3's unit goes exploring.</summary>
		static void RecruitTwoAndSendOneExploring(Session s) {
			// A fixed seed makes the two draws, and the units they place, the same on every run.
			UnityEngine.Random.InitState(3);
			foreach (int room in new[] { 1, 2 }) {
				// The loop values 1 and 2 are room indices, which the summary counts as rooms 2
				// and 3.
				s.Do("tap StartGameView.TapToRecruit", "wait 1", "tap SelectUnitView.TapToUseStone", "wait 3",
					"tap ShowContinueUnitView.TapToChooseCb", "wait 1", "tap RoomShowView#" + room + ".TapToRoom", "wait 1");
			}
			s.Do("tap HeaderView.TapClose", "wait 1", "tap RoomView#2.TapToRoom", "wait 1", "tap RoomPopupView.TapToSearchCb", "wait 1",
				"tap NotificationPopupView.TapToYesCb", "wait 1", "tap HeaderView.TapClose", "wait 1");
			Assert.Equal(1, LocalStorage.ListRoomData[2].UnitSearch);
		}

		[Fact]
		public void UnitsAreRegisteredRentIncomeIsCollectedAndAFriendsUnitFightsInAnExploringUnitsRoom() {
			Session s = Session.Saved();
			try {
				s.Do("wait 8");
				// The eight seconds of waiting let the game register its starting slime, which
				// must be the only unit on the server.
				GameServer.Unit slime = s.Server.Units.Single();
				Assert.Equal(LocalStorage.AccountId, slime.AccountId);
				Assert.Equal("スライム", slime.Name);
				Assert.Equal(slime.Id, LocalStorage.ListRoomData[0].UnitIDOnServer);

				RentTheSlime(s, 1, 0);
				string saburo = SignUp(s, "Saburo");
				int friend = Call(s, "/units", saburo, "type=8", "level=30", "level_skill=1", "class=D", "name=スケルトン",
					"normal_damage=200", "normal_hp=999", "status=1").GetProperty("id").GetInt32();
				// The restart is what makes the game collect rent income: starting 10 stones, plus
				// 5 for the status-1 fight and 3 for the status-0 fight, gives 18.
				s = new Session(s);
				s.Do("wait 9");
				Assert.Equal(10 + 5 + 3, LocalStorage.StoneMoney);
				Assert.Equal(2, LocalStorage.NumberRentUnit);
				Assert.Contains("PopupController/getCoinPopup/line1: スライムがJiroの留守番で", s.Screen());
				Assert.Contains("PopupController/getCoinPopup/rubi: 8$", s.Screen());

				RecruitTwoAndSendOneExploring(s);
				s.Do("tap HeaderView.TapControl", "wait 1", "tap StartGamePopupView.TapToYes", "wait 1");
				Assert.Contains("PopupController/UnitFriendPopup/TitleTxt: Saburoの留守番援軍", s.Screen());
				s.Do("tap UnitFriendController.GoToTap", "wait 1", "tap RoomShowView#0.TapToRoom", "wait 1");
				Assert.Equal(PlayMode.Fight, AppMannager.Mode);
				// The friend's unit takes room index 2, the room whose unit went exploring.
				Assert.Equal(friend, Session.One<StartGameController>().ListRoom[2].currentRoom.UnitIDOnServer);
				s.Do("tap RoomView#2.TapToRoom");
				Assert.True(s.WaitUntil(() => AppMannager.Mode == PlayMode.Result, 180));
				s.Do("wait 1");
				GameServer.Rent rent = s.Server.Rents.Last();
				Assert.Equal(friend, rent.UnitId);
				Assert.Equal(LocalStorage.AccountId, rent.RenterAccountId);
				Assert.Equal(1, rent.BattleStatus);
				// Once the fight has ended, room 2 no longer holds the borrowed unit's id.
				Assert.NotEqual(friend, LocalStorage.ListRoomData[2].UnitIDOnServer);
			} finally {
				s.Dispose();
			}
		}

		[Fact]
		public void RentIncomeIsFivePerWonFightAndThreeOtherwiseForTheFirstThreeRentsOnlyAndOnce() {
			Session s = Session.Saved();
			try {
				s.Do("wait 8");
				RentTheSlime(s, 0, 1, 0, 1);
				s = new Session(s);
				s.Do("wait 9");
				// Only the first three rents pay: 10 + 3 (status 0) + 5 (status 1) + 3 (status 0)
				// = 21. The fourth rent is still counted in `NumberRentUnit`.
				Assert.Equal(10 + 3 + 5 + 3, LocalStorage.StoneMoney);
				Assert.Equal(4, LocalStorage.NumberRentUnit);
				Assert.All(s.Server.Rents, r => Assert.True(r.Collected));

				s = new Session(s);
				s.Do("wait 9");
				// A second restart adds nothing, because every rent is already marked collected.
				Assert.Equal(21, LocalStorage.StoneMoney);
				Assert.Equal(4, LocalStorage.NumberRentUnit);
			} finally {
				s.Dispose();
			}
		}

		[Fact]
		public void LoginWithAnUnknownAccountSignsUpAgainAndRegistersTheUnitsThere() {
			Session s = Session.Saved("Hanako");
			try {
				LocalStorage.AccountId = "gone";
				s = new Session(s);
				s.Do("wait 8");
				// One account is left over from the first run and one was made by signing up
				// again, both under the same name.
				Assert.Equal(2, s.Server.Accounts.Count(a => a.Username == "Hanako"));
				Assert.Equal(s.Server.Accounts.Last().AccountId, LocalStorage.AccountId);
				Assert.Contains(s.Server.Units, u => u.AccountId == LocalStorage.AccountId && u.Name == "スライム");
			} finally {
				s.Dispose();
			}
		}

		[Fact]
		public void WithoutAServerTheGameStartsAndAFightWithAnExploringUnitBeginsWithoutTheRentPopup() {
			Session s = new Session(server: false).NewGame();
			try {
				Assert.Equal("", LocalStorage.AccountId);
				// The tutorial is marked done before the restart, so the restarted game skips it.
				LocalStorage.CurrentPartTutorial = -1;
				s = new Session(s);
				s.Do("wait 8");
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberStone: 10$", s.Screen());
				RecruitTwoAndSendOneExploring(s);
				s.Do("tap HeaderView.TapControl", "wait 1", "tap StartGamePopupView.TapToYes", "wait 1");
				Assert.Equal(PlayMode.Fight, AppMannager.Mode);
				Assert.False(PopupController.Instance.UnitFriendPopup.gameObject.activeSelf);
			} finally {
				s.Dispose();
			}
		}
	}
}
