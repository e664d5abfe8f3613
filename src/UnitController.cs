/*
 * Runs one unit placed in a room during play. InitUnitObject (or InitUnitZombieFake) reads the
 * room's stored data, derives the floor slot, damage, defence and satisfaction-based HP, and
 * registers the unit on StartGameController's floor grid. Each frame, Update polls that shared
 * grid (ListFloor, ListEnemy) to fire ranged shots, request melee turns through callBack, trigger
 * per-UnitID skills and heal over time, while LeanTween timers reset the cooldown flags those
 * checks read. Tapping the unit (GoToShowRoom) takes it off the grid and into its room, where bed
 * healing runs until HP is full. HanldeUnitWhileAttack applies incoming damage and, at zero HP,
 * stores the death, clears skills and returns the object to the pool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// UnitView is required because nearly every method reads or drives View: position, facing, icon
/// and HP slider.
/// </summary>
[RequireComponent(typeof(UnitView))]
public class UnitController : MonoBehaviour {

	#region NGUI BASE
	public UnitView View;
	public UnitOntrigger unitOntrigger;
	#endregion

	#region GameObject
	private GameObject AttackComponent;
	public GameObject AttackPrefab;
	public GameObject RetryPrefab;
	public GameObject TrapSnow;
	/// <summary>
	/// Holds the TrapSnow from the last spawn in SkillUnit13; when both sides spawn, it refers to
	/// the second one.
	/// </summary>
	public TrapSnow trapsnow;
	#endregion

	#region RoomData
	/// <summary>
	/// Zero-based room index. InitIndexSpace maps it to CurrentStair and IndexSpace, and IndexRoom
	/// / 3 picks the facing.
	/// </summary>
	public int IndexRoom;
	public RoomData currentRoomData;
	/// <summary>
	/// Used as a one-based index: this room's own entries are read at RoomID - 1 (ListRoomData,
	/// ListRoom, ListAreaRoom).
	/// </summary>
	public int RoomID;
	public UnitData TempUnitData;
	public int UnitID;
	public int UnitLevel;
	public int UnitExp;
	public int UnitRank;
	public int UnitSize;
	public int UnitLevelSkill;
	public string UnitNewName;
	public float DamageOfUnit;
	public float HpOfUnit;
	public float CurrentHpOfUnit;
	/// <summary>
	/// The looked-up rate divided by 100, used as the fraction of damage removed in
	/// HandleDamageEnemyAttack.
	/// </summary>
	public float DefenseRate;
	/// <summary>
	/// Zero marks a melee unit for CheckSkillAttackShort; a positive value is how many slots
	/// CheckSkillAttackLong scans each way.
	/// </summary>
	public int DistanceAttack;
	/// <summary>
	/// Cached ValueSkillUnit() from InitUnitObject; InitUnitZombieFake does not recompute it.
	/// </summary>
	public float DetailValueSkill;
	/// <summary>
	/// Multiplier on incoming damage. InitUnitObject resets it to 1 (no shield), and InitEquipment
	/// replaces it when a shield trap is equipped.
	/// </summary>
	public float deltaShield;
	public Image imgSaword;
	public Image imgShield;
	private UnitLevelResources TempUnitRs;
	/// <summary>
	/// Cooldown gate for the heal skills. It is cleared when a retry object spawns and set again 10
	/// s later by SkillRetryHpUnitFriend.
	/// </summary>
	private bool IsUpdateRetryUnit;
	#endregion

	#region Vector2
	/// <summary>
	/// Anchored rest position. The melee lunge returns to its x, and GoToShowRoom snaps the view
	/// back to it.
	/// </summary>
	private Vector2 PosOfUnit;
	#endregion

	#region int
	private int TemperatureValue;
	private int HumidityValue;
	private int SoundValue;
	private int SatisfyItemsRoom;
	/// <summary>
	/// Satisfaction total, clamped to -10..10, passed into the HP formula.
	/// </summary>
	private int SumSatisfy;
	#endregion

	#region bool Skill
	/// <summary>
	/// True while a ranged shot's cooldown runs; the 1.5 s tween in CreateAttackEnemyLeft/Right
	/// clears it.
	/// </summary>
	public bool isShotEnemy;
	public bool isOnTrigerEnemy;

	/// <summary>
	/// True for units from InitUnitObject and false for InitUnitZombieFake. When false, Update
	/// recycles the unit once victimOfZombie is null.
	/// </summary>
	public bool IsSkillZombie;
	public bool IsSkillGhost;
	public bool isAttacking;
	#endregion

	#region GameObject
	public GameObject UnitBG;
	public GameObject SkillOfGhost;
	public GameObject ImgTap;
	#endregion

	#region Skill Bed
	/// <summary>
	/// Percent of max HP restored per one-second bed tick. IsRetryByBed asks Update for the next
	/// tick; ForceStopRetryByBed vetoes ticks and is set whenever the unit is shown on the floor.
	/// </summary>
	private int ValueRetryHpByBed;
	private bool IsRetryByBed;
	private bool ForceStopRetryByBed;
	#endregion

	#region SkillMoveShort
	public bool isAttackShort;

	public GameObject ImgRetry;
	#endregion

	#region Room Space
	/// <summary>
	/// One-based floor (the attack checks accept 1..4); IndexSpace is the slot 0..8 on that floor.
	/// </summary>
	public int CurrentStair;
	public int IndexSpace;
	#endregion

	#region Callback
	/// <summary>
	/// CompleteAttack receives the target slot after each melee lunge. callBack is invoked by
	/// Update to request a melee turn. StopHaunt runs once on the next hit and is then cleared.
	/// </summary>
	public FuntionWithParamInt CompleteAttack;
	public FuntionWithParamInt callBack;
	public CallBack StopHaunt;
	#endregion

	/// <summary>
	/// Set from stair parity by the attack checks; it chooses which Create method Update calls.
	/// </summary>
	public bool ShotLeft;

	/// <summary>
	/// Gate for asking callBack for a melee turn. It is cleared when the turn is asked for and set
	/// again when the lunge ends or the turn is refused.
	/// </summary>
	public bool newTurn;
	public bool isSkillUnit8;

	public const int SPEED_ATTACK_SHORT = 1;

	public DamgeAnimation animationDamge;
	[SerializeField] private DeadAnimation deadAnimation;

	/// <summary>
	/// Target slot of the current attack; -1 when no target was found.
	/// </summary>
	public int IndexSpaceAttack;
	public int IdTween;

	/// <summary>
	/// Enemy held by SkillUnit19; while it is non-null, SkillShortOfUnit refuses to lunge.
	/// </summary>
	public EnemyController victimOfUnit19;
	public UnitController victimOfZombie;

	public bool CanTap;
	/// <summary>
	/// False for 1.25 s after each melee lunge.
	/// </summary>
	public bool reloadAttack;


	void Update() {
		// In preparation mode an active unit returns itself to the pool on every frame it runs.
		if (AppMannager.Mode == PlayMode.Prepair) {
			RecycleUnit();
		}
		// Ranged shots run only while time isn't frozen (timeScale 0).
		if (Time.timeScale != 0) {
			// isShotEnemy is set before firing, so later frames skip this block until the cooldown
			// tween clears it. A hidden unit (UnitBG inactive) or one in the ghost state never
			// shoots.
			if (!isShotEnemy && CheckSkillAttackLong() && UnitBG.activeInHierarchy && !IsSkillGhost) {
				isShotEnemy = true;
				if (ShotLeft) {
					SetTrendOfUnit(false);
					CreateAttackEnemyLeft ();
				} else {
					SetTrendOfUnit(true);
					CreateAttackEnemyRight ();
				}
			}
		}

		// Melee units ask the owner for one turn per newTurn. CheckSkillAttackShort has already
		// set IndexSpaceAttack and turned the view toward the target.
		if (newTurn && !isAttacking && CheckSkillAttackShort() && UnitBG.activeInHierarchy && callBack != null) {
			newTurn = false;
			callBack(IndexSpaceAttack);
		}
		// UnitID 8 looks up to three slots each way on its own floor, nearest first and the higher
		// slot before the lower at each distance. It wants an enemy whose OldCor.y differs from
		// the slot beside this unit. The first match starts a 6 s cooldown and fires one retry
		// object carrying DamageOfUnit * DetailValueSkill / 100, e.g. 40 * 150 / 100 = 60.
		if (UnitID == 8 && isSkillUnit8 && View.UnitIcon.gameObject.activeInHierarchy) {
			for (int i = 1; i <= 3; i++) {
				// IndexSpace + i < 9 keeps the index within slots 0..8, and CurrentStair > 0 keeps
				// the floor index non-negative.
				if (IndexSpace + i < 9 && CurrentStair > 0
					&& StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace + i].isHaveEnemy
					&& StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace + i].enemyController.OldCor.y != IndexSpace+1) {
					isSkillUnit8 = false;
					LeanTween.value (gameObject, 0, 1, 6)
						.setOnComplete (() => {
							isSkillUnit8 = true;
						});
					RetrySkillController retry = CreateNewRetryObject (AttackComponent.transform);
					// Slot order flips with stair parity (see InitIndexSpace), so a higher-slot
					// target gets true on odd stairs and false on even ones.
					if(CurrentStair%2==1)
						retry.InitRetryObject (RoomID, UnitID, DamageOfUnit * DetailValueSkill / 100, PosOfUnit, this,true);
					else
						retry.InitRetryObject (RoomID, UnitID, DamageOfUnit * DetailValueSkill / 100, PosOfUnit, this,false);
					// One shot per cooldown; the scan stops at the first match.
					break;
				}
				if (IndexSpace - i >= 0 && CurrentStair > 0
					&& StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace - i].isHaveEnemy
					&& StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace - i].enemyController.OldCor.y != IndexSpace-1) {
					isSkillUnit8 = false;
					LeanTween.value (gameObject, 0, 1, 6)
						.setOnComplete (() => {
							isSkillUnit8 = true;
						});
					RetrySkillController retry = CreateNewRetryObject (AttackComponent.transform);
					// Mirror of the higher-slot case: a lower-slot target gets false on odd stairs
					// and true on even ones.
					if(CurrentStair%2==1)
						retry.InitRetryObject (RoomID, UnitID, DamageOfUnit * DetailValueSkill / 100, PosOfUnit, this,false);
					else 
						retry.InitRetryObject (RoomID, UnitID, DamageOfUnit * DetailValueSkill / 100, PosOfUnit, this,true);
					break;
				}
			}
		}
		// Heal skills are skipped on the result screen. Both checks share IsUpdateRetryUnit, so at
		// most one retry spawns per cooldown.
		if (AppMannager.Mode != PlayMode.Result) {
			// CheckRetryFriend rolls its 30% chance on every frame it is reached while the
			// cooldown is open. The heal is held back while a melee target is adjacent.
			// CheckSkillAttackShort also sets IndexSpaceAttack and the facing as a side effect.
			if (IsUpdateRetryUnit && CheckRetryFriend() && UnitBG.activeInHierarchy && !CheckSkillAttackShort()) {
				IsUpdateRetryUnit = false;
				SkillRetryHpUnitFriend();
			}
			if (IsUpdateRetryUnit && CheckCreateRetryHpUnder()) {
				IsUpdateRetryUnit = false;
				SkillRetryHpUnitFriend();
			}
		}
		// A unit set up by InitUnitZombieFake frees its floor slot and returns to the pool once
		// victimOfZombie is null.
		if (!IsSkillZombie) {
			if (victimOfZombie == null) {
				StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace].isHaveUnit = false;
				ObjectPoolExtensions.Recycle<UnitController> (this);
			}
		}

		// Only one HandleRetryHpByBed tick is queued at a time: IsRetryByBed is cleared here and
		// set again only when that tick ends below full HP.
		if (!ForceStopRetryByBed) {
			if (IsRetryByBed) {
				IsRetryByBed = false;
				HandleRetryHpByBed ();
			}
		}
	}

	/// <summary>
	/// Sets up a real unit, and the order matters. InitIndexSpace and GetInfoUnit fill the slot,
	/// room data and UnitData that GetSatisfyCurrentRoom needs, and SumSatisfy must exist before HP
	/// is computed. deltaShield is reset to 1 before InitEquipment may overwrite it.
	/// ForceStopRetryByBed starts true so bed healing stays off while the unit is on the floor.
	/// </summary>
	public void InitUnitObject(int indexRoom, Vector2 pos,GameObject bulletComponent){
		IndexRoom = indexRoom;
		InitIndexSpace (indexRoom);
		deltaShield = 1f;
		IsSkillZombie = true;
		isShotEnemy = false;
		isOnTrigerEnemy = true;
		IsSkillGhost = false;
		isAttacking = false;
		IsRetryByBed = false;
		ForceStopRetryByBed = true;
		isAttackShort = false;
		reloadAttack = true;
		isSkillUnit8 = true;
		AttackComponent = bulletComponent;
		PosOfUnit = pos;
		IsUpdateRetryUnit = true;
		GetInfoUnit ();
		unitOntrigger.InitUnitOntrigger ();
		newTurn = true;
		CanTap = true;

		// IndexRoom / 3 is the zero-based stair. Stairs 0 and 2 face right, 1 and 3 face left;
		// e.g. IndexRoom 4 gives 1, so the unit faces left.
		int tempIndex = IndexRoom / 3;
		if (tempIndex == 0 || tempIndex == 2) {
			SetTrendOfUnit (true);
		} else {
			SetTrendOfUnit (false);
		}
		GetSatisfyCurrentRoom ();
		HpOfUnit = InputRoomSatisfyData.GetHpOfUnitInRoom(AppMannager.GetUnitHp(UnitNewName),SumSatisfy,UnitLevelSkill,IndexRoom);
		CurrentHpOfUnit = HpOfUnit;
		ShowSliderHp ();
		View.SetPositionUnitObject (pos);
		DetailValueSkill = ValueSkillUnit ();
		InitEquipment ();
		// Registers InitEquipment with the room so it runs again when that room's equipment
		// changes.
		StartGameController.Instance.ListRoom[IndexRoom].GetComponent<RoomController> ().SetUpdateEquipment (InitEquipment);
		// The icon set is chosen by UnitID - 1 (IDs are one-based) and by skill level.
		TempUnitRs = ResourcesManager.Instance.UnitList [UnitID - 1].UnitLevel [UnitLevelSkill];
		View.SetUnitIcon (TempUnitRs);

		// Puts this unit into its floor slot so enemies and other units can find it.
		StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace].SetUnit (this);

		ShowObjectOfUnit (true);
		SkillRootOfUnit ();
		if (UnitID == 13) {
			SkillUnit13 ();
		}
		// UnitID 4 turns on its SkillOfGhost object if it isn't already active.
		if (UnitID == 4 && !SkillOfGhost.activeInHierarchy) {
			SkillOfGhost.SetActive (true);
		}

		// Tapping the view now calls GoToShowRoom, which itself checks CanTap.
		View.ShowRoomCb = GoToShowRoom;
	}

	/// <summary>
	/// Sets up a unit from the room data without slot derivation, equipment, skills or floor
	/// registration. Equipment icons are hidden and tapping is disabled. IsSkillZombie is false, so
	/// Update recycles the unit once victimOfZombie is null. DetailValueSkill is not recomputed.
	/// </summary>
	public void InitUnitZombieFake(int indexRoom, Vector2 pos){
		IndexRoom = indexRoom;
		IsSkillZombie =false;
		isOnTrigerEnemy = true;
		isAttackShort = false;
		PosOfUnit = pos;
		IsUpdateRetryUnit = true;
		isAttacking = false;
		deltaShield = 1f;
		CanTap = false;
		GetInfoUnit ();
		unitOntrigger.InitUnitOntrigger ();
		newTurn =true;
		reloadAttack = true;

		int tempIndex = IndexRoom / 3;
		if (tempIndex == 0 || tempIndex == 2) {
			SetTrendOfUnit (true);
		} else {
			SetTrendOfUnit (false);
		}

		imgSaword.gameObject.SetActive (false);
		imgShield.gameObject.SetActive (false);
		GetSatisfyCurrentRoom ();
		HpOfUnit = InputRoomSatisfyData.GetHpOfUnitInRoom(AppMannager.GetUnitHp(UnitNewName),SumSatisfy,UnitLevelSkill,IndexRoom);
		CurrentHpOfUnit = HpOfUnit;
		ShowSliderHp ();
		View.SetPositionUnitObject (pos);
		TempUnitRs = ResourcesManager.Instance.UnitList [UnitID - 1].UnitLevel [UnitLevelSkill];
		View.SetUnitIcon (TempUnitRs);
		IsRetryByBed = false;
		ForceStopRetryByBed = true;
		UnitBG.gameObject.SetActive (true);
		ImgTap.gameObject.SetActive (false);

	}



	/// <summary>
	/// Maps a room index to a floor and slot. Each stair holds three rooms at slots 2, 4 and 6 of
	/// nine; odd stairs assign them in descending order, even stairs ascending. E.g. indexRoom 0
	/// gives stair 1, slot (3 - 0) * 2 = 6; indexRoom 2 gives slot 2; indexRoom 3 gives stair 2,
	/// slot 0 * 2 + 2 = 2; indexRoom 5 gives slot 6.
	/// </summary>
	private void InitIndexSpace(int indexRoom){
		CurrentStair = indexRoom / 3 + 1;
		IndexSpace = (CurrentStair % 2 == 1) ? (3 - (indexRoom - (CurrentStair - 1) * 3)) * 2 : (indexRoom - (CurrentStair - 1) * 3) * 2 + 2;
	}

	/// <summary>
	/// Tap handler. It puts the unit back at its rest position, hides it, takes it off the floor
	/// grid and stops the slot's auto-attack coroutine. Bed healing starts unless current HP is
	/// above max; at exactly max, the first tick overshoots, is capped, and stops the loop.
	/// </summary>
	public void GoToShowRoom(){
		if (!CanTap) {
			return;
		}

		SoundManager.Instance.PlaySE ("door_open");
		View.RectTrans.anchoredPosition = PosOfUnit;
		isAttackShort = false;
		isOnTrigerEnemy = false;
		ShowObjectOfUnit (false);
		if (CurrentHpOfUnit > HpOfUnit) {
			IsRetryByBed = false;
			ForceStopRetryByBed = true;
		} else {
			IsRetryByBed = true;
			ForceStopRetryByBed = false;
		}
		// UnitID 6 leaves a skill object and a trap mark on the slot it vacates.
		SkillMissOfUnit ();
		StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace].unitController = null;
		StartGameController.Instance.ListRoom[IndexRoom].CloseRoomWhenFight();
		StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace].isHaveUnit = false;
		if (StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace].unitAutoAttack != null) {
			StopCoroutine (StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace].unitAutoAttack);
		}

		if (TutorialController.IsTutorial) {
			PopupController.Instance.tutorial.InitPartTutorial ();
		}
	}

	/// <summary>
	/// Showing the unit also cancels bed healing. The tap image comes back after 2 s when shown and
	/// is cleared at once when hidden.
	/// </summary>
	public void ShowObjectOfUnit(bool isShow){
		if (isShow) {
			IsRetryByBed = false;
			ForceStopRetryByBed = true;
			
		}
		UnitBG.gameObject.SetActive (isShow);
		if (isShow) {
			ImgTap.gameObject.SetActive (false);
			LeanTween.value (gameObject, 0, 1, 2)
				.setOnComplete (() => {
					ImgTap.gameObject.SetActive (true);
				});
		} else {
			ImgTap.gameObject.SetActive (false);
		}
	}

	public void ShowSliderHp(){
		View.SetSliderHp (GetProportionHp ());
		View.ShowSliderHpView (true);
	}

	public void HideSliderHp(){
		View.ShowSliderHpView (false);
	}

	/// <summary>
	/// Float division, so a zero HpOfUnit gives Infinity or NaN rather than an exception.
	/// </summary>
	public float GetProportionHp(){
		return CurrentHpOfUnit / HpOfUnit;
	}

	/// <summary>
	/// One healing tick after 1 s adds ValueRetryHpByBed percent of max HP, e.g. HpOfUnit 200 at 5
	/// gives +10. Below max it sets IsRetryByBed so Update queues the next tick; reaching max caps
	/// HP and stops the loop.
	/// </summary>
	public void HandleRetryHpByBed(){
		LeanTween.value (gameObject, 0, 1, 1)
			.setOnComplete (() => {
				CurrentHpOfUnit += HpOfUnit * ValueRetryHpByBed / 100;
				if (CurrentHpOfUnit > HpOfUnit) {
					CurrentHpOfUnit = HpOfUnit;
					IsRetryByBed = false;
					ForceStopRetryByBed = true;
				} else {
					IsRetryByBed = true;
				}
				ShowSliderHp();
			});
	}

	/// <summary>
	/// true puts the unit at 40% alpha, stops its ranged shots (Update checks IsSkillGhost) and
	/// blocks tapping. false restores full alpha and tapping, and re-enables SkillOfGhost after 1
	/// s.
	/// </summary>
	public void SkillGhost(bool StartOrEnd){
		if (StartOrEnd) {
			IsSkillGhost = true;
			SkillOfGhost.SetActive (false);
			Color visualColor = View.UnitIcon.ImgUnit.color;
			visualColor.a = 0.4f;
			View.UnitIcon.ImgUnit.color = visualColor;
			CanTap = false;
		} else {
			IsSkillGhost = false;
			LeanTween.value (gameObject, 0, 1, 1)
				.setOnComplete (() => {
					SkillOfGhost.SetActive (true);
				});
			Color visualColor = View.UnitIcon.ImgUnit.color;
			visualColor.a = 1f;
			View.UnitIcon.ImgUnit.color = visualColor;
			CanTap = true;
		}
	}

	/// <summary>
	/// Skill level 0 reads SkillD, 1 reads SkillC, 2 reads SkillB, and any other value reads
	/// SkillA. Most callers treat the result as a percent by dividing it by 100.
	/// </summary>
	public float ValueSkillUnit(){
		float skillValue;
		if (UnitLevelSkill == 0) {
			skillValue = TempUnitData.SkillD;
		} else if (UnitLevelSkill == 1) {
			skillValue = TempUnitData.SkillC;
		} else if (UnitLevelSkill == 2) {
			skillValue = TempUnitData.SkillB;
		} else {
			skillValue = TempUnitData.SkillA;
		}
		return skillValue;
	}

	/// <summary>
	/// Heals only when below max, caps the result at max and plays a sound. The heal image shows
	/// for 1 s in every case. CompleteSkillUnit19 passes HpOfUnit to heal fully.
	/// </summary>
	public void RetryHpByUnitOther(float valueRetry){
		if (CurrentHpOfUnit < HpOfUnit) {
			SoundManager.Instance.PlaySE ("heal");
			CurrentHpOfUnit += valueRetry;
			if (CurrentHpOfUnit > HpOfUnit) {
				CurrentHpOfUnit = HpOfUnit;
			}
			ShowSliderHp ();
		}
		StartCoroutine (AnimationAfterRetry ());

	}

	public IEnumerator AnimationAfterRetry(){
		ImgRetry.gameObject.SetActive (true);
		yield return new WaitForSeconds (1);
		ImgRetry.gameObject.SetActive (false);
	}

	/// <summary>
	/// Copies the unit stored in this room into fields and derives its combat stats from game data.
	/// Damage depends on ID, level, skill level and room index.
	/// </summary>
	public void GetInfoUnit(){
		currentRoomData = StartGameController.Instance.ListRoom [IndexRoom].currentRoom;
		RoomID = currentRoomData.RoomID;
		ValueRetryHpByBed = InputBedRetryData.GetRetryBedLevel (currentRoomData.BedLevel);
		UnitID = currentRoomData.UnitID;
		UnitLevel = currentRoomData.UnitLevel;
		UnitExp = currentRoomData.UnitExp;
		UnitLevelSkill = currentRoomData.UnitLevelSkill;
		UnitNewName = currentRoomData.UnitNewName;
		TempUnitData = LoadJsonGameData.Instance.GetUnitById (UnitID);
		DamageOfUnit = InputRoomSatisfyData.GetDamageOfUnitLevel (UnitID,AppMannager.GetUnitDamage (UnitNewName),UnitLevel,UnitLevelSkill,IndexRoom);
		DefenseRate = InputDefenseData.GetDefenseRateByDefenseInt (TempUnitData.Defense)/100;
		DistanceAttack = TempUnitData.Limit;
		UnitRank = TempUnitData.RentType;
		UnitSize = TempUnitData.Type;
		// A Type above 1 is lowered by one: 1 stays 1, 2 becomes 1, 3 becomes 2.
		if (UnitSize > 1) {
			UnitSize--;
		}

	}

	/// <summary>
	/// Combines item satisfaction with penalties from the neighbouring rooms' temperature, humidity
	/// and noise. Each penalty is subtracted as an absolute value, so a negative table entry still
	/// lowers the total. E.g. items 12, temperature -3, humidity 2, sound -6 gives 12 - 3 - 2 - 6 =
	/// 1. Totals are clamped to -10..10.
	/// </summary>
	public void GetSatisfyCurrentRoom(){
		SatisfyItemsRoom = InputFloorSatisfyData.SatisfyFloorLevel (currentRoomData.FloorLevel) + InputBedSatisfyData.SatisfyBedLevel (currentRoomData.BedLevel) + InputTVSatisfyData.SatisfyTvLevel (currentRoomData.TVLevel);
		// A non-zero AirFreshID removes the temperature term. RoomIDs 1, 4, 7, 10 and 3, 6, 9, 12
		// end a group of three and read one neighbour (ListRoom[RoomID] or ListRoom[RoomID - 2]);
		// the others read both.
		if (currentRoomData.AirFreshID == 0) {
			if (RoomID == 1 || RoomID == 4 || RoomID == 7 || RoomID == 10) {
				if (StartGameController.Instance.ListRoom [RoomID].TemperatureType == RoomTemperatureType.Cold) {
					TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyCool;
				} else {
					TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyNormal;
				}
			} else if (RoomID == 3 || RoomID == 6 || RoomID == 9 || RoomID == 12) {
				if (StartGameController.Instance.ListRoom [RoomID - 2].TemperatureType == RoomTemperatureType.Cold) {
					TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyCool;
				} else {
					TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyNormal;
				}
			} else {
				// For middle rooms, both neighbours cold gives SatisfyCold, both normal gives
				// SatisfyNormal, and any mix gives SatisfyCool.
				if (StartGameController.Instance.ListRoom [RoomID - 2].TemperatureType == RoomTemperatureType.Cold
				   && StartGameController.Instance.ListRoom [RoomID].TemperatureType == RoomTemperatureType.Cold) {
					TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyCold;
				} else if (StartGameController.Instance.ListRoom [RoomID - 2].TemperatureType == RoomTemperatureType.Normal
				    && StartGameController.Instance.ListRoom [RoomID].TemperatureType == RoomTemperatureType.Normal) {
					TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyNormal;
				} else {
					TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyCool;
				}
			}
		} else {
			TemperatureValue = 0;
		}


		// Humidity and noise come from list index RoomID - 4, three entries before this room's
		// own; RoomIDs 1–3 have none.
		if (RoomID < 4) {
			if (currentRoomData.WetMachineID != 0) {
				HumidityValue = 0;
			} else {
				HumidityValue = InputUnitHaveWetData.GetSetisfyUnitWetdByType (TempUnitData.Leak).SatisfyNoWater;
			}
		} else {
			// A wet room at that index is cancelled by a dry machine. Otherwise a wet machine
			// cancels the no-water penalty.
			if (StartGameController.Instance.ListRoom [RoomID - 4].HumidityType == RoomHumidityType.Wet) {
				if (currentRoomData.DryMachineID != 0) {
					HumidityValue = 0;
				} else {
					HumidityValue = InputUnitHaveWetData.GetSetisfyUnitWetdByType (TempUnitData.Leak).SatisfyHaveWater;
				}
			} else {
				if (currentRoomData.WetMachineID != 0) {
					HumidityValue = 0;
				} else {
					HumidityValue = InputUnitHaveWetData.GetSetisfyUnitWetdByType (TempUnitData.Leak).SatisfyNoWater;
				}
			}
		}

		if (RoomID < 4) {
			SoundValue = 0;
		} else {
			if (StartGameController.Instance.ListRoom [RoomID - 4].SoundType == RoomSoundType.Noisy) {
				SoundValue = -6;
			} else {
				SoundValue = 0;
			}
		}
		SumSatisfy = SatisfyItemsRoom - Mathf.Abs(TemperatureValue) - Mathf.Abs(HumidityValue) - Mathf.Abs(SoundValue);
		if (SumSatisfy > 10) {
			SumSatisfy = 10;
		} else if (SumSatisfy < -10) {
			SumSatisfy = -10;
		}
	}

	/// <summary>
	/// Reloads this room's data from a LocalStorage clone and applies equipped traps. The saw
	/// scales unitOntrigger.DamageOfUnit by its support value / 100. The shield sets deltaShield to
	/// its support value / 100, which multiplies incoming damage. Icon lookups use the current trap
	/// level minus one, so levels start at 1.
	/// </summary>
	public void InitEquipment(){
		currentRoomData = LocalStorage.ListRoomData [RoomID - 1].Clone ();

		if (currentRoomData.TrapSawID != 0) {
			int tempSawLevel = LocalStorage.GetCurrentLevelTrap (TrapType.TrapSaw);
			imgSaword.sprite = ResourcesManager.Instance.TrapList [currentRoomData.TrapSawID - 1].ListIconTrap [tempSawLevel - 1].IconTrap [0];
			imgSaword.gameObject.SetActive (true);
			unitOntrigger.DamageOfUnit *= LoadJsonGameData.Instance.GetSupportLevelOfTrap(LoadJsonGameData.Instance.ListTrapData[3],(TrapLevel)LocalStorage.LevelTrapSaw)/100;
		} else {
			imgSaword.gameObject.SetActive (false);
		}
		if (currentRoomData.TrapShieldID != 0) {
			int tempShieldLevel = LocalStorage.GetCurrentLevelTrap (TrapType.TrapShield);
			imgShield.sprite = ResourcesManager.Instance.TrapList [currentRoomData.TrapShieldID - 1].ListIconTrap [tempShieldLevel - 1].IconTrap [0];
			imgShield.gameObject.SetActive (true);
			deltaShield = LoadJsonGameData.Instance.GetSupportLevelOfTrap(LoadJsonGameData.Instance.ListTrapData[4],(TrapLevel)LocalStorage.LevelTrapShield)/100;
		} else {
			imgShield.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Spawns up to two snow traps beside the unit, offset 67 units to the left, then to the right.
	/// Wall trap ids give each stair four and each room two: IndexRoom / 3 * 4 + IndexRoom % 3 + 1,
	/// e.g. IndexRoom 4 gives 4 + 1 + 1 = 6, then 7. A side is skipped if its wall trap is taken or
	/// checkToInitSnow finds that slot occupied.
	/// </summary>
	public void SkillUnit13(){
		Vector2 tempPos = View.RectTrans.anchoredPosition - new Vector2 (67f, 0);
		int tempIndextTrap = IndexRoom / 3 * 4 + IndexRoom % 3 + 1;
		if (AppMannager.Instance.GetTrapOutRoomById (tempIndextTrap).TrapWallID == 0 && checkToInitSnow(true)) {
			AppMannager.Instance.ChangeTrapWall (tempIndextTrap, true);
			GameObject g = ObjectPoolExtensions.Spawn (TrapSnow, StartGameController.Instance.BodyGame.ListTrapEnemyComponent.transform);
			g.transform.localScale = Vector3.one;
			// The facing flag is true unless the icon is rotated past 90 degrees on y.
			g.GetComponent<TrapSnow>().InitTrapSnow(this,tempIndextTrap,tempPos,GetHPSkillTrap(),View.RectTransIcon.localRotation.eulerAngles.y > 90?false:true);
			trapsnow = g.GetComponent<TrapSnow> ();

			// The slot marked as trapped for the left-hand trap is IndexSpace + 1 on odd stairs
			// and IndexSpace - 1 on even ones, because slot order flips with parity.
			if(CurrentStair%2==1)
				StartGameController.Instance.ListFloor[CurrentStair -1][IndexSpace + 1].SetTrap();
			else
				StartGameController.Instance.ListFloor[CurrentStair -1][IndexSpace - 1].SetTrap();
		}
		tempIndextTrap++;
		tempPos = View.RectTrans.anchoredPosition + new Vector2 (67f, 0);
		if (AppMannager.Instance.GetTrapOutRoomById (tempIndextTrap).TrapWallID == 0 && checkToInitSnow(false)) {
			AppMannager.Instance.ChangeTrapWall (tempIndextTrap, true);
			GameObject g = ObjectPoolExtensions.Spawn (TrapSnow, StartGameController.Instance.BodyGame.ListTrapEnemyComponent.transform);
			g.transform.localScale = Vector3.one;
			g.GetComponent<TrapSnow>().InitTrapSnow(this,tempIndextTrap,tempPos,GetHPSkillTrap(),View.RectTransIcon.localRotation.eulerAngles.y > 90?false:true);
			trapsnow = g.GetComponent<TrapSnow> ();
			if(CurrentStair%2==1)
				StartGameController.Instance.ListFloor[CurrentStair -1][IndexSpace - 1].SetTrap();
			else
				StartGameController.Instance.ListFloor[CurrentStair -1][IndexSpace + 1].SetTrap();
		}
	}

	/// <summary>
	/// Casts the skill value to TrapLevel to read the wall trap's support value. It serves as snow
	/// trap HP and as UnitID 6's skill value.
	/// </summary>
	private float GetHPSkillTrap(){
		return LoadJsonGameData.Instance.GetSupportLevelOfTrap (LoadJsonGameData.Instance.GetTrapByType (TrapType.TrapWall), (TrapLevel)ValueSkillUnit ());
	}

	/// <summary>
	/// Returns false when any listed enemy or MaoObject on this stair sits in the slot next to the
	/// unit on the requested side. true (left) means IndexSpace - 1 on even stairs and IndexSpace +
	/// 1 on odd ones; false means the reverse. An empty ListEnemy leaves only the MaoObject check.
	/// </summary>
	private bool checkToInitSnow(bool leftOrRight){
		for(int i = 0; i < StartGameController.Instance.ListEnemy.Count; i++){
			if (StartGameController.Instance.ListEnemy [i].CurrentStair == CurrentStair) {
				if (leftOrRight) {
					if(StartGameController.Instance.ListEnemy[i].CurrentStair % 2 == 0){
						if (StartGameController.Instance.ListEnemy [i].IndexSpace == IndexSpace - 1) {
							return false;
						}
					}else if(StartGameController.Instance.ListEnemy[i].CurrentStair % 2 == 1){
						if (StartGameController.Instance.ListEnemy [i].IndexSpace == IndexSpace + 1) {
							return false;
						}
					}
				} else {
					if(StartGameController.Instance.ListEnemy[i].CurrentStair % 2 == 0){
						if (StartGameController.Instance.ListEnemy [i].IndexSpace == IndexSpace + 1) {
							return false;
						}
					}else if(StartGameController.Instance.ListEnemy[i].CurrentStair % 2 == 1){
						if (StartGameController.Instance.ListEnemy [i].IndexSpace == IndexSpace - 1) {
							return false;
						}
					}
				}
			}
		}

		if (StartGameController.Instance.MaoObject.CurrentStair == CurrentStair) {
			if (leftOrRight) {
				if(StartGameController.Instance.MaoObject.CurrentStair % 2 == 0){
					if (StartGameController.Instance.MaoObject.IndexSpace == IndexSpace - 1) {
						return false;
					}
				}else if(StartGameController.Instance.MaoObject.CurrentStair % 2 == 1){
					if (StartGameController.Instance.MaoObject.IndexSpace == IndexSpace + 1) {
						return false;
					}
				}
			} else {
				if(StartGameController.Instance.MaoObject.CurrentStair % 2 == 0){
					if (StartGameController.Instance.MaoObject.IndexSpace == IndexSpace + 1) {
						return false;
					}
				}else if(StartGameController.Instance.MaoObject.CurrentStair % 2 == 1){
					if (StartGameController.Instance.MaoObject.IndexSpace == IndexSpace - 1) {
						return false;
					}
				}
			}
		}


		return true;
	}

	/// <summary>
	/// Scans outward from distance 1 to DistanceAttack, testing the lower slot before the higher at
	/// each distance, so the nearest target wins and ties go to the lower slot. Enemies that are
	/// stealing, inside a stair or drawing back are ignored. With no target on stairs 1–4,
	/// IndexSpaceAttack becomes -1; a zero DistanceAttack returns before touching it.
	/// </summary>
	private bool CheckSkillAttackLong(){
		if (DistanceAttack == 0) {
			return false;
		}
		if (CurrentStair >= 1 && CurrentStair <= 4) {
			for (int i = 1; i <= DistanceAttack; i++) {
				if (IndexSpace - i >= 0 && StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace - i].enemyController != null
				    && !StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace - i].enemyController.isStolening
			    	&& !StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace - i].enemyController.isInSideStair
			    	&& !StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace - i].enemyController.isDrawback) {
					//find left => creat bullet, irq = dirsight
					if (CurrentStair % 2 == 0) {
						ShotLeft = true;
					} else {
						ShotLeft = false;
					}
					IndexSpaceAttack = IndexSpace - i;
					return true;
				} else if (IndexSpace + i <= 8 && StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace + i].enemyController != null
					&& !StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace + i].enemyController.isStolening
				    && !StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace + i].enemyController.isInSideStair
				    && !StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace + i].enemyController.isDrawback) {
					//find right => creat bullet, irq = dirsight
					if (CurrentStair % 2 == 1) {
						ShotLeft = true;
					} else {
						ShotLeft = false;
					}
					IndexSpaceAttack = IndexSpace + i;
					return true;
				}
			}
		}
		IndexSpaceAttack = -1;
		return false;
	}

	/// <summary>
	/// Melee only. Checks the two adjacent slots, lower first, for an enemy that has stopped moving
	/// and isn't drawing back, and turns the view toward it. InitIndexSpace yields slots 2, 4 or 6,
	/// so ±1 stays on the floor.
	/// </summary>
	private bool CheckSkillAttackShort(){
		if (DistanceAttack != 0) {
			return false;
		}
		if (CurrentStair >= 1 && CurrentStair <= 4) {
			if (StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace - 1].isHaveEnemy
				&& StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace - 1].enemyController.isStopMove
			    && !StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace - 1].enemyController.isDrawback) {
				//find left => creat bullet, irq = dirsight
				IndexSpaceAttack = IndexSpace - 1;
				if (CurrentStair % 2 == 1) {
					ShotLeft = false;
					View.SetTrendRight ();
				} else {
					ShotLeft = true;
					View.SetTrendLeft ();
				}
	
				return true;
			} else if (StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace + 1].isHaveEnemy
				&& StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace + 1].enemyController.isStopMove
				    && !StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace + 1].enemyController.isDrawback) {
				//find right => creat bullet, irq = dirsight
				IndexSpaceAttack = IndexSpace + 1;
				if (CurrentStair % 2 == 0) {
					ShotLeft = false;
					View.SetTrendRight ();
				} else {
					ShotLeft = true;
					View.SetTrendLeft ();
				}
				return true;
			}
		}
		IndexSpaceAttack = -1;
		return false;
	}

	/// <summary>
	/// UnitID 6 shows its skill object for this room and marks its own slot as trapped.
	/// </summary>
	public void SkillMissOfUnit(){
		if (UnitID == 6) {
			StartGameController.Instance.ShowOneMissSkill(IndexRoom,UnitID,GetHPSkillTrap());
			StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace].SetTrap ();
		}
	}

	/// <summary>
	/// UnitID 16 creates a root skill with twice its damage, except in RoomIDs 10–12.
	/// </summary>
	public void SkillRootOfUnit(){
		if (RoomID == 10 || RoomID == 11 || RoomID == 12) {
			return;
		}
		if (UnitID == 16) {
			StartGameController.Instance.ShowOneRootSkill (IndexRoom, UnitID, DamageOfUnit * 2, this);
		}
	}

	/// <summary>
	/// Returns a multiplier: skill / 100 at or below a quarter of max HP (e.g. 150 gives 1.5 once
	/// HP is at 25 of 100), otherwise 1.
	/// </summary>
	public float SkillOfUnit7(){
		if (CurrentHpOfUnit <= 0.25f * HpOfUnit) {
			return ValueSkillUnit() / 100;
		}
		return 1;
	}

	/// <summary>
	/// Runs one melee lunge when an adjacent enemy is ready, the unit is shown, reloadAttack is set
	/// and no enemy is held by SkillUnit19. The unit moves 15 units toward AttackLeft over 0.15 s,
	/// and StartPosUnit brings it back. While reloading or holding an enemy, newTurn is set so
	/// Update asks again; with no adjacent enemy, newTurn is left unchanged.
	/// </summary>
	public void SkillShortOfUnit(bool AttackLeft){
		if (CheckSkillAttackShort () && UnitBG.activeInHierarchy) {
			if (reloadAttack) {
				if (victimOfUnit19 == null) {
					isAttacking = true;
					reloadAttack = false;
					isAttackShort = true;
					if (AttackLeft) {
						View.SetTrendLeft ();
						// AttackLeft is a screen side. The target is the lower slot on even stairs
						// and the higher slot on odd ones, matching CheckSkillAttackShort.
						if (CurrentStair % 2 == 0) {
							IndexSpaceAttack = IndexSpace - 1;
						} else {
							IndexSpaceAttack = IndexSpace + 1;
						}
					} else {
						View.SetTrendRight ();
						if (CurrentStair % 2 == 0) {
							IndexSpaceAttack = IndexSpace + 1;
						} else {
							IndexSpaceAttack = IndexSpace - 1;
						}
					}
					LeanTween.moveLocalX (gameObject, PosOfUnit.x + (AttackLeft?-15f:15f), 0.15f)
						.setOnComplete (StartPosUnit)
						.setEase(LeanTweenType.easeInQuint);
				} else {
					newTurn = true;
				}
			} else {
				newTurn = true;
			}
		}

	}

	/// <summary>
	/// After the unit returns, reopens the turn, reports the target slot to CompleteAttack (called
	/// without a null check, so it must be set), and allows the next lunge 1.25 s later.
	/// </summary>
	private void StartPosUnit() {
		LeanTween.moveLocalX (gameObject, PosOfUnit.x, 0.15f)
			.setOnComplete (() => {
				newTurn = true;
				CompleteAttack(IndexSpaceAttack);
				LeanTween.value (gameObject, 0, 1, 1f + 0.25f)
					.setOnComplete (() => {
						reloadAttack = true;
					});
				isAttacking = false;
				// At tutorial step 22 the tutorial advances 0.5 s after the first completed lunge.
				if (TutorialController.IsTutorial && PopupController.Instance.tutorial.nextPart == 22) {
					LeanTween.value (gameObject, 0, 1, 0.5f)
						.setOnComplete (() => {
							PopupController.Instance.tutorial.InitPartTutorial ();
						});					
				}
			})
			.setEase(LeanTweenType.easeOutQuint);
	}

	/// <summary>
	/// Fires a shot and clears isShotEnemy after 1.5 s, which sets the ranged fire rate.
	/// CreateAttackEnemyRight does the same for the other side.
	/// </summary>
	public void CreateAttackEnemyLeft(){
		CreatAttackObject (true);
			float timeWait = 1.5f;
			LeanTween.value (gameObject, 0, 1, timeWait)
				.setOnComplete (() => {
					isShotEnemy = false;
				});
	}

	public void CreateAttackEnemyRight(){
		CreatAttackObject (false);
			float timeWait = 1.5f;
			LeanTween.value (gameObject, 0, 1, timeWait)
				.setOnComplete (() => {
					isShotEnemy = false;
				});
	}

	/// <summary>
	/// Shots exist only in Fight mode; distance is negative for a left shot. Damage is DamageOfUnit
	/// plus any UnitID 14 bonus.
	/// </summary>
	private void CreatAttackObject(bool LeftOrRight){
		if (AppMannager.Mode == PlayMode.Fight) {
			int distance;
			if(LeftOrRight){
				distance = -DistanceAttack;
			}else{
				distance = DistanceAttack;
			}
			UnitAttackController tempAttackController = CreateNewAttackObject(AttackComponent.transform);
			// && binds before ||. The targeted branch runs for slot 0 when that enemy isTouchBoss,
			// or for slot 8 when it isn't; that enemy is stopped and passed to the shot as its
			// target. All other shots get no target.
			if (IndexSpaceAttack == 0 && StartGameController.Instance.ListFloor [CurrentStair - 1] [0].enemyController.isTouchBoss 
				|| IndexSpaceAttack == 8 && !StartGameController.Instance.ListFloor [CurrentStair - 1] [8].enemyController.isTouchBoss) {
				StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpaceAttack].enemyController.ChangeStatusStopToDoSomething (true);
				tempAttackController.InitUnitAttack(this, distance, PosOfUnit, DamageOfUnit + IncreaseDamgeUnit(),StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpaceAttack].enemyController);
				// UnitID 15 has a ValueSkillUnit() percent chance of a second shot 0.1 s later;
				// that delayed shot reads IndexSpaceAttack when it fires.
				if (UnitID == 15 && Random.Range (0f, 1f) <= ValueSkillUnit () / 100) {
					LeanTween.value (gameObject, 0, 1, 0.1f)
						.setOnComplete (() => {
							UnitAttackController tempAttackController2 = CreateNewAttackObject(AttackComponent.transform);
							tempAttackController2.InitUnitAttack(this, distance, PosOfUnit, DamageOfUnit + IncreaseDamgeUnit(),StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpaceAttack].enemyController);
						});	
				}
			} else {
				tempAttackController.InitUnitAttack(this, distance, PosOfUnit, DamageOfUnit + IncreaseDamgeUnit(),null);
				if (UnitID == 15 && Random.Range (0f, 1f) <= ValueSkillUnit () / 100) {
					LeanTween.value (gameObject, 0, 1, 0.1f)
						.setOnComplete (() => {
							UnitAttackController tempAttackController2 = CreateNewAttackObject(AttackComponent.transform);
							tempAttackController2.InitUnitAttack(this, distance, PosOfUnit, DamageOfUnit + IncreaseDamgeUnit(),null);
						});	
				}
			}
		}

	}

	/// <summary>
	/// Bonus from the first other UnitID 14 on the same floor, scanning slots 0..8: DamageOfUnit ×
	/// (its skill / 100 − 1), e.g. 50 × (120 / 100 − 1) = 10. Any further UnitID 14 adds nothing,
	/// and no UnitID 14 gives 0.
	/// </summary>
	public float IncreaseDamgeUnit() {
		for (int i = 0; i < 9; i++) {
			if (i != IndexSpace && StartGameController.Instance.ListFloor [CurrentStair - 1] [i].isHaveUnit) {
				UnitController friendUnit = StartGameController.Instance.ListFloor [CurrentStair - 1] [i].unitController;
				if (friendUnit != null && friendUnit.UnitID == 14) {
					float skillDamage = DamageOfUnit * (StartGameController.Instance.ListFloor [CurrentStair - 1] [i].unitController.ValueSkillUnit () / 100 - 1);
					return skillDamage;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Takes an attack object from the pool under parent and resets its scale to one.
	/// </summary>
	public UnitAttackController CreateNewAttackObject(Transform parent){
		GameObject temp = ObjectPoolExtensions.Spawn(AttackPrefab, parent);
		temp.transform.localScale = Vector3.one;
		return temp.GetComponent<UnitAttackController>();
	}

	/// <summary>
	/// True in Fight mode for a shown UnitID 1 or 12 outside RoomIDs 10–12 when
	/// IsHaveUnitAttackInRoomID reports true for RoomID + 3, the same position in the next group of
	/// three.
	/// </summary>
	public bool CheckCreateRetryHpUnder(){
		if (AppMannager.Mode != PlayMode.Fight) {
			return false;
		}
		if (UnitID != 1 && UnitID != 12) {
			return false;
		}
		if (!UnitBG.activeInHierarchy) {
			return false;
		}
		if (RoomID == 10 || RoomID == 11 || RoomID == 12) {
			return false;
		}
		if (StartGameController.Instance.IsHaveUnitAttackInRoomID(RoomID + 3)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// UnitID 10 only, in Fight mode, after a 30% roll: Random.Range(0, 100) returns 0..99 and only
	/// 0..29 pass. End rooms of a group of three check their single neighbour; middle rooms check
	/// both sides.
	/// </summary>
	public bool CheckRetryFriend(){
		if (AppMannager.Mode != PlayMode.Fight) {
			return false;
		}
		if (UnitID != 10) {
			return false;
		}
		if (Random.Range (0, 100) >= 30) {
			return false;
		}
		if (RoomID == 1 || RoomID == 4 || RoomID == 7 || RoomID == 10) {
			if (StartGameController.Instance.IsHaveUnitAttackInRoomID (RoomID + 1)) {
				return true;
			} else {
				return false;
			}
		} else if (RoomID == 3 || RoomID == 6 || RoomID == 9 || RoomID == 12) {
			if (StartGameController.Instance.IsHaveUnitAttackInRoomID (RoomID - 1)) {
				return true;
			} else {
				return false;
			}
		} else {
			if (StartGameController.Instance.IsHaveUnitAttackInRoomID (RoomID - 1)) {
				return true;
			}
			if (StartGameController.Instance.IsHaveUnitAttackInRoomID (RoomID + 1)) {
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Spawns a retry object carrying the cached skill value and reopens IsUpdateRetryUnit after 10
	/// s.
	/// </summary>
	public void SkillRetryHpUnitFriend(){
		RetrySkillController retry = CreateNewRetryObject (AttackComponent.transform);
		retry.InitRetryObject (RoomID, UnitID, DetailValueSkill, PosOfUnit, this,true);
		LeanTween.value (gameObject,0, 1, 10)
			.setOnComplete (() => {
				IsUpdateRetryUnit = true;
			});

	}

	public RetrySkillController CreateNewRetryObject(Transform parent){
		GameObject temp = ObjectPoolExtensions.Spawn(RetryPrefab, parent);
		temp.transform.localScale = Vector3.one;
		return temp.GetComponent<RetrySkillController> ();
	}

	/// <summary>
	/// Random roll against the skill percent, e.g. 25 passes about a quarter of the time. Float
	/// Random.Range includes 1, so values of 100 or more always pass.
	/// </summary>
	public bool isSkillUnit() {
		float randomValue = Random.Range (0f, 1f);
		if (randomValue <= ValueSkillUnit () / 100) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stun length by UnitID: 3 for UnitID 3, 5 for UnitID 14, 0 for all others.
	/// </summary>
	public int TimeStunEnemy(){
		if (UnitID == 3) {
			return 3;
		}
		if (UnitID == 14) {
			return 5;
		}
		return 0;
	}

	public void HideGameObject(bool isShow){
		gameObject.SetActive (isShow);
	}

	/// <summary>
	/// The default false faces the unit left; true faces it right.
	/// </summary>
	public void SetTrendOfUnit(bool isRight = false){
		if (!isRight) {
			View.SetTrendLeft();
		} else {
			View.SetTrendRight();
		}
	}

	/// <summary>
	/// Takes one enemy hit. A pending StopHaunt first ends the ghost state and is cleared so it
	/// runs only once. Damage after shield and defence is scaled by a random 0.8–1.0, e.g. 60
	/// becomes 48..60, and is shown rounded up.
	/// </summary>
	public void HanldeUnitWhileAttack(float damageOfEnemy){
		if (StopHaunt != null) {
			SkillGhost (false);
			StopHaunt ();
			StopHaunt = null;
		}
		// Damage of zero or less (e.g. a zero deltaShield or a DefenseRate of 1 or more) shows 0
		// and leaves HP untouched.
		if (HandleDamageEnemyAttack (damageOfEnemy) > 0) {
			float tempDamage = HandleDamageEnemyAttack (damageOfEnemy) * Random.Range (0.8f, 1f);
			CurrentHpOfUnit -= tempDamage;
			GameObject tempAnimationDamge = ObjectPoolExtensions.Spawn (animationDamge.gameObject, transform);
			tempAnimationDamge.transform.localScale = Vector3.one;
			tempAnimationDamge.GetComponent<DamgeAnimation> ().SetText (Mathf.CeilToInt(tempDamage) + "", true);
			ShowSliderHp ();
			if (CurrentHpOfUnit <= 0) {
				// The death is stored for any UnitID except 9, or for 9 when IsSkillZombie is set,
				// and only if the room isn't in the borrow list. Storing means a stock entry, an
				// emptied room, a death record (kept out of the tutorial list but still saved) and
				// a server delete.
				if ((UnitID != 9) || IsSkillZombie) {
					if (!AppMannager.Instance.IsExistInListRoomBorrow (RoomID - 1)) {
						LocalStorage.AddUnitReplaceToLocalStorage (UnitID, RoomID, UnitLevel, UnitExp);
						LocalStorage.ChangeUnitInRoom (RoomID,0,0,0, 0,0,string.Empty);
						StartGameController.Instance.ShowAllFireObject ();

						UnitDieData unitDie = new UnitDieData (UnitID, RoomID, UnitLevel, UnitExp, UnitRank, UnitSize, UnitLevelSkill, UnitNewName);
						if (!TutorialController.IsTutorial) {
							LocalStorage.ListUnitDieData.Add (unitDie);
						}
						LocalStorage.SaveUnitDieToLocalStorage ();

						AppMannager.Instance.ListUnitDieData.Add (unitDie);
						//send info
						APINetwork.Instance.DeleteUnit(currentRoomData.UnitIDOnServer);

					}
				}
				if (UnitID == 6) {
					StartGameController.Instance.DeleteMissSkillAtRoom (IndexRoom);
				}
				if (UnitID == 16) {
					if (StartGameController.Instance.GetRootSkillAtRoom (IndexRoom) != null) {
						ObjectPoolExtensions.Recycle<RootSkillController> (StartGameController.Instance.GetRootSkillAtRoom (IndexRoom));
					}
				}
				// Cancels this unit's tweens with false, so pending cooldown and heal callbacks
				// never run on the recycled object.
				LeanTween.cancel (gameObject,false);

				if (IsSkillZombie) {
					StartGameController.Instance.ListRoom [RoomID - 1].SetDataNotFormLocal (0, 0, 0,0,string.Empty,0);
				}
				// Hides this room's area. The loop breaks on the first active area and reaches i
				// == 11 only when all twelve are inactive, which resets the footer's deck
				// selection.
				if (StartGameController.Instance.ListAreaRoom.Count > 0) {
					if (StartGameController.Instance.ListAreaRoom [RoomID - 1].gameObject.activeInHierarchy) {
						StartGameController.Instance.ListAreaRoom [RoomID - 1].ShowAreaEnemy (false);
						for (int i = 0; i < 12; i++) {
							if (StartGameController.Instance.ListAreaRoom [i].gameObject.activeInHierarchy) {
								break;
							} else {
								if (i == 11) {
									PopupController.Instance.FooterGame.View.ResetImage ();
									PopupController.Instance.FooterGame.indexDeckSelected = -1;
								}
							}
						}
					}
				}
					
				GameObject tempDeadanimation = ObjectPoolExtensions.Spawn (deadAnimation.gameObject, transform.parent);
				tempDeadanimation.transform.localScale = Vector3.one;
				tempDeadanimation.GetComponent<DeadAnimation> ().Initdead (View.RectTrans.anchoredPosition,Mathf.CeilToInt(tempDamage) + "",true);

				// An enemy still held by SkillUnit19 is released back onto this slot.
				if (victimOfUnit19 != null) {
					
					CancelSkillUnit19 (victimOfUnit19);
				}

				SoundManager.Instance.PlaySE ("die_0");
				if (TutorialController.IsTutorial) {
					PopupController.Instance.tutorial.InitPartTutorial();
				}

				RecycleUnit ();
			}
		} else {
			GameObject tempAnimationDamge = ObjectPoolExtensions.Spawn (animationDamge.gameObject, transform);
			tempAnimationDamge.transform.localScale = Vector3.one;
			tempAnimationDamge.GetComponent<DamgeAnimation> ().SetText ("0"+ "", true);
		}
	}

	/// <summary>
	/// Returns enemyAttack × deltaShield × (1 − DefenseRate), e.g. 100 × 0.8 = 80, minus 80 × 0.25
	/// gives 60.
	/// </summary>
	public float HandleDamageEnemyAttack(float enemyAttack){
		enemyAttack = enemyAttack * deltaShield ;
		return enemyAttack - (enemyAttack * DefenseRate);
	}

	public void RecycleUnit() {
		ObjectPoolExtensions.Recycle (gameObject);
	}

	/// <summary>
	/// Holds an enemy. The unit shows skill art from UnitList[18] (UnitID 19). The enemy stops,
	/// loses its colliders and HP bar, has its tween cancelled, is parented to this unit at its
	/// origin, and leaves the floor grid. If no enemies are being created and it is the last one in
	/// ListEnemy, the result popup opens at once; otherwise CompleteSkillUnit19 runs after
	/// DetailValueSkill / 100 seconds, e.g. 300 gives 3 s.
	/// </summary>
	public void SkillUnit19(EnemyController enemy) {
		CanTap = false;
		View.UnitIcon.UnitAnimator.enabled = false;
		View.UnitIcon.ImgUnit.sprite = ResourcesManager.Instance.UnitList [18].Skill [UnitLevelSkill];

		victimOfUnit19 = enemy; 

		enemy.ChangeStatusStopToDoSomething (true);
		enemy.GetComponentInChildren<EnemySpace> ().GetComponent<CircleCollider2D>().enabled = false;

		// Disable click
		enemy.View.EnemyIcon.GetComponent<CircleCollider2D> ().enabled = false;

		// Hiden HP slide
		enemy.View.ShowSliderHp(false);
		enemy.isSkillUnit19 = true;

		LeanTween.cancel (enemy.idTween);
		enemy.transform.SetParent (transform);
		enemy.transform.SetAsFirstSibling ();
		enemy.View.RectTrans.anchoredPosition = Vector2.zero;

		StartGameController.Instance.ListFloor [CurrentStair - 1] [enemy.IndexSpace].enemyController = null;

		if (!StartGameController.Instance.ProcessCreateEnemy && StartGameController.Instance.ListEnemy.Count == 1) {
			StartGameController.Instance.MaoObject.CheckToMove = false;
			LocalStorage.NumberUnitSmallKill++;
			PopupController.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.ResultPopup, 0, true, 0, 0, 0, 0,
				null, string.Empty, 0, 0,string.Empty, null, 
				null, null, false, false, false, 20, 1.3f, false, 0, true, true, 0, 0, false, false ,"window", 0, 0);	
		} else {
			LeanTween.value (gameObject, 0, 1, DetailValueSkill / 100)
				.setOnComplete (() => {
					CompleteSkillUnit19(enemy);
				});
		}
	}

	/// <summary>
	/// Ends the hold as a kill. It restores the enemy's state, ends SkillGhost on any unit in
	/// enemyOntrigger.Ghost, counts the death and removes the enemy from ListEnemy. If none remain
	/// and none are being created, the result popup opens. It then pays out RedStone, recycles the
	/// enemy and fully heals this unit.
	/// </summary>
	public void CompleteSkillUnit19(EnemyController enemy) {
		CanTap = true;
		View.UnitIcon.UnitAnimator.enabled = true;
		victimOfUnit19 = null;
		enemy.ChangeStatusStopToDoSomething (false);
		enemy.GetComponentInChildren<EnemySpace> ().GetComponent<CircleCollider2D>().enabled = true;		
		enemy.View.EnemyIcon.GetComponent<CircleCollider2D> ().enabled = true;
		enemy.View.ShowSliderHp(true);
		enemy.isSkillUnit19 = false;
		enemy.isTouchBoss = false;

		if (enemy.enemyOntrigger.Ghost != null) {
			enemy.enemyOntrigger.Ghost.GetComponent<UnitController> ().SkillGhost (false);
			enemy.enemyOntrigger.Ghost = null;
		}

		StartGameController.Instance.CountEnemyDie++;
		StartGameController.Instance.ListEnemy.Remove (enemy);
		if (!StartGameController.Instance.ProcessCreateEnemy && StartGameController.Instance.ListEnemy.Count == 0) {
			StartGameController.Instance.MaoObject.CheckToMove = false;
			PopupController.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.ResultPopup, 0, true, 0, 0, 0, 0,
				null, string.Empty, 0, 0,string.Empty, null, 
				null, null, false, false, false, 20, 1.3f, false, 0, true, true, 0, 0, false, false, "window", 0, 0);	
		}
		PopupController.Instance.FooterGame.IncreaseBallFollowEnemy (enemy.RedStone);
		LeanTween.cancel (enemy.gameObject, false);
		ObjectPoolExtensions.Recycle (enemy.gameObject);

		RetryHpByUnitOther (HpOfUnit);
		// Each hold is counted once: here, or in SkillUnit19 when its popup path skips this
		// method.
		LocalStorage.NumberUnitSmallKill++;
	}

	/// <summary>
	/// Releases a held enemy without a kill. The enemy takes this unit's slot and screen position,
	/// moves back under the enemy layer, regains its colliders and HP bar, and resumes after 0.3 s.
	/// </summary>
	public void CancelSkillUnit19(EnemyController enemy) {
		CanTap = true;
		View.UnitIcon.UnitAnimator.enabled = true;
		victimOfUnit19 = null;

		StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace].isHaveEnemy = true;
		StartGameController.Instance.ListFloor [CurrentStair - 1] [IndexSpace].enemyController = enemy;
		enemy.IndexSpace = IndexSpace;
		enemy.View.ShowSliderHp(true);
		enemy.transform.SetParent (StartGameController.Instance.BodyGame.ListEnemyComponent.transform);

		enemy.View.RectTrans.anchoredPosition = View.RectTrans.anchoredPosition;
		enemy.GetComponentInChildren<EnemySpace> ().GetComponent<CircleCollider2D>().enabled = true;		
		enemy.View.EnemyIcon.GetComponent<CircleCollider2D> ().enabled = true;
		enemy.ChangeStopToDoSomethingFollowTime (0.3f, false);
		enemy.isSkillUnit19 = false;
	}
	/// <summary>
	/// True for UnitIDs 1, 2, 3, 4 and 19 only.
	/// </summary>
	public bool IsUnitSmall() {
		return (UnitID == 1 || UnitID == 2 || UnitID == 3 || UnitID == 4 || UnitID == 19) ? true : false;
	}
}
