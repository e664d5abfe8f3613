/*
 * Runs the end-of-battle result screen. It pays out and records rewards, moves the stage position
 * on after a win, then steps through returning search units and dead units as the player taps.
 * InitShowResultGame is the entry point: it resets the totals, fetches the stage's clear data and
 * calls ShowAnimationResult, which applies the win or loss payout and sets indexTap to 1. From
 * there indexTap drives the taps. GoToUnitDie leads from state 1 to ShowUnitSearch, and from state
 * 4 to ShowUnitDie, which ends the sequence and clears the borrowed-room list. Rewards are written
 * into LocalStorage as they are computed, while TotalCoin, TotalStone and TotalExp only feed the
 * numbers shown.
 */
using UnityEngine;

[RequireComponent(typeof(ShowResultView))]
public class ShowResultController : MonoBehaviour
{
	public ShowResultView View;
	public PopupAnimation ResultAnimation;
	/// <summary>
	/// Top-left slot of the 3-column room grid. Room index i sits at START_POS + ((i % 3) *
	/// X_DISTANCE, (i / 3) * Y_DISTANCE), so index 4 lands at (0, 3).
	/// </summary>
	public Vector2 START_POS = new Vector2(-137f, 160f);
	const float X_DISTANCE = 137f;
	const float Y_DISTANCE = -157f;

	public GameObject UnitDieParent;
	public GameObject UnitDiePrefab;

	public GameObject UnitSearchParent;
	public GameObject UnitSearchPrefab;

	int TotalCoin = 0;
	int TotalStone = 0;
	int TotalExp = 0;
	UnitData TempUnit = null;
	public bool IsYouWin;
	/// <summary>
	/// Tap-sequence state. It is 1 after the result popup, 2 while search units are laid out, 3
	/// once any search unit returned, 4 when the next tap may show dead units, and 0 before the
	/// result and after ShowUnitDie.
	/// </summary>
	int indexTap = 0;
	/// <summary>
	/// Set on a loss only when it is the first loss recorded at the furthest scene and stage;
	/// ShowUnitSearch reads it to decide whether search stones are paid.
	/// </summary>
	bool isLoseFirst = false;
	ClearStageData ClearData;

	public void InitShowResultGame(bool isResult)
	{		
		this.gameObject.SetActive(true);
		indexTap = 0;
		IsYouWin = isResult; 
		AppMannager.Mode = PlayMode.Result;
		Singleton<PopupController> .Instance.HeaderGame.changeSpeed.InitButtonSpeed (3);

		if (AppMannager.Mode == PlayMode.Result) {
			Singleton<SoundManager>.Instance.StopBGM ();
			if (IsYouWin)
				Singleton<SoundManager>.Instance.PlaySE ("gameclear");
			else {
				if (LocalStorage.SceneCurrent == LocalStorage.SceneMax && LocalStorage.StageCurrent == LocalStorage.StageMax) {
					// Packs the position into one key, e.g. stage 2 scene 3 gives 23. Losing again
					// at the same furthest position finds the same key in TimeLoseFirst and is not
					// counted as a first loss.
					int tempTime = LocalStorage.SceneCurrent + LocalStorage.StageCurrent * 10;
					if (LocalStorage.TimeLoseFirst != tempTime) {
						LocalStorage.TimeLoseFirst = tempTime;
						isLoseFirst = true;
					} else 
						isLoseFirst = false;
				}else
					isLoseFirst = false;
				
				Singleton<SoundManager>.Instance.PlaySE ("gameover");
			}
		}

		Singleton<PopupController> .Instance.HeaderGame.ShowControlBtn (false);
		Singleton<PopupController> .Instance.HeaderGame.ShowCloseBtn (false);
		Singleton<StartGameController>.Instance.HideAllAreaTrapRope ();
		Singleton<StartGameController>.Instance.HideAllAreaTrapEnemy ();
		// RentUnit walks ListRoomBorrow, which ShowUnitDie clears once the result is through with it.
		RentUnit (IsYouWin);
		LocalStorage.StatusRentUnit = 0;

		// ListRoomBorrow holds indexes into ListRoom; each borrowed room is refreshed after its
		// rental result has been sent.
		foreach (int id in AppMannager.ListRoomBorrow) {
			Singleton<StartGameController>.Instance.ListRoom [id].GetDetailRoom (true);
			Singleton<StartGameController>.Instance.ListRoom [id].SetViewRoom ();
		}
		Singleton<PopupController> .Instance.FooterGame.View.ResetImage ();
		TotalCoin = 0;
		TotalStone = 0;
		TotalExp = 0;
		CoinSearch = 0;
		StoneSearch = 0;
		// The stage is capped at 8, so stages 9 to 16 reuse stage 8's clear data. It is read
		// before ShowAnimationResult advances the position.
		ClearData = Singleton<LoadJsonGameData>.Instance.GetStageClear (LocalStorage.StageCurrent < 8 ? LocalStorage.StageCurrent : 8, LocalStorage.SceneCurrent);

		if (TutorialController.IsTutorial) {
			Singleton<PopupController>.Instance.tutorial.HideMessage ();
			Singleton<PopupController>.Instance.tutorial.touchToNext = true;
		}
		ShowAnimationResult ();
		Singleton<AppMannager>.Instance.googleConnect.AddScore1 ();
	}

