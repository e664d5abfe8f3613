/*
 * Each test starts a saved game in a Session, drives it with scripted taps and waits, and then
 * checks the game's singletons, LocalStorage and the texts on screen. StartFight waits eight
 * seconds for the main screen and then confirms the stage popup. WinWithTheSlime releases room 1's
 * slime and lets the fight run until the mode leaves Fight. RunUntil turns Session.WaitUntil into
 * an assertion, so a condition that is not met in its time, 90 seconds by default, fails the test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests {

	/// <summary>
	/// Battles: the stage information and choice, the fight, the demon lord, the pet and the ending,
	/// the result, pause and speed. The fight's contacts come from the engine and the host.
	/// </summary>
	public class BattleTests {
		static StartGameController Game { get { return StartGameController.Instance; } }
		static FooterController Footer { get { return PopupController.Instance.FooterGame; } }

		static void StartFight(Session s) {
			s.Do("wait 8", "tap HeaderView.TapControl", "tap StartGamePopupView.TapToYes", "wait 1");
		}

		static void RunUntil(Session s, Func<bool> done, float seconds = 90) {
			Assert.True(s.WaitUntil(done, seconds));
		}

		/// <summary>The slime of room 1 comes out and shoots the heroes down.</summary>
		static void WinWithTheSlime(Session s) {
			s.Do("tap RoomView.TapToRoom");
			// Two more seconds pass after the fight ends before the callers read the result popup.
			RunUntil(s, () => AppMannager.Mode != PlayMode.Fight);
			s.Do("wait 2");
		}

		[Fact]
		public void TheWatcherShowsTheWavesAndTheArrowsChooseAStageUpToTheFrontier() {
			using (Session s = Session.Saved()) {
				LocalStorage.SceneMax = 3;
				LocalStorage.SceneCurrent = 3;
				s.Do("wait 8", "tap StartGameView.TapToWatcher", "wait 1");
				Assert.Contains("PopupController/watcher/TitleTxt: ステージの情報", s.Screen());
				Assert.Equal(3, s.Screen().Count(t => t.StartsWith("PopupController/watcher/EnemyWatch")));

				s.Do("tap HeaderView.TapControl", "tap StartGamePopupView.TapToCome");
				Assert.Contains("PopupController/StartPopup/Message: ステージ1-3 / 戦闘を開始しますか？", s.Screen());
				// From 1-3, two steps back reach 1-1 and the third changes nothing, so the arrows
				// stop at the first scene.
				s.Do("tap StartGamePopupView.TapToBack", "tap StartGamePopupView.TapToBack", "tap StartGamePopupView.TapToBack");
				Assert.Contains("PopupController/StartPopup/Number: 1-1", s.Screen());
				// One step forward from 1-1 gives 1-2, which is below the frontier of 3, and the
				// fight starts on that scene.
				s.Do("tap StartGamePopupView.TapToCome", "tap StartGamePopupView.TapToYes", "wait 1");
				Assert.Equal(PlayMode.Fight, AppMannager.Mode);
				Assert.Equal(2, LocalStorage.SceneCurrent);
				Assert.Equal(1, LocalStorage.NumberInvalid);
				Assert.Equal(7, Footer.NumberStoneRed);
				Assert.Equal(2, Game.ListEnemy[0].EnemyID);
			}
		}

		[Fact]
		public void HeroesWalkInRedStonesRefillAndAReleasedUnitTakesTheirBlows() {
			using (Session s = Session.Saved()) {
				StartFight(s);
				s.Do("tap RoomView.TapToRoom");
				// Releasing the slime takes one of the seven red stones; four seconds later all
				// three heroes are out, spawning has stopped and the stone is back.
				Assert.Equal(6, Footer.NumberStoneRed);
				UnitController slime = Game.ListUnit.Single();
				Assert.Same(slime, Game.ListFloor[0][6].unitController);
				s.Do("wait 4");
				Assert.Equal(3, Game.ListEnemy.Count);
				Assert.False(Game.ProcessCreateEnemy);
				Assert.Equal(7, Footer.NumberStoneRed);

				EnemyController hero = Game.ListEnemy[0];
				// The hero halts on stair 1 at space 5 and aims at space 6, the slime's cell, so
				// floor list index 0 holds stair 1.
				RunUntil(s, () => hero.CurrentStair == 1 && hero.isStopMove);
				Assert.Equal(5, hero.IndexSpace);
				Assert.Equal(6, hero.indexAttack);
				FloorController cell = Game.ListFloor[0][5];
				Assert.Same(hero, cell.enemyController);
				Assert.True(cell.isHaveEnemy);
				// Within five seconds after the hero stops, the slime must have lost health to its
				// blows.
				RunUntil(s, () => slime.CurrentHpOfUnit < slime.HpOfUnit, 5);
			}
		}

		[Fact]
		public void AShotThatKillsAHeroEndsItsHitWithoutAnError() {
			using (Session s = Session.Saved()) {
				StartFight(s);
				s.Do("tap RoomView.TapToRoom");
				RunUntil(s, () => Game.CountEnemyDie > 0, 60);
				s.Do("wait 1");
				// Any log line naming UnitAttackController counts as the error that the shot's hit
				// must not raise.
				Assert.DoesNotContain(s.Log, l => l.Contains("UnitAttackController"));
			}
		}

		[Fact]
		public void RedStonesPayForUnitsBySizeAndTooFewAreRefused() {
			using (Session s = Session.Saved()) {
				LocalStorage.ChangeUnitInRoom(2, 14, 1, 0, 0, 0, "ミノタウロス+24+180");
				LocalStorage.ChangeUnitInRoom(3, 5, 1, 0, 0, 0, "ゴブリン+8+60");
				LocalStorage.ChangeUnitInRoom(4, 18, 1, 0, 0, 0, "ドラゴン+35+260");
				StartFight(s);
				s.Do("tap RoomView#1.TapToRoom");
				// Of the seven stones, the minotaur takes three and the goblin then two; the
				// dragon needs more than the two left, so it is refused and nothing is charged.
				Assert.Equal(4, Footer.NumberStoneRed);
				s.Do("tap RoomView#2.TapToRoom");
				Assert.Equal(2, Footer.NumberStoneRed);
				s.Do("tap RoomView#3.TapToRoom");
				Assert.Equal(2, Footer.NumberStoneRed);
				// Rooms 2 and 3 are released and room 4 is not; IndexRoom counts from zero, so
				// room 2 is index 1.
				Assert.Equal(new[] { 1, 2 }, Game.ListUnit.Select(u => u.IndexRoom));
			}
		}

		[Fact]
		public void TheDemonLordIsDraggedUpByTheHeroesAndLostAtTheTop() {
			using (Session s = Session.Saved()) {
				BossController boss = Game.MaoObject;
				StartFight(s);
				// The speed button doubles Time.timeScale, as the pause test checks, so the heroes
				// reach the demon lord sooner.
				s.Do("tap ButtonSpeed.ChangeSpeed");
				RunUntil(s, () => boss.enemyTouch != null, 60);
				EnemyController hero = boss.enemyTouch.GetComponent<EnemyController>();
				Assert.Equal(7, hero.IndexSpace);
				s.Do("wait 1");
				Assert.True(Game.ListEnemy.All(e => e.isTouchBoss));
				// Carried by the heroes, the demon lord enters ListFloor[3][6], on the floor of
				// stair 4, within five seconds.
				RunUntil(s, () => Game.ListFloor[3][6].bossController == boss, 5);
				// The heroes carry it all the way up, and the fight ends, within up to 180
				// seconds, on the result screen of a loss.
				RunUntil(s, () => AppMannager.Mode == PlayMode.Result, 180);
				s.Do("wait 2");
				Assert.Equal(0, boss.CurrentStair);
				Assert.False(PopupController.Instance.ResultGamePopup.IsYouWin);
				Assert.Equal(1, LocalStorage.NumberLose);
				Assert.Equal(11, LocalStorage.TimeLoseFirst);
				Assert.Equal(1, LocalStorage.SceneCurrent);
			}
		}

		[Fact]
		public void ThePetShootsTheHeroesOnTheLowestFloorAndTakesTheirBlows() {
			using (Session s = Session.Saved()) {
				LocalStorage.IDPet = 1;
				StartFight(s);
				PetController pet = Game.PetObject;
				s.Do("tap ButtonSpeed.ChangeSpeed");
				EnemyController hero = Game.ListEnemy[0];
				// The pet hits the first hero on stair 4, whose floor, ListFloor[3], holds the pet
				// at cell 7.
				RunUntil(s, () => hero.currentHpOfEnemy < hero.HpOfEnemy, 60);
				Assert.Equal(4, hero.CurrentStair);
				Assert.Same(pet, Game.ListFloor[3][7].petController);

				RunUntil(s, () => pet.currentHp < pet.maxHp, 20);
				// The pet takes its first wound while the hero stands at space 6, next to the
				// pet's cell 7.
				Assert.Equal(new[] { 4, 6 }, new[] { hero.CurrentStair, hero.IndexSpace });
			}
		}

		[Fact]
		public void ThePetShootsTheThiefOnceItsTheftBesideThePetIsOver() {
			using (Session s = Session.Saved(change: () => {
				// Stage 2 and scene 3 are set as both the frontier and the current scene, the pet
				// is set to 1, and room 12's goblin is sent out exploring, which sets up the
				// thief's theft.
				LocalStorage.StageMax = LocalStorage.StageCurrent = 2;
				LocalStorage.SceneMax = LocalStorage.SceneCurrent = 3;
				LocalStorage.IDPet = 1;
				LocalStorage.ModeRentUnit = 0;
				LocalStorage.ChangeUnitInRoom(12, 5, 1, 0, 0, 0, "ゴブリン+8+60");
				LocalStorage.ChangeUnitSearch(12, 1);
			})) {
				StartFight(s);
				s.Do("tap ButtonSpeed.ChangeSpeed", "tap RoomView.TapToRoom");
				// The slime thins out the first heroes; the thief robs room 12, whose goblin is out
				// exploring, from the cell beside the pet, where the pet cannot shoot it.
				RunUntil(s, () => Game.ListEnemy.Any(e => e.EnemyID == 9 && e.CurrentStair == 4 && e.IndexSpace == 6 && e.isStolening), 90);
				EnemyController thief = Game.ListEnemy.Single(e => e.EnemyID == 9);
				// The thief's health is read only after its theft ends, so the drop within five
				// seconds must come from a shot fired after that.
				RunUntil(s, () => !thief.isStolening, 10);
				float hp = thief.currentHpOfEnemy;
				RunUntil(s, () => thief.currentHpOfEnemy < hp, 5);
			}
		}

		[Fact]
		public void AFirstClearPaysAtTheFrontierShowsLevelUpsAndAReplayPaysLess() {
			using (Session s = Session.Saved()) {
				StartFight(s);
				WinWithTheSlime(s);
				Assert.True(PopupController.Instance.ResultGamePopup.IsYouWin);
				// The first clear pays 50 coins and 1 stone. On top of the saved 100 coins and 10
				// stones that gives 150 and 11, and the tickets go from 5 to 6.
				Assert.Contains("PopupController/ResultGamePopup/CoinNumber: 50#", s.Screen());
				Assert.Contains("PopupController/ResultGamePopup/StoneNumber: 1$", s.Screen());
				Assert.Equal(new[] { 150, 11, 6 }, new[] { LocalStorage.CoinMoney, LocalStorage.StoneMoney, LocalStorage.TicketMoney });
				// Clearing 1-1 moves both the frontier and the current scene to 1-2 and raises
				// room 1's unit to level 2, whose level-up marker is shown.
				Assert.Equal(new[] { 1, 2, 1, 2 }, new[] { LocalStorage.StageMax, LocalStorage.SceneMax, LocalStorage.StageCurrent, LocalStorage.SceneCurrent });
				Assert.Equal(1, LocalStorage.NumberWinAll);
				Assert.Equal(2, LocalStorage.ListRoomData[0].UnitLevel);
				Assert.True(Game.ListLevel[0].gameObject.activeSelf);
				s.Do("tap LevelObjectView.TapToLevel", "tap HeaderView.TapClose", "wait 3");
				Assert.Equal(PlayMode.Prepair, AppMannager.Mode);
				Assert.True(PopupController.Instance.SalesPopup.gameObject.activeSelf);

				// The replay of the scene before the frontier, with a goblin out exploring.
				LocalStorage.SceneCurrent = 1;
				LocalStorage.ModeRentUnit = 0;
				LocalStorage.ChangeUnitInRoom(2, 5, 1, 0, 1, 0, "ゴブリン+8+60");
				// A Session built from the first one restarts the game on the saved data,
				// including the changes just made to LocalStorage.
				using (Session again = new Session(s)) {
					StartFight(again);
					WinWithTheSlime(again);
					Assert.Contains("PopupController/ResultGamePopup/CoinNumber: 9#", again.Screen());
					// The replay pays only 9 coins and no stone, so the coins go from 150 to 159;
					// a ticket is still added and the frontier stays at 1-2.
					Assert.Equal(new[] { 159, 11, 7 }, new[] { LocalStorage.CoinMoney, LocalStorage.StoneMoney, LocalStorage.TicketMoney });
					Assert.Equal(new[] { 1, 2 }, new[] { LocalStorage.StageMax, LocalStorage.SceneMax });
					Assert.Equal(2, LocalStorage.NumberWinAll);
					again.Do("tap PopupController.GoToUnitDie", "wait 1");
					// After the result, room 2's UnitSearch moves from 1 to 2, yet the stones stay
					// at 11.
					Assert.Equal(2, LocalStorage.ListRoomData[1].UnitSearch);
					Assert.Equal(11, LocalStorage.StoneMoney);
				}
			}
		}

		[Fact]
		public void ASecondFightInTheSameRunSendsItsWholeWaveFreshFromTheTop() {
			using (Session s = Session.Saved(change: () => LocalStorage.ChangeUnitInRoom(2, 3, 1, 0, 0, 0, "ドクグモ+6+40"))) {
				// The spider's poison is on the hero that dies first on floor 1; the spider dies too
				// and is left without a grave.
				UnityEngine.Random.InitState(3);
				StartFight(s);
				s.Do("tap RoomView#1.TapToRoom");
				WinWithTheSlime(s);
				// Back in their pool, the death markers stop flipping.
				List<DeadAnimation> markers = UnityEngine.StandIn.Engine.Live<DeadAnimation>(true);
				float[] turned = markers.Select(d => d.dead.transform.localRotation.eulerAngles.y).ToArray();
				// Six checks, 0.05 seconds apart, each compare every marker's y rotation with the
				// first reading.
				for (int i = 0; i < 6; i++) {
					s.Do("wait 0.05");
					Assert.Equal(turned, markers.Select(d => d.dead.transform.localRotation.eulerAngles.y));
				}
				// These steps leave the result so that StartFight can open the next stage.
				s.Do("tap HeaderView.TapClose", "tap NotificationPopupView.TapToYesCb", "wait 3", "tap HeaderView.TapClose");

				// The pool hands the dead heroes back for the next stage.
				StartFight(s);
				RunUntil(s, () => Game.ListEnemy.Count == 3, 10);
				// The three heroes handed back by the pool must not still carry the spider's
				// poison.
				Assert.All(Game.ListEnemy, e => Assert.False(e.isPoison));
				WinWithTheSlime(s);
				Assert.True(PopupController.Instance.ResultGamePopup.IsYouWin);
				// Two wins starting from 1-1 leave the current scene at 3.
				Assert.Equal(3, LocalStorage.SceneCurrent);
			}
		}

		[Fact]
		public void AShotInFlightWhenTheFightPausesGoesBackToThePoolAndStaysThere() {
			using (Session s = Session.Saved(change: () => LocalStorage.ChangeUnitInRoom(1, 14, 10, 0, 0, 0, "ミノタウロス+24+180"))) {
				LocalStorage.StageCurrent = LocalStorage.StageMax = 3;
				LocalStorage.SceneCurrent = LocalStorage.SceneMax = 4;
				StartFight(s);
				s.Do("tap RoomView.TapToRoom");
				// The mage shoots at the minotaur from three cells away.
				RunUntil(s, () => UnityEngine.StandIn.Engine.Live<EnemyAttackController>().Any(), 60);
				EnemyAttackController shot = UnityEngine.StandIn.Engine.Live<EnemyAttackController>().Single();
				// Pausing and resuming the fight 0.1 seconds in must send the shot back to its
				// pool; its position is then read and must not change for half a second.
				s.Do("tap HeaderView.TapControl", "wait 0.1", "tap PausePopupView.TapToRestart");
				Assert.False(shot.gameObject.activeSelf);
				Vector3 at = shot.transform.localPosition;
				s.Do("wait 0.5");
				Assert.Equal(at, shot.transform.localPosition);
			}
		}

		[Fact]
		public void AHeroPoisonedWhenTheFightIsStoppedTakesNoMorePoisonInThePool() {
			using (Session s = Session.Saved(change: () => LocalStorage.ChangeUnitInRoom(1, 3, 1, 0, 0, 0, "ドクグモ+6+40"))) {
				UnityEngine.Random.InitState(3);
				StartFight(s);
				s.Do("tap RoomView.TapToRoom");
				RunUntil(s, () => Game.ListEnemy.Any(e => e.isPoison), 60);
				EnemyController hero = Game.ListEnemy.First(e => e.isPoison);
				float hp = hero.currentHpOfEnemy;
				// Stopping from the pause popup and confirming ends the fight, and the next sixty
				// seconds must take no health from the pooled hero.
				s.Do("tap HeaderView.TapControl", "tap PausePopupView.TapToStop", "tap PausePopupView.TapToYes", "wait 60");
				Assert.Equal(PlayMode.Prepair, AppMannager.Mode);
				Assert.Equal(hp, hero.currentHpOfEnemy);
			}
		}

		[Fact]
		public void TheEndingWalksTheDemonLordOutAndUnlocksTheBonusStages() {
			using (Session s = Session.Saved()) {
				StartFight(s);
				WinWithTheSlime(s);
				// The press step picks the GUI button labelled ENDING, which GUI.Button reports
				// through Engine.Pressed; the debug control is turned on first.
				s.Do("tap HeaderController.ControlDebug True", "press ENDING", "tap LevelObjectView.TapToLevel", "tap HeaderView.TapClose", "wait 3");
				Assert.Equal(PlayMode.Ending, AppMannager.Mode);
				RunUntil(s, () => s.Shows("平和の為に封印していた力を解き放ち"), 120);
				// Forty-five more seconds let the ending text finish, after which a tap closes it.
				s.Do("wait 45");
				Assert.Contains(s.Screen(), t => t.Contains("平和の為に封印していた力を解き放ち"));
				Assert.True(PopupController.Instance.Ending.GetComponent<ShowTextEndController>().canTap);
				s.Do("tap ShowTextEndController.TapToClose");
				Assert.Contains(s.Screen(), t => t.Contains("クリア特典の裏ステージです！"));
				s.Do("tap HeaderView.TapClose");
				Assert.Equal(PlayMode.Prepair, AppMannager.Mode);
			}
		}

		[Fact]
		public void PauseFreezesTheFightResumeKeepsTheSpeedAndAbortReturnsTheExplorers() {
			using (Session s = Session.Saved()) {
				LocalStorage.ModeRentUnit = 0;
				LocalStorage.ChangeUnitSearch(1, 1);
				StartFight(s);
				s.Do("tap ButtonSpeed.ChangeSpeed");
				// The speed button doubles timeScale; pausing sets it to 0, resuming brings back 2
				// and aborting resets it to 1.
				Assert.Equal(2f, Time.timeScale);
				s.Do("tap HeaderView.TapControl");
				Assert.Equal(PlayMode.Pause, AppMannager.Mode);
				Assert.Equal(0f, Time.timeScale);
				int at = Game.ListEnemy[0].IndexSpace;
				// Three seconds with timeScale at 0 must leave the first hero's space unchanged.
				s.Do("wait 3");
				Assert.Equal(at, Game.ListEnemy[0].IndexSpace);
				s.Do("tap PausePopupView.TapToRestart");
				Assert.Equal(PlayMode.Fight, AppMannager.Mode);
				Assert.Equal(2f, Time.timeScale);

				s.Do("tap HeaderView.TapControl", "tap PausePopupView.TapToStop", "tap PausePopupView.TapToYes", "wait 1");
				Assert.Equal(PlayMode.Prepair, AppMannager.Mode);
				Assert.Equal(1f, Time.timeScale);
				Assert.Empty(Game.ListEnemy);
				// Room 1's unit was out exploring (UnitSearch 1) and returns to 0 when the fight
				// is aborted.
				Assert.Equal(0, LocalStorage.ListRoomData[0].UnitSearch);
				Assert.Equal(1, LocalStorage.NumberInvalid);
			}
		}

		[Fact]
		public void AFightLeftBeforeAllItsHeroesCameSendsNoneOfThemIntoTheNext() {
			using (Session s = Session.Saved()) {
				// 0.3 seconds after the start, fewer heroes are out than the stage holds.
				s.Do("wait 8", "tap HeaderView.TapControl", "tap StartGamePopupView.TapToYes", "wait 0.3");
				Assert.True(Game.ListEnemy.Count < Game.CountTotalEnemy);
				s.Do("tap HeaderView.TapControl", "tap PausePopupView.TapToStop", "tap PausePopupView.TapToYes", "wait 1");
				s.Do("tap HeaderView.TapControl", "tap StartGamePopupView.TapToYes", "wait 5");
				// The second fight ends up with exactly CountTotalEnemy heroes, with none left
				// over from the first.
				Assert.Equal(Game.CountTotalEnemy, Game.ListEnemy.Count);
			}
		}
	}
}
