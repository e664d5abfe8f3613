using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Global game state shared by the home screen, the popups and the battle.
/// </summary>
public class AppMannager : Singleton<AppMannager> {
	#region Static
	// None until StartGameController.ShowHeaderAndFooter sets Prepair; footer taps are ignored
	// while it is None.
	public static PlayMode Mode = PlayMode.None;
	public static GachaMode ModeGaCha = GachaMode.Normal;
	// The highest UnitLevel of InputLevelUnitData.json.
	public static int MaxLevelUnit = 99;
	// Rooms holding a rented friend unit during a battle, as zero-based room indexes.
	public static List<int> ListRoomBorrow = new List<int>();
	// Scout rewards, one slot per room index 0..11.
	public static int[] StoreCoinSearch = new int[12];
	public static int[] StoreStoneSearch = new int[12];
	#endregion

	#region Public Variables
	public AdsManager adsManager;
	public GoogleConnect googleConnect;

	// Id of the open main popup, 0 when none.
	public int CurrentMainPopup;
	// Enemies being pushed back right now; everything waits while it is above 0.
	public int NumberDrawbacking;
	public List<UnitDieData> ListUnitDieData = new List<UnitDieData>();
	// -1 when no fallen unit is waiting for a grave.
	public int IndexUnitDie = -1;
	public bool IsReplace;
	public bool IsSelectUnit;
	// Server id of the chosen friend unit, 0 when none.
	public int IsSelectUnitFriend;
	public int IdToLockUnit;
	public int CurrentSaleID;
	public int WaitSaleID;
	public bool NotificationShow;
	public bool CurrentRoomShow;
	public bool CurrentLevelShow;
	public bool IsShowBuyStonePopup;
	public int numberUnitNotYetGoToGrave;
	public int numberTicketUsed;
	public bool IsFirstClearScene;
	public bool IsEnemyTouchBoss;
	public bool IsDebugPet;
	public bool IsDebugEnding;

	// The 16 out-of-room trap slots, in TrapOutRoomID order 1..16.
	public List<TrapOutRoomData> ListTrapOutRoomData = new List<TrapOutRoomData>();
	#endregion

	#region MonoBehaviour Functions
	/// <summary>
	/// Loads the 12 rooms and the graves (seeding them on a first start) before any Start runs,
	/// so the loading tween's completion finds them.
	/// </summary>
	void Awake() {
		base.Awake();
		LocalStorage.LoadDataWhenStart();
	}
	#endregion

	#region Unit Name
	// A unit's UnitNewName is stored as "name+damage+hp".
	public static string GetUnitCurrentName(string unitNewName) {
		return unitNewName.Split('+')[0];
	}

	public static int GetUnitDamage(string unitNewName) {
		return int.Parse(unitNewName.Split('+')[1]);
	}

	public static int GetUnitHp(string unitNewName) {
		return int.Parse(unitNewName.Split('+')[2]);
	}
	#endregion

	public static void LogFunction(string message) {
		Debug.Log(message);
	}

	public bool IsExistInListRoomBorrow(int roomID) {
		return ListRoomBorrow.Contains(roomID);
	}

	#region Trap Out Room
	/// <summary>
	/// Rebuilds the table from fresh copies of the template, so every slot starts empty.
	/// </summary>
	public void ResetListTrapOutRoom() {
		ListTrapOutRoomData = new List<TrapOutRoomData>();
		for (int i = 0; i < InputTrapOutRoomData.ListTrapOutRoomDataFirst.Count; i++) {
			ListTrapOutRoomData.Add(InputTrapOutRoomData.ListTrapOutRoomDataFirst[i].Clone());
		}
	}

	public TrapOutRoomData GetTrapOutRoomById(int id) {
		for (int i = 0; i < ListTrapOutRoomData.Count; i++) {
			if (ListTrapOutRoomData[i].TrapOutRoomID == id) {
				return ListTrapOutRoomData[i];
			}
		}
		return null;
	}

	public void ChangeTrapRope(int outRoomID, bool value) {
		GetTrapOutRoomById(outRoomID).AddTrapRope(value);
	}

	public void ChangeTrapWall(int outRoomID, bool value) {
		GetTrapOutRoomById(outRoomID).AddTrapWall(value);
	}

	public void ChangeAllTrapOutRoom(int trapOutRoomID, bool useTrapRope, bool useTrapBat, bool useTrapWall, bool useTrapDevil) {
		GetTrapOutRoomById(trapOutRoomID).ChangeTrapOutRoom(useTrapRope, useTrapBat, useTrapWall, useTrapDevil);
	}
	#endregion
}
