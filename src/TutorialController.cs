using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first-play tutorial: a balloon (message), a pointing hand and a tap-anywhere layer over the
/// game. The game itself advances it: every InitPartTutorial call shows part nextPart and moves on
/// by one, so while part P is on screen nextPart is P + 1. The callers' checks "nextPart == N" run
/// while part N - 1 is shown. LocalStorage.CurrentPartTutorial keeps the last checkpoint reached
/// (0, 13, 46, 50) and becomes -1 at the end; a restart resumes at that checkpoint.
///
/// part  shown by (the caller that calls InitPartTutorial)  shows           the player then
///  0  InitTutorial (StartGameController, at start)       START           taps (touch)
///  1  touch                                              GOTO_GACHAR     taps (touch)
///  2  touch                                              GOTO_GACHAR+hand recruit: GoToRecruit (HideMessage)
///  3  PopupAnimation.FinishScale (gacha popup)           hand            draw: GoToUseStone -> ShowSelectUnit
///  4  ShowContinueUnitView.ShowButtonForUse              ADOPT_1+hand    (unit = ListUnitData[1]) choose: GoToChoose
///  5  ShowContinueUnitController.GoToChoose              hand            a room tile: RoomShowController.GoToRoom
///  6  FinishScale (gacha reopens)                        hand            draw
///  7  ShowButtonForUse                                   ADOPT_2+hand    (ListUnitData[4]) choose
///  8  GoToChoose                                         hand            a room tile
///  9  FinishScale (gacha reopens)                        hand            draw
/// 10  ShowButtonForUse                                   ADOPT_3+hand    (ListUnitData[7], to the room under the slime) choose
/// 11  GoToChoose                                         hand            a room tile
/// 12  FinishScale (gacha reopens)                        hand            header close: HeaderController.GoToClose
/// 13  HeaderController.GoToClose          (checkpoint)   WATCHER+hand    the watcher: StartGameController.GoToWatcher
/// 14  StartGameController.GoToWatcher                    hand            header close
/// 15  HeaderController.GoToClose                         FIGHT+hand      fight button: GoToFight (HideHand, HideMessage)
/// 16  FinishScale (start popup)                          hand            yes: ComeOnFight (HideHand); the fight starts
/// 17  EnemyController: enemy 9 at cell 4 of floor 0     ENEMY_B1        waits
/// 18  EnemyController: it reaches floor 1 (guard 18)    OPEN_DOOR+hand  the first door of floor 1: RoomController.GoToRoom
/// 19  RoomController.GoToRoom                            -               waits
/// 20  EnemyController: its blow from cell 1 (guard 20)  CLOSE_DOOR      taps (touch)
/// 21  touch                                              -               waits
/// 22  UnitController: a unit's blow lands (guard 22)    CLOSE_DOOR+hand that unit: UnitController.GoToShowRoom
/// 23  UnitController.GoToShowRoom                        OPEN_AGAIN+hand its door once the enemy has passed: GoToRoom
/// 24  RoomController.GoToRoom                            -               waits
/// 25  UnitController: a unit dies, or EnemyController:  UNIT_DIE        taps (touch)
///     the enemy's 3rd blow away from cell 1 / its death at 3 blows (guard 25)
/// 26  touch                                              -               waits; enemy 9 falls to the next damage (guard 27)
/// 27  EnemyController: an enemy at cell 3 of floor 1    EQUIP_ROPE+hand rope deck: FooterController.GoToDeck0
///     (guard 27), or UnitController: the mole dies
/// 28  FooterController.GoToDeck0                         EQUIP_ROPE+hand a rope spot: AreaTrapController.GoToTrap
/// 29  AreaTrapController.GoToTrap                        USE_SKELETON    taps (touch)
/// 30  touch                                              USE_SKELETON+hand the skeleton's door: GoToRoom
/// 31  RoomController.GoToRoom                            -               waits
/// 32  EnemyController: an enemy at cell 7 of floor 1    -               waits
/// 33  EnemyController: it reaches floor 2                USE_HEALING+hand the slime's door above: GoToRoom
/// 34  RoomController.GoToRoom                            -               waits
/// 35  EnemyController: its 2nd blow on floor 2           EQUIP_SHEILD+hand sword deck: FooterController.GoToDeck3
/// 36  its 3rd blow on floor 2 / GoToDeck3                EQUIP_SHEILD+hand the skeleton's room: AreaEnemyController.GoToTrapEnemy
/// 37  GoToDeck3 / its 3rd blow                           EQUIP_SHEILD+hand (as 36)
/// 38  AreaEnemyController.GoToTrapEnemy (sword)          -               waits for the win
/// 39  FinishScale (result; ShowResultController hid the  -               taps (touch)
///     message and set touchToNext)
/// 40  touch                                              hand            the result: ShowResultController.GoToUnitDie
/// 41  ShowResultController.ShowUnitDie                   BUILD_GRAVE     waits
/// 42  FinishScale (burial notice)                        BUILD_GRAVE     taps (touch)
/// 43  touch                                              BUILD_GRAVE+hand the dead unit: UnitDieController.GoToInter
/// 44  FinishScale (build-grave question)                 hand            yes: UnitDieController.InterUnitEnterGrave
/// 45  UnitDieController.InterUnitEnterGrave              hand            header close: GoToClose -> GoOutFight
/// 46  HeaderController.GoToClose          (checkpoint)   REVIVAL+hand    the grave: TombController.GoToGrave
/// 47  TombController.GoToGrave                           REVIVAL+hand    the grave's unit: UnitTombController.GoToRevival
/// 48  FinishScale (revival question)                     hand            yes: UnitTombController.RevivalUnitDie
/// 49  UnitTombController.RevivalUnitDie                  hand            a room tile: RoomShowController.GoToRoom
/// 50  UnitTombController.SaveUnitRevival  (checkpoint)   SHOW_ROOM+hand  room 1: RoomController.GoToRoom
/// 51  RoomController.GoToRoom                            -               waits
/// 52  FinishScale (room popup)                           SHOW_ROOM+hand  TV: RoomPopupController.GoToTv
/// 53  FinishScale (question)                             hand            yes: HandleLevelTv
/// 54  RoomPopupController.HandleLevelTv                  TRAINNING+hand  train: GoToTrain
/// 55  FinishScale (question)                             hand            yes: HandleTrainUnit
/// 56  RoomPopupController.HandleTrainUnit                -               waits for the training
/// 57  UnitTrainController.HideUnitTrain                  SEARCH+hand     search: GoToSearch
/// 58  FinishScale (question)                             hand            yes: HanldeUnitSearch
/// 59  RoomPopupController.HanldeUnitSearch               END             the end: IsTutorial false, CurrentPartTutorial -1;
///                                                                        finishTutorial hides it after 3 s (a popup sooner)
/// </summary>
public class TutorialController : MonoBehaviour
{
	/// <summary>
	/// True from InitTutorial to the last part. A player who finished it never calls InitTutorial,
	/// so it stays false.
	/// </summary>
	public static bool IsTutorial;