	public void ShowAnimationResult(){
		ResultAnimation.gameObject.SetActive (true);
		ResultAnimation.StartPopupAnimation ();

		if (IsYouWin) {
			LocalStorage.NumberInvalid--;
			LocalStorage.NumberWinAll++;
			View.SetNotificationImg(Singleton<ResourcesManager>.Instance.ResultList.Win);
			// Only a win at the furthest unlocked position counts as a first clear. It advances
			// the maximum, pays full rewards and sets IsFirstClearScene for ShowUnitSearch; other
			// wins get the reduced PresentWinLast payout.
			if (LocalStorage.StageCurrent == LocalStorage.StageMax && LocalStorage.SceneCurrent == LocalStorage.SceneMax) {
				if(TutorialController.IsTutorial == false)
					LocalStorage.ShareTwitter = 1;
				if (LocalStorage.StageMax > 8)
					LocalStorage.NumberWin++;

				if(TutorialController.IsTutorial == false)
					ChangeSceneStageMax ();
				Singleton<AppMannager>.Instance.IsFirstClearScene = true;
				PresentWinFirst ();
			}else {
				Singleton<AppMannager>.Instance.IsFirstClearScene = false;
				PresentWinLast(); 
			}
			// Advanced last, so the payouts above used the scene just played; in the tutorial
			// neither position moves.
			if(TutorialController.IsTutorial == false)
				ChangeSceneStageCurrent ();
		} else {
			View.SetNotificationImg (Singleton<ResourcesManager>.Instance.ResultList.Lose);
			LocalStorage.NumberLose++;
			LocalStorage.NumberInvalid--;
			Singleton<AppMannager>.Instance.IsFirstClearScene = false;
		}

		SetAllNumberResult ();
		Singleton<PopupController>.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.LevelPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, 
			string.Empty, null, null, null, false, false, false, 20, 1.3f);
		// Arms the first tap, so GoToUnitDie now leads to ShowUnitSearch.
		indexTap = 1;
	}

	/// <summary>
	/// Reports the battle result to the server once for each borrowed room's unit, keyed by its
	/// UnitIDOnServer.
	/// </summary>
	void RentUnit(bool status_battle){
		foreach (int id in AppMannager.ListRoomBorrow) {  
			RoomData room =	Singleton<StartGameController>.Instance.ListRoom[id].currentRoom;
			int unitId = room.UnitIDOnServer;
			Singleton<APINetwork>.Instance.RentUnit (unitId, status_battle);
		}
	}

	//============ CHANGE STAGE

	public void ChangeSceneStageCurrent(){
		// Steps one scene forward, with scenes 1 to 8 within a stage, so stage 3 scene 8 becomes
		// stage 4 scene 1. At stage 16 scene 8 it stays put, and a stage above 16 is never
		// changed.
		if (LocalStorage.StageCurrent <= 16) {
			if (LocalStorage.SceneCurrent < 8)
				LocalStorage.SceneCurrent++;
			else {
				if (LocalStorage.StageCurrent == 16)
					return;
				LocalStorage.StageCurrent++;
				LocalStorage.SceneCurrent = 1;
			}
		}
	}

	/// <summary>
	/// Same stepping as ChangeSceneStageCurrent, applied to the furthest position reached.
	/// </summary>
	public void ChangeSceneStageMax(){
		if (LocalStorage.StageMax <= 16) {
			if (LocalStorage.SceneMax < 8)
				LocalStorage.SceneMax++;
			else {
				if (LocalStorage.StageMax == 16)
					return;
				LocalStorage.StageMax++;
				LocalStorage.SceneMax = 1;
			}
		}
	}

	//============ PRESENT 
	public void PresentWinFirst(){
		// Full payout: clear coins plus the first-clear bonus, plus the boss bonus unless
		// IsEnemyTouchBoss is set.
		TotalCoin += ClearData.CoinClear;
		TotalCoin += ClearData.FirstClear;
		if(Singleton<AppMannager>.Instance.IsEnemyTouchBoss == false)
			TotalCoin += ClearData.CoinBoss;
		LocalStorage.CoinMoney += TotalCoin;
		TotalExp = ClearData.Experience;
		AddExpUnitWin (TotalExp);
		LocalStorage.TicketMoney += ClearData.Ticket;

		// Stones equal the stage number, tripled on scene 8: stage 4 scene 8 gives 12, stage 4
		// scene 5 gives 4.
		TotalStone += (LocalStorage.SceneCurrent == 8 ? LocalStorage.StageCurrent*3 : LocalStorage.StageCurrent); 
		LocalStorage.StoneMoney += TotalStone;
	}

	public void PresentWinLast(){
		TotalCoin += ClearData.CoinClear;
		if(Singleton<AppMannager>.Instance.IsEnemyTouchBoss == false)
			TotalCoin += ClearData.CoinBoss;
		// Repeat clears pay 30% with integer division and a floor of 1: 25 coins give 750 / 100 =
		// 7, while 3 coins give 0 and become 1.
		TotalCoin = (TotalCoin*30/100 >= 1) ? TotalCoin*30/100 : 1;
		LocalStorage.CoinMoney += TotalCoin;
		TotalExp = (ClearData.Experience*30/100 >= 1) ? ClearData.Experience*30/100 : 1;
		AddExpUnitWin (TotalExp);
		// The floor also applies here, so at least one ticket is added even when ClearData.Ticket
		// is 0.
		LocalStorage.TicketMoney += (ClearData.Ticket*30/100 >= 1) ? ClearData.Ticket*30/100 : 1;
	}

	/// <summary>
	/// Each of the 12 rooms gets experience only if its unit is present (UnitID not 0), not
	/// borrowed and not out searching (UnitSearch not 1). The unit is then saved to the server. The
	/// amount added is TotalExp, which both callers set just before to the value they pass.
	/// </summary>
	public void AddExpUnitWin(int exp){

		for (int i = 0; i < 12; i++) {
			if (Singleton<AppMannager>.Instance.IsExistInListRoomBorrow (i) == false) {
				if (LocalStorage.ListRoomData [i].UnitID != 0 && LocalStorage.ListRoomData [i].UnitSearch != 1) {
					// ChangeUnitExpInRoom takes a 1-based room number, while ListRoomData and
					// IsExistInListRoomBorrow use the 0-based index.
					LocalStorage.ChangeUnitExpInRoom (i + 1, TotalExp);
					Singleton<APINetwork>.Instance.SaveUnit (LocalStorage.ListRoomData [i], 1, LocalStorage.ListRoomData [i].UnitIDOnServer);
				}
			}
		}
	}

	/// <summary>
	/// Called at the end of ShowUnitSearch, after IsFirstClearScene has decided the search payout.
	/// </summary>
	public void ResetWinFirst(){
		Singleton<AppMannager>.Instance.IsFirstClearScene = false;
		Singleton<AppMannager>.Instance.IsEnemyTouchBoss = false;
	}

	public void SetAllNumberResult(){
		Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame();
		View.SetExpNumber (TotalExp);
		View.SetCoinNumber (TotalCoin);
		View.SetStoneNumber (TotalStone);
	}

	//============================ UNIT SEARCH
	int CoinSearch = 0;
	int StoneSearch = 0;

	/// <summary>
	/// Rooms marked 2 by an earlier result are reset to 0. Each room marked 1 has its map unit
	/// recycled and its search rewards computed. It is then marked 2, and a returning-unit view is
	/// spawned at its grid slot.
	/// </summary>
	public void ShowUnitSearch(){
		int unitId = 0;
		int unitLevel = 0;
		int unitSkillLevel = 0;

		//======= Hide Level Show
		Singleton<PopupController> .Instance.LevelShow.HideAllLevelShow();
		Singleton<PopupController> .Instance.LevelShow.CloseLevelPopup();
		LocalStorage.DeleteUnitLevelUp ();
		Singleton<AppMannager> .Instance.CurrentLevelShow = false;

		Singleton<PopupController> .Instance.NotificationPopup.InitNotificationPopupNoButton ("探索に出かけていた魔物が帰還しました", 20, 455f, 1.3f);

		for (int i = 0; i < 12; i ++) {
			if (LocalStorage.ListRoomData [i].UnitSearch == 2) {
				LocalStorage.ChangeUnitSearch (i + 1, 0);
				LocalStorage.LoadDataFromLocalStorageToStartGame ();
			} else if (LocalStorage.ListRoomData [i].UnitSearch == 1) {
				foreach (var item in Singleton<StartGameController>.Instance.ListUnit) {
					// Unit RoomID is 1-based, hence the - 1 to match the 0-based room index i.
					if (item != null && item.RoomID - 1 == i) {
						item.Recycle ();
						break;
					}
				}
				Singleton<SoundManager>.Instance.PlaySE("run");
				unitId = LocalStorage.ListRoomData [i].UnitID;
				unitLevel = LocalStorage.ListRoomData [i].UnitLevel;
				unitSkillLevel = LocalStorage.ListRoomData [i].UnitLevelSkill;
				indexTap = 3;
				// Stored search rewards for this room; without a first clear they are cut to 30%
				// with a floor of 1, e.g. 10 coins become 3.
				CoinSearch = AppMannager.StoreCoinSearch[i];
				StoneSearch = AppMannager.StoreStoneSearch[i];
				if(Singleton<AppMannager>.Instance.IsFirstClearScene == false){
					CoinSearch = (CoinSearch*30 / 100 >= 1) ? CoinSearch*30 / 100 : 1;
					StoneSearch = (StoneSearch*30 / 100 >= 1) ? StoneSearch*30 / 100 : 1;
				}

				// Stones are paid only at the furthest position, and only after a win or a first
				// loss there. A win has already moved the position on, so it counts only as a
				// first clear.
				if((IsYouWin && Singleton<AppMannager>.Instance.IsFirstClearScene == false) || (IsYouWin == false&& !isLoseFirst))
					StoneSearch = 0;

				TotalStone += StoneSearch;
				LocalStorage.ChangeUnitSearch (i + 1, 2);
				LocalStorage.LoadDataFromLocalStorageToStartGame ();
				Singleton<StartGameController>.Instance.ShowAgainOneRoomObject(i,false);
				// Room index 7 sits in column 1, row 2, at START_POS + (137, -314) = (0, -154).
				Vector2 startPosUnitSearch = START_POS + new Vector2 ((i % 3) * X_DISTANCE, (i / 3) * Y_DISTANCE);
				UnitSearchController unit = CreateUnitSearchController (UnitSearchParent.GetComponent<RectTransform>());
				unit.InitUnitSearch (startPosUnitSearch, unitId, unitLevel, unitSkillLevel, CoinSearch, StoneSearch);
				Singleton<StartGameController>.Instance.ListUnitSearch.Add (unit);
				LocalStorage.StoneMoney += StoneSearch;
				SetAllNumberResult ();
			}
		}
			
		// If a search unit came back, the next tap is accepted only after a 1-second tween sets
		// indexTap to 4. If none did, indexTap is still 2 and the dead units are shown at once.
		if (indexTap == 3) {
			LeanTween.value (gameObject, 0f, 1f, 1f).setOnComplete (() => {
				indexTap = 4;
			});
		}else if(indexTap == 2){
			indexTap = 0;
			Singleton<SoundManager>.Instance.PlaySE("tap_1");
			ShowUnitDie ();
		}

		ResetWinFirst ();		
	}

	/// <summary>
	/// Tap handler: state 1 goes to the search step and state 4 to the dead-unit step. Other
	/// states, including 3 during the one-second wait, ignore the tap.
	/// </summary>
	public void GoToUnitDie(){
		if (indexTap == 1) {
			indexTap = 2;
			ShowUnitSearch ();
		}else if(indexTap == 4){
			indexTap = 0;
			Singleton<SoundManager>.Instance.PlaySE("tap_1");
			ShowUnitDie ();
		}
	}

	public UnitSearchController CreateUnitSearchController(Transform parent)
	{
		GameObject g = UnitSearchPrefab.Spawn (parent);
		g.transform.localScale = Vector3.one;
		return g.GetComponent<UnitSearchController> ();
	}

	/// <summary>
	/// Last step of the sequence. It restores the header buttons, hides the result animation,
	/// removes search views and clears the stored dead-unit list. It then spawns a tap-to-bury view
	/// for each dead unit outside a borrowed room, or shows the banner ad when there are none.
	/// </summary>
	public void ShowUnitDie(){		
		Singleton<PopupController> .Instance.NotificationPopup.CloseNotificationPopup ();
		Singleton<PopupController> .Instance.HeaderGame.ShowControlBtn (true);
		Singleton<PopupController> .Instance.HeaderGame.ShowCloseBtn (true);
		ResultAnimation.gameObject.SetActive (false);
		Singleton<StartGameController>.Instance.RecycleUnitSearch ();
		LocalStorage.ListUnitDieData.Clear ();
		LocalStorage.SaveUnitDieToLocalStorage ();

		// For each entry, removes the first later entry with the same RoomID; e.g. rooms [2, 5, 2]
		// become [2, 5].
		for(int j = 0; j < Singleton<AppMannager> .Instance.ListUnitDieData.Count - 1;j++){
			for(int i = j + 1; i < Singleton<AppMannager> .Instance.ListUnitDieData.Count; i++){
				if (Singleton<AppMannager> .Instance.ListUnitDieData [j].RoomID == Singleton<AppMannager> .Instance.ListUnitDieData [i].RoomID)  {
					Singleton<AppMannager> .Instance.ListUnitDieData.RemoveAt (i);
					break;
				}
			}
		}
		int unitDieCount = Singleton<AppMannager> .Instance.ListUnitDieData.Count;
		// This count includes dead units in borrowed rooms, though no view is spawned for them
		// below.
		Singleton<AppMannager> .Instance.numberUnitNotYetGoToGrave = unitDieCount;
		if (Singleton<AppMannager> .Instance.ListUnitDieData.Count > 0) {
			Singleton<PopupController> .Instance.NotificationPopup.InitNotificationPopupNoButton("死んだ魔物をタップで墓に埋葬できます\n埋葬した魔物はルビー消費で復活が可能", 19, 360f, 1.3f);

			for (int i = 0; i < unitDieCount; i ++) {
				
				if (Singleton<AppMannager> .Instance.IsExistInListRoomBorrow (Singleton<AppMannager> .Instance.ListUnitDieData [i].RoomID - 1) == false) {
					int index =	Singleton<AppMannager> .Instance.ListUnitDieData [i].RoomID - 1;
					Vector3 startPosUnitDie = START_POS + new Vector2 ((index % 3) * X_DISTANCE, (index / 3) * Y_DISTANCE);
					UnitDieController controller = CreateNewUnitDieController (UnitDieParent.GetComponent<RectTransform>());
					// i is the position in ListUnitDieData, not the room index.
					controller.InitUnitDie (Singleton<AppMannager> .Instance.ListUnitDieData [i], startPosUnitDie, i);
					Singleton<StartGameController>.Instance.ListUnitDie.Add (controller);
				}
			}

			if (TutorialController.IsTutorial) {
				Singleton<PopupController>.Instance.tutorial.InitPartTutorial ();
			}

		}else Singleton<AppMannager>.Instance.adsManager.AdsBanner.Show ();
		// The borrowed rooms (0-based indexes) are kept until here for the checks above.
		AppMannager.ListRoomBorrow.Clear();
	}

	public UnitDieController CreateNewUnitDieController(Transform parent)
	{
		GameObject g = UnitDiePrefab.Spawn (parent);
		g.transform.localScale = Vector3.one;
		return g.GetComponent<UnitDieController> ();
	}

	public void CloseResultPopup(){
		this.gameObject.SetActive (false);
	}
}
