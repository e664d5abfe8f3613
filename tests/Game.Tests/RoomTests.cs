/*
 * The room popup is driven from a saved game with a slime in room 1, started by Rooms.Start. Each
 * test checks the RoomData records in LocalStorage, the coin, stone and ticket balances, the texts
 * on screen and the units on the test server. The restart cases change LocalStorage and then build
 * a new Session on the first one's saved data. Rooms also serves the ad tests: Tile finds a room's
 * tile by its room id, and WinAFight plays a stage through to a won result.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests {

	/// <summary>The room popup: upgrades, exploring, training, promotion, moving, dismissal, renaming.</summary>
	public class RoomTests {
		const string Slime = "スライム+4+40";

		[Fact]
		public void LooksAtARoomAndUpgradesItWithCoinsAndStones() {
			// Room 4: a slime under a water spirit's wet room, beside a snow woman's cold room.
			using (Session s = Rooms.Start(() => {
				LocalStorage.ChangeUnitInRoom(1, 12, 1, 0, 0, 0, "ウンディーネ+11+85");
				LocalStorage.ChangeUnitInRoom(4, 1, 1, 0, 0, 0, Slime);
				LocalStorage.ChangeUnitInRoom(5, 13, 1, 0, 0, 0, "雪女+12+80");
				LocalStorage.CoinMoney = 1000;
				LocalStorage.StoneMoney = 100;
			})) {
				s.Do("tap RoomView#3.TapToRoom", "wait 1");
				Assert.Contains("PopupController/RoomPopup/DamageTxt: ちょっと寒い。ジメジメしてる。", s.Screen());
				Assert.Contains("PopupController/RoomPopup/NumberHP: 34", s.Screen());
				foreach (string item in new[] { "Floor", "Bed", "Tv", "Windown", "WarmOrWetMachine", "AirFresh" }) {
					// Each item is bought with its popup button and a yes; for room 4 the machine
					// button buys the dry machine, as DryMachineID shows.
					s.Do("tap RoomPopupView.TapTo" + item + "Cb", "tap NotificationPopupController.GoToYes");
				}
				s.Do("tap RoomPopupView.TapToCloseCb", "tap RoomView#0.TapToRoom", "wait 1");
				Assert.Contains("PopupController/RoomPopup/DamageTxt: 乾燥している。", s.Screen());
				// Room 1, with the water spirit, reads as dry, and the same button there sets its
				// wet machine instead.
				s.Do("tap RoomPopupView.TapToWarmOrWetMachineCb", "tap NotificationPopupController.GoToYes");

				RoomData room = LocalStorage.ListRoomData[3];
				Assert.Equal(new[] { 2, 2, 2, 2, 2, 3 }, new[] { room.FloorLevel, room.BedLevel, room.TVLevel, room.WindownLevel, room.DryMachineID, room.AirFreshID });
				Assert.Equal(1, LocalStorage.ListRoomData[0].WetMachineID);
				// Starting from 1000 coins and 100 stones, the seven purchases take 400 coins and
				// 70 stones.
				Assert.Equal(600, LocalStorage.CoinMoney);
				Assert.Equal(100 - 10 - 50 - 10, LocalStorage.StoneMoney);
			}
		}

		[Fact]
		public void ACoinShortfallIsOfferedForStonesAndTooLittleOfBothIsRefused() {
			using (Session s = Rooms.Start(() => LocalStorage.CoinMoney = 35)) {
				// Thirty-five coins fall short of the floor upgrade, so the game offers to cover
				// the rest for 7 stones.
				s.Do("tap RoomView#0.TapToRoom", "wait 1", "tap RoomPopupView.TapToFloorCb", "tap NotificationPopupController.GoToYes");
				Assert.Contains("PopupController/NotificationPopup/ShowText: 不足分を魔石で購入しますか？", s.Screen());
				Assert.Contains(s.Screen(), t => t.EndsWith("StoneSmall: 7$"));
				s.Do("tap NotificationPopupController.GoToYes");
				Assert.Equal(2, LocalStorage.ListRoomData[0].FloorLevel);
				// Accepting spends 7 of the 10 stones, leaving 3, and the coins end at 5.
				Assert.Equal((5, 3), (LocalStorage.CoinMoney, LocalStorage.StoneMoney));

				// The second yes accepts the stone offer for the bed; three stones are not enough,
				// so closing leaves the bed at level 1 and both balances as they were.
				s.Do("tap RoomPopupView.TapToBedCb", "tap NotificationPopupController.GoToYes", "tap NotificationPopupController.GoToYes");
				Assert.Contains("PopupController/NotificationPopup/ShowText: 魔石が足りません！購入しますか？", s.Screen());
				s.Do("tap NotificationPopupController.GoToClose");
				Assert.Equal(1, LocalStorage.ListRoomData[0].BedLevel);
				Assert.Equal((5, 3), (LocalStorage.CoinMoney, LocalStorage.StoneMoney));
			}
		}

		[Fact]
		public void FurnitureStopsAtLevelSixAndTheWindowLockIsSoldOnce() {
			using (Session s = Rooms.Start(() => {
				LocalStorage.ChangeTvLevel(1, 5);
				LocalStorage.CoinMoney = 2700;
			})) {
				// From TV level 5, one upgrade reaches level 6, the cap, so the next tap only
				// shows the refusal.
				s.Do("tap RoomView#0.TapToRoom", "wait 1", "tap RoomPopupView.TapToTvCb", "tap NotificationPopupController.GoToYes");
				s.Do("tap RoomPopupView.TapToTvCb");
				Assert.Contains("PopupController/NotificationPopup/ShowText: テレビはこれ以上強化できません", s.Screen());
				s.Do("tap NotificationPopupController.GoToClose", "tap RoomPopupView.TapToWindownCb", "tap NotificationPopupController.GoToYes");
				// Once bought (WindownLevel 2), the window lock opens no popup when tapped again.
				s.Do("tap RoomPopupView.TapToWindownCb");
				Assert.False(Session.One<NotificationPopupController>().gameObject.activeSelf);
				Assert.Equal((6, 2), (LocalStorage.ListRoomData[0].TVLevel, LocalStorage.ListRoomData[0].WindownLevel));
				// The TV's 2500 coins and the window's 100 leave 100 of the 2700 coins.
				Assert.Equal(2700 - 2500 - 100, LocalStorage.CoinMoney);
			}
		}

		[Fact]
		public void TheRoomRecordsAndBalancesComeBackAfterARestartNeverBelowZero() {
			Session first = Session.Saved();
			LocalStorage.ChangeFloorLevel(1, 3);
			LocalStorage.ChangeAirFreshID(1, true);
			LocalStorage.ChangeUnitNewName(1, "Pochi+4+40");
			// Subtracting from the saved 100 coins, 10 stones and 5 tickets pushes each balance
			// below zero before the restart.
			LocalStorage.CoinMoney -= 500;
			LocalStorage.StoneMoney -= 11;
			LocalStorage.TicketMoney -= 6;
			// The changes are already in the saved PlayerPrefs string, a JSON array of
			// underscore-joined room records, before the restart reads it.
			Assert.StartsWith("[\"1_0_1_1_0_3_1_1_1_0_0_0_0_3_0_0_0_0_0_0_0_Pochi+4+40_", PlayerPrefs.GetString("ROOM_DATA_KEY"));
			using (Session s = new Session(first)) {
				s.Do("wait 8", "tap RoomView#0.TapToRoom", "wait 1");
				Assert.Equal(12, LocalStorage.ListRoomData.Count);
				RoomData room = LocalStorage.ListRoomData[0];
				// ChangeAirFreshID(1, true) is read back as AirFreshID 3.
				Assert.Equal((1, 3, 3, "Pochi+4+40"), (room.UnitID, room.FloorLevel, room.AirFreshID, room.UnitNewName));
				// The input field shows the name without its +4+40 part.
				Assert.Equal("Pochi", Session.One<RoomPopupView>().NameUnitInput.text);
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberCoin: 0#", s.Screen());
				// Every balance that went below zero comes back as 0.
				Assert.Equal((0, 0), (LocalStorage.StoneMoney, LocalStorage.TicketMoney));
			}
		}

		[Fact]
		public void SendsAUnitExploringAndCreditsWhatItFoundOnTheResult() {
			using (Session s = Rooms.Start(() => {
				LocalStorage.ChangeUnitInRoom(2, 1, 1, 0, 0, 0, Slime);
				LocalStorage.ChangeUnitInRoom(3, 1, 1, 0, 0, 0, Slime);
			})) {
				// Room 1's slime goes exploring (UnitSearch 1), so the fight is won by the slimes
				// of rooms 2 and 3.
				s.Do("tap RoomView#0.TapToRoom", "wait 1", "tap RoomPopupView.TapToSearchCb", "tap NotificationPopupController.GoToYes", "tap RoomPopupView.TapToCloseCb");
				Assert.Equal(1, LocalStorage.ListRoomData[0].UnitSearch);
				Rooms.WinAFight(s);
				int found = AppMannager.StoreStoneSearch[0];
				Assert.Equal(11, LocalStorage.StoneMoney); // the first clear of stage 1

				s.Do("tap PopupController.GoToUnitDie", "wait 1");
				// After the result (GoToUnitDie), the stones found are shown, UnitSearch moves to
				// 2 and the stones are added to the 11.
				Assert.Contains("PopupController/ResultGamePopup/UnitSearchParent/UnitSearch(Clone)/Number: " + found + "$", s.Screen());
				Assert.True(found > 0);
				Assert.Equal(11 + found, LocalStorage.StoneMoney);
				Assert.Equal(2, LocalStorage.ListRoomData[0].UnitSearch);
			}
		}

		[Fact]
		public void TrainsAUnitWithATicket() {
			using (Session s = Rooms.Start()) {
				s.Do("tap RoomView#0.TapToRoom", "wait 1", "tap RoomPopupView.TapToTrainCb", "tap NotificationPopupController.GoToYes");
				// A ticket is spent (5 down to 4) and the game pauses while the unit trains. After
				// five seconds the training is over, the mode is back to preparation and the
				// server holds the new level.
				Assert.Equal(4, LocalStorage.TicketMoney);
				Assert.Equal(PlayMode.Pause, AppMannager.Mode);
				s.Do("wait 5");
				RoomData room = LocalStorage.ListRoomData[0];
				Assert.True(room.UnitLevel >= 3);
				Assert.Equal((0, PlayMode.Prepair), (room.UnitTrain, AppMannager.Mode));
				Assert.Contains("PopupController/RoomPopup/NumberLevel: " + room.UnitLevel, s.Screen());
				Assert.Equal(room.UnitLevel, s.Server.Units.Single(u => u.Id == room.UnitIDOnServer).Level);
			}
		}

		[Fact]
		public void PromotesAUnitsSkillWithStones() {
			using (Session s = Rooms.Start(() => LocalStorage.ChangeUnitInRoom(1, 1, 10, 0, 0, 0, Slime))) {
				s.Do("tap RoomView#0.TapToRoom", "wait 1", "tap RoomPopupView.TapToLevelCb", "tap NotificationPopupController.GoToYes");
				RoomData room = LocalStorage.ListRoomData[0];
				// Promoting the level 10 slime costs 5 of the 10 stones.
				Assert.Equal((1, 5), (room.UnitLevelSkill, LocalStorage.StoneMoney));
				Assert.Equal(1, s.Server.Units.Single(u => u.Id == room.UnitIDOnServer).LevelSkill);
			}
		}

		[Fact]
		public void PromotionWaitsForTheLevelAndCostsBigUnitsTripleStones() {
			using (Session s = Rooms.Start(() => {
				LocalStorage.ChangeUnitInRoom(1, 1, 9, 0, 0, 0, Slime);
				LocalStorage.ChangeUnitInRoom(2, 5, 10, 0, 0, 0, "ゴブリン+8+70");
			})) {
				s.Do("tap RoomView#0.TapToRoom", "wait 1", "tap RoomPopupView.TapToLevelCb");
				// At level 9, the slime's promotion opens no popup at all.
				Assert.False(Session.One<NotificationPopupController>().gameObject.activeSelf);
				s.Do("tap RoomPopupView.TapToCloseCb", "tap RoomView#1.TapToRoom", "wait 1", "tap RoomPopupView.TapToLevelCb");
				Assert.Contains("PopupController/NotificationPopup/ShowText: 魔石が足りません！購入しますか？", s.Screen());
				// The level 10 goblin's promotion asks for 15 stones, three times the slime's 5
				// and more than the 10 held.
				Assert.Contains("PopupController/NotificationPopup/NumberCoin: 15$", s.Screen());
				s.Do("tap NotificationPopupController.GoToClose");
				Assert.Equal((0, 0, 10), (LocalStorage.ListRoomData[0].UnitLevelSkill, LocalStorage.ListRoomData[1].UnitLevelSkill, LocalStorage.StoneMoney));
			}
		}

		[Fact]
		public void NoPromotionForAUnitOutExploringNorForAnEmptyRoom() {
			using (Session s = Rooms.Start(() => {
				LocalStorage.ChangeUnitInRoom(1, 1, 10, 0, 0, 0, Slime);
				LocalStorage.ChangeUnitInRoom(2, 1, 1, 0, 0, 0, Slime);
				LocalStorage.ChangeUnitInRoom(3, 1, 1, 0, 0, 0, Slime);
			})) {
				// Sending room 1's slime exploring makes its promotion button do nothing, and room
				// 4, which was given no unit, does nothing either.
				s.Do("tap RoomView#0.TapToRoom", "wait 1", "tap RoomPopupView.TapToSearchCb", "tap NotificationPopupController.GoToYes", "tap RoomPopupView.TapToLevelCb");
				Assert.False(Session.One<NotificationPopupController>().gameObject.activeSelf);
				s.Do("tap RoomPopupView.TapToCloseCb", "tap RoomView#3.TapToRoom", "wait 1", "tap RoomPopupView.TapToLevelCb");
				Assert.False(Session.One<NotificationPopupController>().gameObject.activeSelf);
				Assert.Equal((0, 10), (LocalStorage.ListRoomData[0].UnitLevelSkill, LocalStorage.StoneMoney));
			}
		}

		[Fact]
		public void SwapsUnitsBetweenRoomsAndDismissesOneForStones() {
			using (Session s = Rooms.Start(() => {
				LocalStorage.ChangeUnitInRoom(1, 1, 9, 0, 0, 0, Slime);
				LocalStorage.ChangeUnitInRoom(2, 13, 1, 0, 0, 0, "雪女+12+80");
			})) {
				int slimeOnServer = LocalStorage.ListRoomData[0].UnitIDOnServer;
				s.Do("tap RoomView#0.TapToRoom", "wait 1", "tap RoomPopupView.TapToReplaceCb", "wait 1");
				// Rooms.Tile turns room 2 into the index of its tile among the tiles on screen.
				s.Do("tap RoomShowView#" + Rooms.Tile(2) + ".TapToRoom", "wait 1");
				Assert.Equal((13, 1), (LocalStorage.ListRoomData[0].UnitID, LocalStorage.ListRoomData[1].UnitID));
				// The swap moves the server id along with the unit.
				Assert.Equal(slimeOnServer, LocalStorage.ListRoomData[1].UnitIDOnServer);

				// Dismissing the slime, which is now in room 2, refunds 5 stones, so 10 + 5 = 15,
				// and the server drops the unit.
				s.Do("tap RoomPopupView.TapToReplaceCb", "tap RoomPopupView.TapToDeleteCb");
				Assert.Contains("PopupController/NotificationPopup/NumberCoin: 5$", s.Screen());
				s.Do("tap NotificationPopupController.GoToYes", "wait 1");
				Assert.Equal((0, 15), (LocalStorage.ListRoomData[1].UnitID, LocalStorage.StoneMoney));
				Assert.DoesNotContain(s.Server.Units, u => u.Id == slimeOnServer);
			}
		}

		[Fact]
		public void RenamesAUnitAndTheRoomComesBackWithTheNameAfterARestart() {
			Session first = Rooms.Start();
			// The type step enters Po_chi into the name field, which then asks to confirm the
			// rename.
			first.Do("tap RoomView#0.TapToRoom", "wait 1", "type RoomPopupView.NameUnitInput Po_chi");
			Assert.Contains("PopupController/NotificationPopup/ShowText: 名前を変更しますか？", first.Screen());
			first.Do("tap NotificationPopupController.GoToYes");
			// The +4+40 part of the slime's name is kept after the new name.
			Assert.Equal("Po_chi+4+40", LocalStorage.ListRoomData[0].UnitNewName);
			using (Session s = new Session(first)) {
				s.Do("wait 8");
				Assert.Equal(12, LocalStorage.ListRoomData.Count);
				RoomData room = LocalStorage.ListRoomData[0];
				Assert.Equal((1, "Po_chi+4+40"), (room.UnitID, room.UnitNewName));
				// The server stores the name without that part.
				Assert.Equal("Po_chi", s.Server.Units.Single(u => u.Id == room.UnitIDOnServer).Name);
			}
		}
	}

	/// <summary>Starting on prepared saved data, and the parts of a fight these tests pass through.</summary>
	static class Rooms {
		/// <summary>A saved game (a slime in room 1), changed as given, started again up to the main screen.</summary>
		public static Session Start(Action change = null) {
			Session s = Session.Saved(change: change);
			s.Do("wait 8");
			return s;
		}

		/// <summary>The index of room's tile among the room tiles on screen.</summary>
		public static int Tile(int room) {
			// FindIndex gives -1 when no tile shows that room; the index follows the order of
			// Engine.Live's list.
			return Engine.Live<RoomShowView>().FindIndex(v => v.GetComponent<RoomShowController>().currentRoom.RoomID == room);
		}

		/// <summary>
		/// Starts the stage and wins it with the units of rooms 1 to 3 (a room with no unit, or with
		/// one out exploring, stays shut).
		/// </summary>
		public static void WinAFight(Session s) {
			s.Do("tap HeaderView.TapControl", "tap StartGamePopupView.TapToYes", "wait 1", "tap RoomView#0.TapToRoom", "tap RoomView#1.TapToRoom", "tap RoomView#2.TapToRoom");
			// The 180-second limit covers the whole fight; two more seconds pass before IsYouWin
			// is read.
			Assert.True(s.WaitUntil(() => AppMannager.Mode == PlayMode.Result, 180));
			s.Do("wait 2");
			Assert.True(PopupController.Instance.ResultGamePopup.IsYouWin);
		}
	}
}