	public Text message;
	public GameObject hand;
	public GameObject ImgHow;

	public int nextPart;
	/// <summary>
	/// While true, a tap on the tutorial (TapToNext) goes to the next part.
	/// </summary>
	public bool touchToNext;
	/// <summary>
	/// Runs after the last part; the popups stop it and hide the tutorial themselves.
	/// </summary>
	public Coroutine finishTutorial;

	/// <summary>
	/// Parts a restart can begin with, from the home screen.
	/// </summary>
	static readonly int[] ListPartSave = { 13, 46, 50 };

	class TutorialPart
	{
		public string Message;
		public bool Hand;
		public bool Touch;

		public TutorialPart(string message, bool hand, bool touch)
		{
			Message = message;
			Hand = hand;
			Touch = touch;
		}
	}

	static readonly TutorialPart[] ListPart = {
		new TutorialPart(MessageData.TEXT_TR_START, false, true),
		new TutorialPart(MessageData.TEXT_TR_GOTO_GACHAR, false, true),
		new TutorialPart(MessageData.TEXT_TR_GOTO_GACHAR, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_ADOPT_1, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_ADOPT_2, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_ADOPT_3, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_WATCHER, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_FIGHT, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_ENEMY_B1, false, false),
		new TutorialPart(MessageData.TEXT_TR_OPEN_DOOR, true, false),
		new TutorialPart(null, false, false),
		new TutorialPart(MessageData.TEXT_TR_CLOSE_DOOR, false, true),
		new TutorialPart(null, false, false),
		new TutorialPart(MessageData.TEXT_TR_CLOSE_DOOR, true, false),
		new TutorialPart(MessageData.TEXT_TR_OPEN_AGAIN, true, false),
		new TutorialPart(null, false, false),
		new TutorialPart(MessageData.TEXT_TR_UNIT_DIE, false, true),
		new TutorialPart(null, false, false),
		new TutorialPart(MessageData.TEXT_TR_EQUIP_ROPE, true, false),
		new TutorialPart(MessageData.TEXT_TR_EQUIP_ROPE, true, false),
		new TutorialPart(MessageData.TEXT_TR_USE_SKELETON, false, true),
		new TutorialPart(MessageData.TEXT_TR_USE_SKELETON, true, false),
		new TutorialPart(null, false, false),
		new TutorialPart(null, false, false),
		new TutorialPart(MessageData.TEXT_TR_USE_HEALING, true, false),
		new TutorialPart(null, false, false),
		new TutorialPart(MessageData.TEXT_TR_EQUIP_SHEILD, true, false),
		new TutorialPart(MessageData.TEXT_TR_EQUIP_SHEILD, true, false),
		new TutorialPart(MessageData.TEXT_TR_EQUIP_SHEILD, true, false),
		new TutorialPart(null, false, false),
		new TutorialPart(null, false, true),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_BUILD_GRAVE, false, false),
		new TutorialPart(MessageData.TEXT_TR_BUILD_GRAVE, false, true),
		new TutorialPart(MessageData.TEXT_TR_BUILD_GRAVE, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_REVIVAL, true, false),
		new TutorialPart(MessageData.TEXT_TR_REVIVAL, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_SHOW_ROOM, true, false),
		new TutorialPart(null, false, false),
		new TutorialPart(MessageData.TEXT_TR_SHOW_ROOM, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_TRAINNING, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(null, false, false),
		new TutorialPart(MessageData.TEXT_TR_SEARCH, true, false),
		new TutorialPart(null, true, false),
		new TutorialPart(MessageData.TEXT_TR_END, false, false)
	};

