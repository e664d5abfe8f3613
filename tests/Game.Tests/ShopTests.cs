/*
 * Covers the ways stones, coins, tickets and pets are spent or earned, starting from a saved game
 * restarted in a `Session`. `WinAtTheFrontier` plays a won fight and seeds the random source
 * afterwards, so that the salesman's offer after the result is fixed. Purchases go through
 * `IAP.StandInPays`: until it is set, a confirmed stone pack credits nothing. `Notice` and `Card`
 * are prefixes of the screen lines that hold popup texts and drawn-card values. The gacha test
 * calls the rank draw directly, 3000 times per table.
 */
using System.Collections.Generic;
using System.Linq;
using TwitterKit.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests {

	/// <summary>Spending and earning: recruiting, the stone shop, the salesman, pets, the Twitter reward.</summary>
	public class ShopTests {
		const string Notice = "PopupController/NotificationPopup/ShowText: ";
		const string Card = "PopupController/SelectUnitPopup/ShowContinue/";

		/// <summary>A fight at the frontier, won by the units of rooms 1 and 2; the player closes the result.</summary>
		static void WinAtTheFrontier(Session s, int seed) {
			// Rooms 0 and 1 are tapped into the fight, and the result must appear within 120
			// seconds.
			s.Do("wait 8", "tap HeaderView.TapControl", "wait 1", "tap StartGamePopupView.TapToYes", "wait 1", "tap RoomView#0.TapToRoom", "tap RoomView#1.TapToRoom");
			Assert.True(s.WaitUntil(() => AppMannager.Mode == PlayMode.Result, 120));
			s.Do("wait 2", "tap HeaderView.TapClose", "wait 0.5");
			// The seed is set only after the result is closed, so the draws made in the following
			// second depend on it alone.
			UnityEngine.Random.InitState(seed);
			s.Do("wait 1");
		}

		[Fact]
		public void RecruitReliefDrawsUntilThreeUnitsThenNormalForStonesAndAdvancedRefusedWithTheBuyOffer() {
			using (Session s = Session.Saved()) {
				UnityEngine.Random.InitState(3);
				s.Do("wait 8", "tap StartGameView.TapToRecruit", "wait 1");
				// A cancelled draw pays nothing; a kept one pays the coin bonus on its card.
				int coins = LocalStorage.CoinMoney;
				s.Do("tap SelectUnitView.TapToUseStone", "wait 2", "tap ShowContinueUnitController.GoToCancel", "wait 1");
				Assert.Equal(coins, LocalStorage.CoinMoney);
				for (int room = 1; room <= 3; room++) {
					// The relief draw cannot be switched; from three units on, the normal draw comes first.
					s.Do(room < 3 ? "tap SelectUnitController.GoToChangeGaCha" : "screen");
					Assert.Contains(room < 3 ? "PopupController/SelectUnitPopup/NameGacha: 救済求人" : "PopupController/SelectUnitPopup/NumberStoneText: 5$", s.Screen());
					s.Do("tap SelectUnitView.TapToUseStone", "wait 2");
					// The 14 skipped characters are "BonusCoinTxt: ", so what remains is the coin
					// bonus as a number.
					coins += int.Parse(s.Screen().Single(t => t.StartsWith(Card + "BonusCoinTxt: ")).Substring(Card.Length + 14));
					s.Do("tap ShowContinueUnitController.GoToChoose", "wait 1", "tap RoomShowController#" + room + ".GoToRoom", "wait 1");
					RoomData placed = LocalStorage.ListRoomData[room];
					Assert.NotEqual(0, placed.UnitID);
					Assert.Contains(s.Server.Units, u => u.Id == placed.UnitIDOnServer && u.AccountId == LocalStorage.AccountId);
					Assert.Equal(coins, PlayerPrefs.GetInt("COIN_MONEY_KEY"));
					Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberCoin: " + coins + "#", s.Screen());
				}
				Assert.True(coins > 100);
				// The one normal draw took 5 of the starting 10 stones.
				Assert.Equal(5, LocalStorage.StoneMoney);

				s.Do("tap SelectUnitController.GoToChangeGaCha", "tap SelectUnitView.TapToUseStone", "wait 1");
				Assert.Contains(Notice + "魔石が足りません！購入しますか？", s.Screen());
				// The advanced draw costs 20 stones, so with 5 it is refused, and nothing is
				// spent.
				Assert.Contains("PopupController/SelectUnitPopup/NumberStoneText: 20$", s.Screen());
				Assert.Equal(5, LocalStorage.StoneMoney);
				s.Do("tap NotificationPopupView.TapToYesCb", "wait 1");
				Assert.True(PopupController.Instance.StonePopup.gameObject.activeSelf);
			}
		}

		[Fact]
		public void EachGachaDrawsEveryRankOfItsTableAndNoRankOfWeightZero() {
			UnityEngine.Random.InitState(7);
			foreach (GachaData gacha in InputGachaData.ListGachas) {
				float[] rates = { gacha.RentTypeUnit01, gacha.RentTypeUnit02, gacha.RentTypeUnit03, gacha.RentTypeUnit04, gacha.RentTypeUnit05, gacha.RentTypeUnit06 };
				SortedSet<int> drawn = new SortedSet<int>();
				for (int draw = 0; draw < 3000; draw++) {
					drawn.Add(InputGachaData.RandomRentUnitByGaCha(gacha));
				}
				// Ranks 0 to 5 match `RentTypeUnit01` to `RentTypeUnit06`. The drawn set must hold
				// exactly the ranks whose weight is above zero.
				Assert.Equal(Enumerable.Range(0, 6).Where(rank => rates[rank] > 0), drawn);
			}
		}

		[Fact]
		public void StonePacksAreCreditedOnlyWhenTheStorePaysAndTenTapsGiveFiveOnce() {
			using (Session s = Session.Saved()) {
				s.Do("wait 8", "tap FooterView.TapBuyCb", "wait 1");
				foreach (string pack in new[] { "01: 200$", "02: 900$", "03: 2000$", "04: 6000$" }) {
					Assert.Contains("PopupController/StonePopup/PriceStone" + pack, s.Screen());
				}
				s.Do("tap BuyStonePopup.BuyProduct 1", "wait 0.5");
				Assert.Contains(Notice + "魔石900個を¥960で購入しますか？", s.Screen());
				s.Do("tap NotificationPopupView.TapToYesCb", "wait 1");
				// Without `StandInPays` the store never pays, so stones stay at 10.
				Assert.Equal(10, LocalStorage.StoneMoney);

				IAP.StandInPays = true;
				for (int id = 0; id < 4; id++) {
					s.Do("tap FooterView.TapBuyCb", "wait 1", "tap BuyStonePopup.BuyProduct " + id, "wait 0.5", "tap NotificationPopupView.TapToYesCb", "wait 1");
				}
				// All four packs are credited: 10 + 200 + 900 + 2000 + 6000 = 9110.
				Assert.Equal(10 + 200 + 900 + 2000 + 6000, LocalStorage.StoneMoney);

				s.Do("tap FooterView.TapBuyCb", "wait 1");
				for (int tap = 0; tap < 10; tap++) {
					s.Do("tap BuyStonePopup.TapBtn");
				}
				// Ten taps add a bonus of 5, which gives 9110 + 5 = 9115.
				Assert.Equal(9115, LocalStorage.StoneMoney);
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberStone: 9115$", s.Screen());
				s.Do("tap FooterView.TapBuyCb", "wait 1", "tap FooterView.TapBuyCb", "wait 1");
				// On later openings of the shop the bonus button stays hidden, so it pays once.
				Assert.False(PopupController.Instance.StonePopup.btnGetCoinBonus.gameObject.activeSelf);
			}
		}

		[Fact]
		public void AfterAWinAtTheFrontierTheSalesmanGivesTicketsForWatchingAVideo() {
			using (Session s = Session.Saved()) {
				WinAtTheFrontier(s, 1);
				Assert.Contains(Notice + "Tチケット６枚を購入しますか？ / 動画視聴でゲットする？", s.Screen());
				int tickets = LocalStorage.TicketMoney;
				s.Do("tap NotificationPopupView.TapToYesCb", "wait 1");
				Assert.Equal(tickets + 6, LocalStorage.TicketMoney);
				// The sale counter moves to 1 and the sale button is hidden, so the same offer is
				// not shown twice.
				Assert.Equal(1, AppMannager.Instance.CurrentSaleID);
				Assert.False(PopupController.Instance.SalesPopup.SaleBuy.gameObject.activeSelf);
			}
		}

		[Fact]
		public void SalesmanCoinShortfallIsPaidInStonesAndTooFewStonesLeadToTheShopAndBack() {
			using (Session s = Session.Saved(change: () => {
				LocalStorage.StageMax = 3;
				LocalStorage.StageCurrent = 3;
				LocalStorage.ChangeUnitInRoom(2, 18, 1, 0, 0, 0, "ドラゴン+35+260");
			})) {
				WinAtTheFrontier(s, 1);
				Assert.Contains(Notice + "ＭＡＯ9011を取得しますか？", s.Screen());
				int coins = LocalStorage.CoinMoney;
				s.Do("tap NotificationPopupView.TapToYesCb", "wait 1");
				Assert.Contains(Notice + "不足分を魔石で購入しますか？", s.Screen());
				s.Do("tap NotificationPopupView.TapToYesCb", "wait 1");
				Assert.Contains(Notice + "魔石が足りません！", s.Screen());
				s.Do("tap NotificationPopupView.TapToYesCb", "wait 1");

				IAP.StandInPays = true;
				int stones = LocalStorage.StoneMoney + 2000;
				s.Do("tap BuyStonePopup.BuyProduct 2", "wait 0.5", "tap NotificationPopupView.TapToYesCb", "wait 1");
				Assert.Contains(Notice + "ＭＡＯ9011を取得しますか？", s.Screen());
				s.Do("tap NotificationPopupView.TapToYesCb", "wait 1", "tap NotificationPopupView.TapToYesCb", "wait 1");
				// Every full ten coins stand in for one stone of a 300-stone price, and the
				// remainder is kept. For example, with 135 coins, 300 − 13 = 287 stones are spent
				// and 5 coins are left.
				Assert.Equal(stones - (300 - coins / 10), LocalStorage.StoneMoney);
				Assert.Equal(coins % 10, LocalStorage.CoinMoney);
				Assert.Equal(2, LocalStorage.SaleMao9001ID);
			}
		}

		[Fact]
		public void APetUnlockedByKillsIsBoughtWithStonesALockedOneShowsProgressTooFewStonesOfferTheShop() {
			using (Session s = Session.Saved(change: () => LocalStorage.NumberUnitSmallKill = 40)) {
				s.Do("wait 8", "tap BossController.GoToPetPopup", "wait 1", "tap PetController#0.SelectPet", "wait 1");
				Assert.Contains("PopupController/PetPopup/message: ピクシーを仲間にしますか？", s.Screen());
				s.Do("tap PetPopupController.GoToAcceptBuy", "wait 1");
				// Pet 0 costs all 10 starting stones, and 10 of the 40 kills are used up.
				Assert.Equal(1, LocalStorage.IDPet);
				Assert.Equal(0, LocalStorage.StoneMoney);
				Assert.Equal(30, LocalStorage.NumberUnitSmallKill);
				Assert.True(StartGameController.Instance.PetObject.gameObject.activeSelf);

				s.Do("tap BossController.GoToPetPopup", "wait 1", "tap PetController#3.SelectPet", "wait 1");
				// A pet that is still locked shows its kill target, 60, instead of a price.
				Assert.Contains("PopupController/PetPopup/progress/target: 60", s.Screen());
				s.Do("tap PetController#2.SelectPet", "wait 1", "tap PetPopupController.GoToAcceptBuy");
				Assert.Contains("PopupController/PetPopup/message: 魔石が足りません！購入しますか？", s.Screen());
				s.Do("tap PetPopupController.GoToAcceptBuy", "wait 1");
				// With no stones left, the second accept opens the stone shop and leaves the
				// current pet unchanged.
				Assert.Equal(1, LocalStorage.IDPet);
				Assert.True(PopupController.Instance.StonePopup.gameObject.activeSelf);
			}
		}

		[Fact]
		public void SharingOnTwitterAfterAFirstClearGivesThirtyCoinsOnce() {
			using (Session s = Session.Saved(change: () => LocalStorage.ShareTwitter = 1)) {
				s.Do("wait 8", "tap ShareTwitterController.PopupShare", "wait 1", "tap NotificationPopupView.TapToYesCb", "wait 1");
				// The share pays 30 coins on top of 100, composes one text, and resets
				// `ShareTwitter` to 0, which hides the button.
				Assert.Equal(130, LocalStorage.CoinMoney);
				Assert.Equal("デモンズアパートで0勝0敗を記録中\nhyperurl.co/iqfpiz", Twitter.ComposedTexts.Single());
				Assert.Equal(0, LocalStorage.ShareTwitter);
				Assert.False(StartGameController.Instance.ShareTwitter.activeSelf);
			}
		}
	}
}
