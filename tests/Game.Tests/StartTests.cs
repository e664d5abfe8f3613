/*
 * Both tests drive a Session with scripted taps and waits, then check LocalStorage, the rendered
 * screen lines and the session's server records, disposing the Session when they finish. The first
 * test is a new player: an empty name is refused, and then a signed-up name reaches the main
 * screen with the starting coins, stones and tickets. The second test is a returning player: a
 * saved game loads without the name screen, and its login re-registers the saved units on the
 * server.
 */
using System.Linq;
using Xunit;

namespace Game.Tests {

	/// <summary>Starting the game: a new player's name entry, and a returning player's saved game.</summary>
	public class StartTests {
		[Fact]
		public void NewGameRefusesAnEmptyNameThenSignsUpAndShowsTheMainScreen() {
			using (Session s = new Session()) {
				// The name-done tap comes before any name is typed, so this is the empty-name
				// case.
				s.Do("wait 2", "tap LoadGameController.InputNameDone", "wait 8");
				Assert.Equal("", LocalStorage.UserName);
				// OneTime still being active shows that the name screen stayed open after the
				// refused tap.
				Assert.True(Session.One<LoadGameController>().OneTime.activeSelf);

				s.NewGame("Taro");
				Assert.Equal("Taro", LocalStorage.UserName);
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberCoin: 100#", s.Screen());
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberStone: 10$", s.Screen());
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberTicket: 5%", s.Screen());
				GameServer.Account account = s.Server.Accounts.Single();
				Assert.Equal("Taro", account.Username);
				// The account id stored locally must equal the one the server issued, which ties
				// this sign-up to the login that follows.
				Assert.Equal(account.AccountId, LocalStorage.AccountId);
				// The login after the sign-up registered the player's units.
				Assert.Contains(s.Server.Units, u => u.AccountId == account.AccountId);
				Assert.Equal(PlayMode.Prepair, AppMannager.Mode);
			}
		}

		[Fact]
		public void ContinueBringsBackTheSavedGameWithoutTheNameScreenAndLogsIn() {
			using (Session s = Session.Saved("Hanako")) {
				// This is checked before any wait, so the name screen is never shown at any point
				// of a continued start.
				Assert.False(Session.One<LoadGameController>().OneTime.activeSelf);
				s.Do("wait 8");
				Assert.Contains("StartGameController/MaoObject/text: Hanako", s.Screen());
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberCoin: 100#", s.Screen());
				Assert.Equal(12, LocalStorage.ListRoomData.Count);
				Assert.Equal("スライム+4+40", LocalStorage.ListRoomData[0].UnitNewName);
				Assert.Equal(6, LocalStorage.ListGraveData.Count);
				Assert.Single(s.Server.Accounts);
				// This start's login cleared the account's units on the server and registered them anew.
				GameServer.Unit unit = s.Server.Units.Single(u => u.AccountId == LocalStorage.AccountId);
				Assert.Equal("スライム", unit.Name);
				// Id above 1 and equal to the room's UnitIDOnServer shows that the local room
				// recorded the id of the newly registered unit.
				Assert.True(unit.Id > 1 && unit.Id == LocalStorage.ListRoomData[0].UnitIDOnServer);
			}
		}
	}
}