	/// <summary>
	/// Starts, or after a restart resumes, at the saved checkpoint. The header has already shown
	/// the first enemy by then, so it is shown again for the tutorial fight.
	/// </summary>
	public void InitTutorial()
	{
		IsTutorial = true;
		nextPart = LocalStorage.CurrentPartTutorial;
		Singleton<PopupController>.Instance.ShowEnemyFirst();
		InitPartTutorial();
	}

	public void InitPartTutorial()
	{
		TutorialPart part = ListPart[nextPart];
		gameObject.SetActive(true);
		if (part.Message != null) {
			message.text = part.Message;
			message.gameObject.SetActive(true);
		} else {
			HideMessage();
		}
		hand.SetActive(part.Hand);
		touchToNext = part.Touch;

		if (System.Array.IndexOf(ListPartSave, nextPart) >= 0) {
			LocalStorage.CurrentPartTutorial = nextPart;
		}
		// The last part ends the tutorial at once, so a restart does not run it again.
		if (nextPart == ListPart.Length - 1) {
			IsTutorial = false;
			LocalStorage.CurrentPartTutorial = -1;
			finishTutorial = StartCoroutine(FinishTutorial());
		}
		nextPart++;
	}

	IEnumerator FinishTutorial()
	{
		yield return new WaitForSeconds(3f);
		gameObject.SetActive(false);
	}

	public void HideMessage()
	{
		message.gameObject.SetActive(false);
	}

	public void HideHand()
	{
		hand.SetActive(false);
	}

	/// <summary>
	/// The tap on the tutorial layer. It closes the how-to image opened from the settings, or goes
	/// to the next part while touchToNext is set.
	/// </summary>
	public void TapToNext()
	{
		if (ImgHow.activeSelf) {
			ImgHow.SetActive(false);
			if (!IsTutorial) {
				gameObject.SetActive(false);
			}
			return;
		}
		if (touchToNext) {
			touchToNext = false;
			InitPartTutorial();
		}
	}
}
