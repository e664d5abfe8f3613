using System.Linq;
using Xunit;

namespace Game.Tests {

	/// <summary>The tutorial (TutorialController's part table), walked as a new player does.</summary>
	public class TutorialTests {
		static TutorialController Tutorial { get { return PopupController.Instance.tutorial; } }

		/// <summary>
		/// Each step: the part the tutorial must show next, then the player's tap there. The
		/// popups' clip events and the fight's contacts come from the engine and the host.
		/// </summary>
		static readonly string[] NewGameToFight = {
			"0 TutorialController.TapToNext", "1 TutorialController.TapToNext", "2 StartGameView.TapToRecruit",
			// The three draws: mole to room 2, goblin to room 3, skeleton to room 4 under the slime.
			"3 SelectUnitView.TapToUseStone", "4 ShowContinueUnitView.TapToChooseCb", "5 RoomShowView#1.TapToRoom",
			"6 SelectUnitView.TapToUseStone", "7 ShowContinueUnitView.TapToChooseCb", "8 RoomShowView#2.TapToRoom",
			"9 SelectUnitView.TapToUseStone", "10 ShowContinueUnitView.TapToChooseCb", "11 RoomShowView#3.TapToRoom",
			"12 HeaderView.TapClose", "13 StartGameView.TapToWatcher", "14 HeaderView.TapClose", "15 HeaderView.TapControl",
			"16 StartGamePopupView.TapToYes",
			// The thief comes down to floor 1: the goblin at its first door, back in, then the mole.
			"18 RoomView#2.TapToRoom", "20 TutorialController.TapToNext", "22 UnitView.TapToShowRoom", "23 RoomView#1.TapToRoom",
			"25 TutorialController.TapToNext", "27 FooterView.TapDeck0Cb", "28 AreaTrapView.TapToRopeCb",
			"29 TutorialController.TapToNext", "30 RoomView#3.TapToRoom", "33 RoomView#0.TapToRoom",
			"35 FooterView.TapDeck3Cb", "36 AreaEnemyView.TapToTrapEnemyCb",
			// The win, the result and the grave of the mole.
			"39 TutorialController.TapToNext", "40 ShowResultController.GoToUnitDie", "42 TutorialController.TapToNext",
			"43 UnitDieView.TapToUnitDie", "44 NotificationPopupView.TapToYesCb", "45 HeaderView.TapClose", "46 -"
		};

		static readonly string[] CheckpointToEnd = {
			"46 TombView.TapToTomb", "47 UnitTombView.TapToUnitTomb", "48 NotificationPopupView.TapToYesCb", "49 RoomShowView#1.TapToRoom",
			"50 RoomView#0.TapToRoom", "52 RoomPopupView.TapToTvCb", "53 NotificationPopupView.TapToYesCb",
			"54 RoomPopupView.TapToTrainCb", "55 NotificationPopupView.TapToYesCb", "57 RoomPopupView.TapToSearchCb",
			"58 NotificationPopupView.TapToYesCb", "59 -"
		};

		static void Walk(Session s, string[] steps) {
			foreach (string step in steps) {
				string[] words = step.Split(' ');
				int part = int.Parse(words[0]);
				Assert.True(s.WaitUntil(() => Tutorial.nextPart == part + 1), "part " + part + " not shown (next " + Tutorial.nextPart + ")");
				if (part == 25) {
					// The mole's death shows part 27 only if no attacker is still to step onto cell 3.
					s.WaitUntil(() => StartGameController.Instance.ListEnemy.Any(e => e.CurrentStair == 1 && e.IndexSpace == 3 && e.isStopMove), 5);
				}
				if (words[1] != "-") {
					s.Do("tap " + words[1]);
				}
			}
		}

		[Fact]
		public void ANewGameWalksTheTutorialThroughItsFightToTheEndResumingAtACheckpoint() {
			Session s = new Session();
			try {
				UnityEngine.Random.InitState(2);
				s.NewGame();
				Assert.True(TutorialController.IsTutorial);
				Walk(s, NewGameToFight);
				Assert.Equal(46, LocalStorage.CurrentPartTutorial);
				Assert.Contains(LocalStorage.ListGraveData, g => g.UnitNewName.StartsWith("オオモグラ"));

				s = new Session(s);
				s.Do("wait 8");
				Walk(s, CheckpointToEnd);
				Assert.False(TutorialController.IsTutorial);
				Assert.Equal(-1, LocalStorage.CurrentPartTutorial);
				Assert.Contains(LocalStorage.ListRoomData, r => r.UnitNewName.StartsWith("オオモグラ"));
				Assert.Equal(1, LocalStorage.ListRoomData[0].UnitSearch);

				s = new Session(s);
				s.Do("wait 8");
				Assert.False(TutorialController.IsTutorial);
				Assert.False(PopupController.Instance.tutorial.gameObject.activeSelf);
			} finally {
				s.Dispose();
			}
		}
	}
}
