using System.Linq;
using Xunit;

namespace Game.Tests {

	/// <summary>Starting the game: a new player's name entry, and a returning player's saved game.</summary>
	public class StartTests {
		[Fact]
		public void NewGameRefusesAnEmptyNameThenSignsUpAndShowsTheMainScreen() {
			using (Session s = new Session()) {
				s.Do("wait 2", "tap LoadGameController.InputNameDone", "wait 8");
				Assert.Equal("", LocalStorage.UserName);
				Assert.True(Session.One<LoadGameController>().OneTime.activeSelf);

				s.NewGame("Taro");
				Assert.Equal("Taro", LocalStorage.UserName);
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberCoin: 100#", s.Screen());
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberStone: 10$", s.Screen());
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberTicket: 5%", s.Screen());
				GameServer.Account account = s.Server.Accounts.Single();
				Assert.Equal("Taro", account.Username);
				Assert.Equal(account.AccountId, LocalStorage.AccountId);
				Assert.Equal(PlayMode.Prepair, AppMannager.Mode);
			}
		}
	}
}
