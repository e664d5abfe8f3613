/*
 * These tests cover two trap flows driven by footer deck taps. Before a fight, a tap opens a
 * notification popup that offers an upgrade priced in coins or stones, and each yes buys one
 * level. During a fight, a deck tap shows placement areas, and placing a trap spends the red
 * stones counted by FooterController.NumberStoneRed. Each test sets LocalStorage stage and money
 * before its first "wait 8", so those values are in place when the game screen comes up.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {

	/// <summary>Traps: levels bought before a fight, traps placed in a fight for red stones.</summary>
	public class TrapTests {
		/// <summary>
		/// This is the path prefix of the notification popup's rows in s.Screen(). A value ending
		/// in # is a coin count and one ending in $ is a stone count.
		/// </summary>
		const string Offer = "PopupController/NotificationPopup/";

		/// <summary>
		/// This is true while the notification popup is open. The tests use it to confirm that no
		/// further offer follows the last upgrade.
		/// </summary>
		static bool Offered(Session s) {
			return PopupController.Instance.NotificationPopup.gameObject.activeSelf;
		}

		[Fact]
		public void ATrapIsUpgradedWithCoinsUpToLevelFiveThenWithStonesToSix() {
			using (Session s = Session.Saved()) {
				LocalStorage.StageCurrent = LocalStorage.StageMax = 5;
				// Four yes taps take the rope from the 50-coin offer up to level 5 for 1400 coins
				// in all, which leaves 1450 − 1400 = 50. The next level is then offered for 20
				// stones, so 30 − 20 = 10.
				LocalStorage.CoinMoney = 1450;
				LocalStorage.StoneMoney = 30;
				s.Do("wait 8", "tap FooterView.TapDeck0Cb");
				Assert.Contains(Offer + "ShowText: タライを強化しますか？", s.Screen());
				Assert.Contains(Offer + "NumberCoin: 50#", s.Screen());
				s.Do("tap NotificationPopupView.TapToYesCb", "tap NotificationPopupView.TapToYesCb", "tap NotificationPopupView.TapToYesCb", "tap NotificationPopupView.TapToYesCb");
				Assert.Equal(5, LocalStorage.LevelTrapRope);
				Assert.Equal(50, LocalStorage.CoinMoney);
				Assert.Contains(Offer + "NumberCoin: 20$", s.Screen());
				s.Do("tap NotificationPopupView.TapToYesCb");
				Assert.Equal(6, LocalStorage.LevelTrapRope);
				Assert.Equal(10, LocalStorage.StoneMoney);
				Assert.False(Offered(s));
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberStone: 10$", s.Screen());
			}
		}

		[Fact]
		public void UpgradesStopAboveTheStageAndACoinShortfallIsPaidInStones() {
			using (Session s = Session.Saved()) {
				// The bat upgrade is offered at 50 coins and only 35 are held, so the second yes
				// meets the shortfall prompt. After the purchase the player holds 5 coins and 8
				// stones, the bat is at level 2, and no next offer opens at the saved game's
				// stage.
				LocalStorage.CoinMoney = 35;
				s.Do("wait 8", "tap FooterView.TapDeck1Cb", "tap NotificationPopupView.TapToYesCb");
				Assert.Contains(Offer + "ShowText: 不足分を魔石で購入しますか？", s.Screen());
				Assert.Contains(Offer + "StoneSmall: 2$", s.Screen());
				s.Do("tap NotificationPopupView.TapToYesCb");
				Assert.Equal(2, LocalStorage.LevelTrapBat);
				Assert.Equal(new[] { 5, 8 }, new[] { LocalStorage.CoinMoney, LocalStorage.StoneMoney });
				Assert.False(Offered(s));
			}
		}

		[Fact]
		public void AfterBuyingStonesTheConfirmedUpgradeGoesOnOnceAndTheNextWaitsForAYes() {
			using (Session s = Session.Saved()) {
				LocalStorage.StageCurrent = LocalStorage.StageMax = 5;
				LocalStorage.CoinMoney = 35;
				// With no stones at all, the shortfall path turns into an offer to buy stones.
				LocalStorage.StoneMoney = 0;
				s.Do("wait 8", "tap FooterView.TapDeck0Cb", "tap NotificationPopupView.TapToYesCb", "tap NotificationPopupView.TapToYesCb");
				Assert.Contains(Offer + "ShowText: 魔石が足りません！購入しますか？", s.Screen());
				IAP.StandInPays = true;
				// The yes opens the stone shop, product 0 is bought and confirmed, and the pending
				// upgrade then shows its shortfall prompt again.
				s.Do("tap NotificationPopupView.TapToYesCb", "wait 1", "tap BuyStonePopup.BuyProduct 0", "wait 0.5", "tap NotificationPopupView.TapToYesCb", "wait 1");
				Assert.Contains(Offer + "ShowText: 不足分を魔石で購入しますか？", s.Screen());
				s.Do("tap NotificationPopupView.TapToYesCb");
				// The rope rises by one level only, and the following upgrade is offered but not
				// applied until the player taps yes.
				Assert.Equal((2, 5, 198), (LocalStorage.LevelTrapRope, LocalStorage.CoinMoney, LocalStorage.StoneMoney));
				Assert.Contains(Offer + "ShowText: タライを強化しますか？", s.Screen());
			}
		}

		[Fact]
		public void EachDeckOpensItsOwnTrapAtItsOwnLevel() {
			using (Session s = Session.Saved()) {
				LocalStorage.StageCurrent = LocalStorage.StageMax = 5;
				LocalStorage.LevelTrapWall = 3;
				// These levels make two offers differ from the others: the wall (deck 2) costs 400
				// coins at level 3, and the shield (deck 4) is priced in stones at level 5.
				LocalStorage.LevelTrapShield = 5;
				string[] names = { "タライ", "コウモリ", "デコイ", "ソード", "シールド", "魔薬" };
				string[] prices = { "50#", "50#", "400#", "80#", "30$", "80#" };
				s.Do("wait 8");
				for (int deck = 0; deck < 6; deck++) {
					s.Do("tap FooterView.TapDeck" + deck + "Cb");
					Assert.Contains("PopupController/TrapPopup/TxtDecoyTitle: " + names[deck], s.Screen());
					Assert.Contains(Offer + "NumberCoin: " + prices[deck], s.Screen());
				}
			}
		}

		[Fact]
		public void ADeckReloadsForASecondWhenTheRedStonesComeBackToItsPrice() {
			using (Session s = Session.Saved()) {
				FooterController footer = PopupController.Instance.FooterGame;
				// The control tap and its yes start a fight, and the placement areas become
				// tappable after the one-second wait.
				s.Do("wait 8", "tap HeaderView.TapControl", "tap StartGamePopupView.TapToYes", "wait 1");
				s.Do("tap FooterView.TapDeck0Cb", "tap AreaTrapView#5.TapToRopeCb", "tap FooterView.TapDeck1Cb", "tap AreaTrapView#8.TapToRopeCb");
				s.Do("tap FooterView.TapDeck0Cb", "tap AreaTrapView#2.TapToRopeCb");
				Assert.Equal(1, footer.NumberStoneRed);
				// Each rope costs 2 red stones, so 7 − 2 − 2 − 2 = 1. Deck 0's slider sits at 0
				// while that deck reloads.
				Assert.Equal(0f, footer.View.slider0.value);

				Assert.True(s.WaitUntil(() => footer.NumberStoneRed == 2));
				// At 0.1 s the deck is still reloading, so the tap shows no areas. After one more
				// second the slider is full and the areas appear.
				s.Do("wait 0.1", "tap FooterView.TapDeck0Cb");
				Assert.Empty(UnityEngine.StandIn.Engine.Live<AreaTrapView>());
				s.Do("wait 1", "tap FooterView.TapDeck0Cb");
				Assert.Equal(1f, footer.View.slider0.value);
				Assert.NotEmpty(UnityEngine.StandIn.Engine.Live<AreaTrapView>());
			}
		}

		[Fact]
		public void TrapsArePlacedInAFightForRedStonesNotOnAnAreaAHeroCoversAndHitTheHeroes() {
			using (Session s = Session.Saved()) {
				StartGameController game = StartGameController.Instance;
				FooterController footer = PopupController.Instance.FooterGame;
				s.Do("wait 8", "tap HeaderView.TapControl", "tap StartGamePopupView.TapToYes", "wait 1");
				s.Do("tap FooterView.TapDeck0Cb", "tap AreaTrapView#5.TapToRopeCb");
				// The fight starts with 7 red stones, and the rope costs 2.
				Assert.Equal(5, footer.NumberStoneRed);
				TrapRopeController rope = game.ListTrapRope.Single();
				Assert.Equal(6, rope.OutRoomID);
				Assert.Equal(15f, rope.DameOfTrap);

				s.Do("tap FooterView.TapDeck2Cb", "tap AreaEnemyView#7.TapToTrapEnemyCb");
				TrapEnemyController wall = game.ListTrapEnemy.Single();
				Assert.Equal(50f, wall.HpOfTrapWall);
				Assert.True(game.ListFloor[1][7].isHaveTrap);
				// The wall costs 2 red stones (5 − 2 = 3) and marks ListFloor[1][7] as holding a
				// trap.
				Assert.Equal(3, footer.NumberStoneRed);

				s.Do("tap FooterView.TapDeck1Cb", "tap AreaTrapView#8.TapToRopeCb", "tap FooterView.TapDeck1Cb");
				Assert.Equal(1, footer.NumberStoneRed);
				// The bat costs 2 red stones (3 − 2 = 1). With only 1 left, the next deck 1 tap
				// opens no placement areas.
				Assert.Empty(UnityEngine.StandIn.Engine.Live<AreaTrapView>());
				Assert.Equal(2, game.ListTrapRope.Count);

				// A hero on floor 1, cell 1 covers that corridor's area: no wall goes there.
				AreaEnemyController covered = game.ListAreaEnemy[3];
				// Two red stones would pay for a wall, so only the standing hero can keep this
				// area from being offered.
				Assert.True(s.WaitUntil(() => footer.NumberStoneRed >= 2 && game.ListEnemy.Any(e => e.CurrentStair == 1 && e.IndexSpace == 1 && !e.isInSideStair)));
				s.Do("tap FooterView.TapDeck2Cb", "wait 0.1");
				// The covered area's image is disabled, so the tap that follows places nothing,
				// and the wall list keeps its single entry.
				Assert.False(covered.GetComponent<Image>().enabled);
				s.Do("tap AreaEnemyView#3.TapToTrapEnemyCb");
				Assert.Single(game.ListTrapEnemy);

				// The first hero down to floor 2 walks under the rope, which drops on it; the wall stops
				// the heroes and takes their blows.
				Assert.True(s.WaitUntil(() => !rope.gameObject.activeSelf));
				Assert.Contains(game.ListEnemy, e => e.currentHpOfEnemy < e.HpOfEnemy);
				Assert.True(s.WaitUntil(() => wall.View.SliderHp.value < 1));
				// After the wall is hit, the lead hero stands at stair 2, space 6.
				Assert.Equal(new[] { 2, 6 }, new[] { game.ListEnemy[0].CurrentStair, game.ListEnemy[0].IndexSpace });
			}
		}
	}
}
