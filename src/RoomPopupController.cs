/*
 * Drives the popup for one room: it loads that room's saved record from LocalStorage, works out
 * the unit's comfort score from its equipment and its neighbouring rooms, and renders the stats,
 * texts and button colours through RoomPopupView. Each button callback wired in SetEvenButton
 * checks the shared currentButton state, opens a confirm popup, and on confirm spends coins or
 * stones and writes the change to LocalStorage. It then calls GetDataAndSetViewRoomPopup again so
 * the view always reflects the stored record. GetRoomData must run before anything else reads the
 * cached fields, and ResetButtonNone returns the state to None once a flow ends or is cancelled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RoomPopupView))]
public class RoomPopupController : MonoBehaviour
{
		/// <summary>
		/// Boss sprite inside the popup. Its visibility is toggled opposite to
		/// StartGameController.MaoObject in the search, replace, delete, train and promotion flows.
		/// </summary>
		public MaoAnimation BossIcon;
		public PopupAnimation RoomParent;
		/// <summary>
		/// Runs the training sequence after HandleTrainUnit. It is only started when it is not
		/// already active and enabled.
		/// </summary>
		public UnitTrainController UnitTrainObject;

		/// <summary>
		/// Static data for the unit in this room, fetched by UnitID on every refresh. Leak,
		/// ColdAir, Type, RentType and the tips are read from it.
		/// </summary>
		private UnitData TempUnitData;
		/// <summary>
		/// Level-table row used for the experience bar: the next level's row below max level,
		/// otherwise the max level's row.
		/// </summary>
		private LevelUnitData tempLevelData;
		private float indexSliderExp;
		/// <summary>
		/// Comfort slider position in 0..1, mapped from SumSatisfy in -10..10.
		/// </summary>
		private float indexSliderSatisfy;

		/// <summary>
		/// Index into LocalStorage.ListRoomData. RoomID is the 1-based room number;
		/// StartGameController.ListRoom and ListRoomShow use RoomID - 1 for this room.
		/// </summary>
		private int IndexRoom;
		private int RoomID;
		private int UnitID;
		private int UnitLevel;
		private int UnitExp;
		private int FloorLevel;
		private int BedLevel;
		private int TvLevel;
		private int WindownLevel;
		private int DryMachineID;
		private int WetMachineID;
		private int AirFreshID;
		/// <summary>
		/// UnitSearch and UnitTrain equal 1 while the unit is away searching or training. Most
		/// actions are refused in that case (see CheckUnitToPlayButton).
		/// </summary>
		private int UnitSearch;
		private int UnitSteal;
		private int UnitTrain;
		private int UnitLevelSkill;
		/// <summary>
		/// Stored name string. UseNameUnitNew writes it as name + "+" + damage + "+" + HP, and the
		/// AppMannager getters read the parts back.
		/// </summary>
		private string UnitNewName;
		private string UnitCurrentName;
		private string FirstDetail;
		private string LastDetail;
		/// <summary>
		/// Holds LeakText, DryText or empty, as set by GetTextDamage. GoToWetOrDryMachine compares
		/// it against LeakText.
		/// </summary>
		private string LeakWalter;
		private string SoundNoisy;
		/// <summary>
		/// Comfort penalties from temperature, humidity and noise. Only their absolute values are
		/// subtracted in GetSatisfyCurrentRoom, but the sign of HumidityValue still chooses the
		/// wet/dry icon and offer.
		/// </summary>
		private int TemperatureValue;
		private int HumidityValue;
		private int SoundValue;
		private int SatisfyItemsRoom;
		/// <summary>
		/// Final comfort score, clamped to -10..10.
		/// </summary>
		private int SumSatisfy;

		/// <summary>
		/// Single-action lock. Search, train and promotion start only from None or Move, replace
		/// only from None, and equipment buttons only from None or Equipment.
		/// </summary>
		private RoomButtonType currentButton = RoomButtonType.None;
		/// <summary>
		/// Highest floor, bed and TV level. A tap at this level shows the "cannot upgrade further"
		/// popup instead of a price.
		/// </summary>
		private const int ITEM_MAX_LEVEL = 6;
		private int ExpTrain;
		/// <summary>
		/// Set only by ShowUnitNormal, so it reflects the last normal render.
		/// </summary>
		bool IsLevelSkill = false;

		public const string LeakText = "ジメジメしてる。";
		public const string DryText = "乾燥している。";

		/// <summary>
		/// Price of the pending purchase, in coins for floor, bed, TV and window, and in stones for
		/// the machines and the air conditioner. The later Handle* and GoBuyCoin methods read it.
		/// </summary>
		private int numberCoin = 0;
		/// <summary>
		/// Success step to run once GoBuyCoin has covered a coin shortfall with stones. It is
		/// cleared on each success and when stones are insufficient.
		/// </summary>
		private CallBack BuyItemSuccess;
		public GameObject DeleteTxt;
		public RoomPopupView View;
		/// <summary>
		/// Stones the player receives for dismissing the unit. GoToDelete recomputes it before the
		/// confirm popup, so the initial 5 is overwritten on that path.
		/// </summary>
		int StoneUseDelete = 5;
		/// <summary>
		/// Opens the popup for the room at index. State is reset first, then the data is loaded and
		/// rendered. Only then is the ROOM_SHOW popup opened, because its arguments come from the
		/// freshly loaded fields.
		/// </summary>
		public void InitRoomPopup (int index)
		{
				gameObject.SetActive (true);
				RoomParent.StartPopupAnimation ();
				BuyItemSuccess = null;
				IndexRoom = index;
				numberCoin = 0;
				ResetButtonNone ();
				View.EffectUpSkill.gameObject.SetActive (false);
				BossIcon.InitMaoAnimation (Singleton<ResourcesManager>.Instance.MaoList [0]);
				BossIcon.ShowMaoObject (false);
				GetDataAndSetViewRoomPopup ();
				Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.ROOM_SHOW, 0, false, RoomID, UnitID, UnitLevel, UnitExp, null, UnitNewName, UnitSearch, UnitLevelSkill, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, false);
				SetEvenButton ();
				// Existing listeners are removed before adding one, so reopening the popup does
				// not stack several rename prompts on a single edit.
				View.NameUnitInput.onEndEdit.RemoveAllListeners ();
				View.NameUnitInput.onEndEdit.AddListener ((a) => {
						ShowPopupSaveNameUnit ();
				});
		}
		/// <summary>
		/// Asks whether to keep the edited name, but only when no other action holds currentButton.
		/// Otherwise the edit is left in the field without a prompt.
		/// </summary>
		public void ShowPopupSaveNameUnit ()
		{
				if (currentButton == RoomButtonType.None) {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "名前を変更しますか？", null, UseNameUnitFirst, UseNameUnitNew, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				}
		}
		/// <summary>
		/// Cancel branch of the rename prompt: puts the unchanged current name back into the input
		/// field.
		/// </summary>
		public void UseNameUnitFirst ()
		{
				Singleton<PopupController>.Instance.BgBlack.raycastTarget = false;
				View.SetNameUnitToField (UnitCurrentName);
		}
		public void UseNameUnitNew ()
		{
				Singleton<PopupController>.Instance.BgBlack.raycastTarget = false;
				// The damage and HP parts are taken from the existing stored string and appended
				// after the new display name, so a rename keeps those numbers. The refresh then
				// reloads the record, rebuilding UnitCurrentName from what was just saved.
				LocalStorage.ChangeUnitNewName (RoomID, View.GetNameUnitFromField () + "+" + AppMannager.GetUnitDamage (UnitNewName) + "+" + AppMannager.GetUnitHp (UnitNewName));
				GetDataAndSetViewRoomPopup ();
		}

		/// <summary>
		/// Refresh pipeline. GetRoomData fills the cached fields, TempUnitData is fetched for the
		/// unit, and GetTextDamage and GetSatisfyCurrentRoom derive the texts and scores that
		/// SetViewRoomPopup then draws, so the order matters.
		/// </summary>
		public void GetDataAndSetViewRoomPopup ()
		{
				GetRoomData ();
				TempUnitData = Singleton<LoadJsonGameData>.Instance.GetUnitById (UnitID);
				GetTextDamage ();
				GetSatisfyCurrentRoom ();
				SetViewRoomPopup ();
		}

		/// <summary>
		/// Sets the frost-wall visuals and the humidity and noise texts. Rooms sit in rows of
		/// three: 1, 4, 7 and 10 start a row and 3, 6, 9 and 12 end one. ListRoom[RoomID] is the
		/// right neighbour, ListRoom[RoomID - 2] the left neighbour, and ListRoom[RoomID - 4] the
		/// room three places earlier, in the previous row.
		/// </summary>
		public void GetTextDamage ()
		{
				LeakWalter = string.Empty;
				SoundNoisy = string.Empty;
				View.ShowWallLeft (false);
				View.ShowWallRight (false);
				// An installed air conditioner (AirFreshID non-zero) suppresses the cold-wall
				// visuals entirely.
				if (AirFreshID == 0) {
						// A row-start room has only a right neighbour to check. A row-end room has
						// only a left neighbour. Middle rooms check both sides and may show both
						// walls.
						if (RoomID == 1 || RoomID == 4 || RoomID == 7 || RoomID == 10) {
								if (Singleton<StartGameController>.Instance.ListRoom [RoomID].TemperatureType == RoomTemperatureType.Cold) {
										View.ShowWallRight (true);
								}
						} else if (RoomID == 3 || RoomID == 6 || RoomID == 9 || RoomID == 12) {
								if (Singleton<StartGameController>.Instance.ListRoom [RoomID - 2].TemperatureType == RoomTemperatureType.Cold) {
										View.ShowWallLeft (true);
								}
						} else {
								if (Singleton<StartGameController>.Instance.ListRoom [RoomID - 2].TemperatureType == RoomTemperatureType.Cold &&
										Singleton<StartGameController>.Instance.ListRoom [RoomID].TemperatureType == RoomTemperatureType.Cold) {
										View.ShowWallLeft (true);
										View.ShowWallRight (true);
								} else if (Singleton<StartGameController>.Instance.ListRoom [RoomID - 2].TemperatureType == RoomTemperatureType.Cold) {
										View.ShowWallLeft (true);
								} else if (Singleton<StartGameController>.Instance.ListRoom [RoomID].TemperatureType == RoomTemperatureType.Cold) {
										View.ShowWallRight (true);
								}
						}
				}
				// A wet floor gives LeakText unless the unit's Leak is 2, in which case no text is
				// shown.
				if (IsFloorWater ()) {
						if (TempUnitData.Leak == 2) {
								LeakWalter = string.Empty;
						} else {
								LeakWalter = LeakText;
						}
				} else if (TempUnitData.Leak == 2 && WetMachineID == 0) {
						if (RoomID >= 4 && Singleton<StartGameController>.Instance.ListRoom [RoomID - 4].HumidityType == RoomHumidityType.Wet) {
						} else {
								LeakWalter = DryText;
						}
				}
				// The RoomID >= 4 guard keeps index RoomID - 4 from going negative for first-row
				// rooms.
				if (RoomID >= 4 && Singleton<StartGameController>.Instance.ListRoom [RoomID - 4].SoundType == RoomSoundType.Noisy) {
						SoundNoisy = "上がうるさい。";
				}
		}

		/// <summary>
		/// The floor is wet when the previous-row room is Wet and either no dry machine is fitted,
		/// or the unit's Leak is 2 even with one. First-row rooms (RoomID &lt; 4) never have a wet
		/// floor.
		/// </summary>
		bool IsFloorWater ()
		{
				if (DryMachineID == 0 && RoomID >= 4 && Singleton<StartGameController>.Instance.ListRoom [RoomID - 4].HumidityType == RoomHumidityType.Wet) {
						return true;
				} else if (TempUnitData.Leak == 2 && DryMachineID != 0 && RoomID >= 4 && Singleton<StartGameController>.Instance.ListRoom [RoomID - 4].HumidityType == RoomHumidityType.Wet) {
						return true;
				}
				return false;
		}

		/// <summary>
		/// Maps TemperatureValue to a comment: 1 and 2 give the two hot texts, -1 and -2 the two
		/// cold texts, and any other value an empty string.
		/// </summary>
		public string ComentTemperatureCurrentRoom ()
		{
				if (TemperatureValue == 1) {
						return "ちょっと暑い。";
				} else if (TemperatureValue == 2) {
						return "すごく暑い。";
				} else if (TemperatureValue == -1) {
						return "ちょっと寒い。";
				} else if (TemperatureValue == -2) {
						return "すごく寒い。";
				}
				return string.Empty;
		}

		/// <summary>
		/// Hooks the view's buttons to this controller. Each handler does its own eligibility
		/// check, so taps on greyed buttons still arrive and only play a sound.
		/// </summary>
		public void SetEvenButton ()
		{
				View.CloseCb = new OnTap (GoToClose);
				View.SearchCb = new OnTap (GoToSearch);
				View.ReplaceCb = new OnTap (GoToReplace);
				View.DeleteCb = new OnTap (GoToDelete);
				View.TrainCb = new OnTap (GoToTrain);
				View.LevelUpCb = new OnTap (GoToLevelSkillUnit);
				View.FloorCb = new OnTap (GoToFloor);
				View.BedCb = new OnTap (GoToBed);
				View.TvCb = new OnTap (GoToTv);
				View.WindownCb = new OnTap (GoToWindown);
				View.AirFreshCb = new OnTap (GoToAirFresh);
				View.DryOrWetMachineCb = new OnTap (GoToWetOrDryMachine);
		}

		public void GetRoomData ()
		{
				// All later logic reads these cached fields, not LocalStorage. Purchases write
				// LocalStorage and then reload through this method.
				var Temp = LocalStorage.ListRoomData [IndexRoom].Clone ();
				RoomID = Temp.RoomID;
				UnitID = Temp.UnitID;
				UnitLevel = Temp.UnitLevel;
				UnitExp = Temp.UnitExp;
				FloorLevel = Temp.FloorLevel;
				BedLevel = Temp.BedLevel;
				TvLevel = Temp.TVLevel;
				WindownLevel = Temp.WindownLevel;
				DryMachineID = Temp.DryMachineID;
				WetMachineID = Temp.WetMachineID;
				AirFreshID = Temp.AirFreshID;
				UnitSearch = Temp.UnitSearch;
				UnitSteal = Temp.UnitSteal;
				UnitTrain = Temp.UnitTrain;
				UnitLevelSkill = Temp.UnitLevelSkill;
				UnitNewName = Temp.UnitNewName;
				UnitCurrentName = AppMannager.GetUnitCurrentName (UnitNewName);
		}

		/// <summary>
		/// Builds SumSatisfy as the item bonus minus the size of the three penalties, then clamps
		/// it. Example: items 9, temperature -2, humidity 0, sound -6 gives 9 - 2 - 0 - 6 = 1. A
		/// raw -13 becomes -10.
		/// </summary>
		public void GetSatisfyCurrentRoom ()
		{
				SatisfyItemsRoom = InputFloorSatisfyData.SatisfyFloorLevel (FloorLevel) + InputBedSatisfyData.SatisfyBedLevel (BedLevel) + InputTVSatisfyData.SatisfyTvLevel (TvLevel);
				// The neighbour choice matches GetTextDamage. For middle rooms, both neighbours
				// Cold selects SatisfyCold and both Normal selects SatisfyNormal. Any mix falls
				// through to SatisfyCool. An air conditioner forces 0.
				if (AirFreshID == 0) {
						if (RoomID == 1 || RoomID == 4 || RoomID == 7 || RoomID == 10) {
								if (Singleton<StartGameController>.Instance.ListRoom [RoomID].TemperatureType == RoomTemperatureType.Cold) {
										TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyCool;
								} else {
										TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyNormal;
								}
						} else if (RoomID == 3 || RoomID == 6 || RoomID == 9 || RoomID == 12) {
								if (Singleton<StartGameController>.Instance.ListRoom [RoomID - 2].TemperatureType == RoomTemperatureType.Cold) {
										TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyCool;
								} else {
										TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyNormal;
								}
						} else {
								if (Singleton<StartGameController>.Instance.ListRoom [RoomID - 2].TemperatureType == RoomTemperatureType.Cold && Singleton<StartGameController>.Instance.ListRoom [RoomID].TemperatureType == RoomTemperatureType.Cold) {
										TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyCold;
								} else if (Singleton<StartGameController>.Instance.ListRoom [RoomID - 2].TemperatureType == RoomTemperatureType.Normal && Singleton<StartGameController>.Instance.ListRoom [RoomID].TemperatureType == RoomTemperatureType.Normal) {
										TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyNormal;
								} else {
										TemperatureValue = InputUnitHaveColdData.GetSetisfyUnitColdByType (TempUnitData.ColdAir).SatisfyCool;
								}
						}
				} else {
						TemperatureValue = 0;
				}
				// First-row rooms have no previous-row room, so they are treated as dry: a wet
				// machine cancels the penalty. A Wet room in the previous row is cancelled by a
				// dry machine instead.
				if (RoomID < 4) {
						if (WetMachineID != 0) {
								HumidityValue = 0;
						} else {
								HumidityValue = InputUnitHaveWetData.GetSetisfyUnitWetdByType (TempUnitData.Leak).SatisfyNoWater;
						}
				} else if (Singleton<StartGameController>.Instance.ListRoom [RoomID - 4].HumidityType == RoomHumidityType.Wet) {
						if (DryMachineID != 0) {
								HumidityValue = 0;
						} else {
								HumidityValue = InputUnitHaveWetData.GetSetisfyUnitWetdByType (TempUnitData.Leak).SatisfyHaveWater;
						}
				} else {
						if (WetMachineID != 0) {
								HumidityValue = 0;
						} else {
								HumidityValue = InputUnitHaveWetData.GetSetisfyUnitWetdByType (TempUnitData.Leak).SatisfyNoWater;
						}
				}
				if (RoomID < 4) {
						SoundValue = 0;
				} else if (Singleton<StartGameController>.Instance.ListRoom [RoomID - 4].SoundType == RoomSoundType.Noisy) {
						// Noise from the previous-row room is a fixed penalty of 6.
						SoundValue = -6;
				} else {
						SoundValue = 0;
				}
				SumSatisfy = SatisfyItemsRoom - Mathf.Abs (TemperatureValue) - Mathf.Abs (HumidityValue) - Mathf.Abs (SoundValue);
				if (SumSatisfy < -10) {
						SumSatisfy = -10;
				} else if (SumSatisfy > 10) {
						SumSatisfy = 10;
				}
		}

		/// <summary>
		/// Both values are rounded up, so 12.1 HP shows as 13. They are computed from the damage
		/// and HP stored in UnitNewName plus skill tier, level and room index.
		/// </summary>
		public void SetNumberHPAndAT ()
		{
				View.SetNumberHP (Mathf.CeilToInt (InputRoomSatisfyData.GetHpOfUnitInRoom (AppMannager.GetUnitHp (UnitNewName), SumSatisfy, UnitLevelSkill, IndexRoom)));
				View.SetNumberAT (Mathf.CeilToInt (InputRoomSatisfyData.GetDamageOfUnitLevel (UnitID, AppMannager.GetUnitDamage (UnitNewName), UnitLevel, UnitLevelSkill, IndexRoom)));
		}

		public void SetViewRoomPopup ()
		{
				Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame ();
				// UnitID 0 means the room is empty. A unit with UnitSearch or UnitTrain equal to 1
				// is drawn dimmed with every action button grey.
				if (UnitID == 0) {
						ShowUnitNull ();
				} else if (UnitID != 0 && UnitSearch != 1 && UnitTrain != 1) {
						ShowUnitNormal ();
				} else if (UnitID != 0 && (UnitSearch == 1 || UnitTrain == 1)) {
						ShowUnitWhenSearchOrTrain ();
				}
				View.SetNumberLevel (UnitLevel);
				// Maps -10..10 onto 0..1. For example, SumSatisfy 4 gives (4 + 10) / 20 = 0.7, and
				// -10 gives 0.
				indexSliderSatisfy = ((float)(SumSatisfy + 10)) / 20;
				View.SetSliderSatisfy (indexSliderSatisfy);
				if (IsFloorWater ()) {
						View.ShowFloorWater (true);
				} else {
						View.ShowFloorWater (false);
				}
				// Item levels are treated as 1-based and icons as 0-based, so level 1 shows icon
				// 0.
				View.SetFloorIcon (FloorLevel - 1);
				View.SetBedIcon (BedLevel - 1);
				View.SetTvIcon (TvLevel - 1);
				View.SetWindownIcon (WindownLevel - 1);
				// Icon 1 marks an installed air conditioner (AirFreshID 3). Icon 0 is shown when
				// there is a temperature penalty it could remove. Otherwise the icon is hidden.
				if (AirFreshID == 3) {
						View.SetAirFreshIcon (1);
				} else {
						if (TemperatureValue != 0) {
								View.SetAirFreshIcon (0);
						} else {
								View.ShowAirFreshIcon (false);
						}
				}
				// Hidden first. Only the branches below that select a variant set it again, so a
				// room matching none of them shows no wet/dry icon.
				View.ShowWetOrDryIcon (false);
				// A humidity penalty or any leak text selects variant 0. Variant 1 follows a wet
				// machine (ID 1) and variant 2 a dry machine (ID 2), depending on the unit's Leak.
				if (HumidityValue < 0 || !string.IsNullOrEmpty (LeakWalter)) {
						View.SetWetOrDryIcon (0);
				} else if (TempUnitData.Leak == 2 && RoomID >= 4 && Singleton<StartGameController>.Instance.ListRoom [RoomID - 4].HumidityType == RoomHumidityType.Wet) {
						if (WetMachineID == 1) {
								View.SetWetOrDryIcon (1);
						}
				} else if (TempUnitData.Leak == 2 && WetMachineID == 1) {
						View.SetWetOrDryIcon (1);
				} else if (TempUnitData.Leak == 2 && DryMachineID == 2) {
						View.SetWetOrDryIcon (2);
				} else if (TempUnitData.Leak == 1 && DryMachineID == 2) {
						View.SetWetOrDryIcon (2);
				}
				View.SetTxtSearh ("探索");
				View.SetTxtDelete ("移動");
				View.SetTxtTrain ("訓練");
				View.SetTxtLevelUp ("昇進");
		}

		/// <summary>
		/// Renders an idle unit. The sprite is UnitList[UnitID - 1] (unit IDs start at 1), indexed
		/// by skill tier.
		/// </summary>
		public void ShowUnitNormal ()
		{
				View.SetUnitIcon (Singleton<ResourcesManager>.Instance.UnitList [UnitID - 1].UnitLevel [UnitLevelSkill]);
				View.ShowUnitBlack (false);
				View.SetNameUnitToField (UnitCurrentName);
				SetNumberHPAndAT ();
				View.SetDefendTxt (TempUnitData.Defense);
				View.SetSkillTxt (UnitLevelSkill);
				FirstDetail = InputRoomData.GetUnitSizeTxt (TempUnitData.Type) +
				" " + InputRoomData.GetUnitLimitTxt (TempUnitData.Limit) + " " +
				InputRoomData.GetUnitBonusTxt (UnitID) + "\n" + InputRoomData.GetUnitSkillTxt (TempUnitData.Skill) +
				"\n" + TempUnitData.DetailSkill;
				// The lower detail joins the temperature, leak and noise comments in that order.
				// The room's tip is used only when all three are empty.
				LastDetail = string.Empty;
				if (!string.IsNullOrEmpty (ComentTemperatureCurrentRoom ()))
						LastDetail += ComentTemperatureCurrentRoom ();
				if (!string.IsNullOrEmpty (LeakWalter))
						LastDetail += LeakWalter;
				if (!string.IsNullOrEmpty (SoundNoisy))
						LastDetail += SoundNoisy;
				if (string.IsNullOrEmpty (LastDetail)) {
						LastDetail = GetTip ();
				}
				View.SetDamageText (LastDetail);
				View.SetDetailUnit (FirstDetail, LastDetail, ComentTemperatureCurrentRoom ());
				// Past the max level, the max level's row is used so the bar still has a divisor.
				if (UnitLevel < AppMannager.MaxLevelUnit)
						tempLevelData = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel (UnitLevel + 1);
				else
						tempLevelData = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel (AppMannager.MaxLevelUnit);

				// Example: UnitExp 30 against ExperiencePay 120 fills the bar to 0.25. Any ratio
				// of 1 or more is capped at a full bar.
				indexSliderExp = UnitExp / (float)tempLevelData.ExperiencePay;
				if (indexSliderExp >= 1) {
						View.SetSliderEX (1);
				} else {
						View.SetSliderEX (indexSliderExp);
				}
				if (UnitLevel < AppMannager.MaxLevelUnit) {
						View.SetLevelExpText (UnitExp, tempLevelData.ExperiencePay);
				} else {
						View.SetMaxExp ();
				}
				if (CheckGoSearch ()) {//active search => red button
						View.SetSearchIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonRed);
				} else {//disabled search => gray button
						View.SetSearchIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
				}
				// The replace button turns grey while move mode is active; StopReplaceUnit turns
				// it red again.
				if (Singleton<AppMannager>.Instance.IsReplace) {
						View.SetReplaceIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
				} else {
						View.SetReplaceIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonRed);
				}

				// Training needs at least one ticket and a level below the max, the same test
				// GoToTrain applies.
				if (LocalStorage.TicketMoney > 0 && UnitLevel < AppMannager.MaxLevelUnit) {//active train => red button
						View.SetTrainIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonRed);
				} else {
						View.SetTrainIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
				}
				// Promotion opens at level 10, 20 and 30 for skill tiers 0, 1 and 2. IsLevelSkill
				// is only set here, so GoToLevelSkillUnit also checks that the unit is home and
				// free.
				if ((UnitLevelSkill == 0 && UnitLevel >= 10) || (UnitLevelSkill == 1 && UnitLevel >= 20) || (UnitLevelSkill == 2 && UnitLevel >= 30)) {
						View.SetLevelUpIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonRed);
						IsLevelSkill = true;
				} else {
						View.SetLevelUpIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
						IsLevelSkill = false;
				}
		}

		/// <summary>
		/// Same rendering as ShowUnitNormal, but the unit is shown blacked out. All action buttons
		/// are grey, and IsLevelSkill is left unchanged.
		/// </summary>
		public void ShowUnitWhenSearchOrTrain ()
		{
				View.SetUnitIcon (Singleton<ResourcesManager>.Instance.UnitList [UnitID - 1].UnitLevel [UnitLevelSkill]);
				View.ShowUnitBlack (true);
				View.SetNameUnitToField (UnitCurrentName);
				SetNumberHPAndAT ();
				View.SetDefendTxt (TempUnitData.Defense);
				View.SetSkillTxt (UnitLevelSkill);
				FirstDetail = InputRoomData.GetUnitSizeTxt (TempUnitData.Type) + " " + InputRoomData.GetUnitLimitTxt (TempUnitData.Limit) + " " + InputRoomData.GetUnitBonusTxt (UnitID) + "\n" + InputRoomData.GetUnitSkillTxt (TempUnitData.Skill) + "\n" + TempUnitData.DetailSkill;
				LastDetail = string.Empty;
				if (!string.IsNullOrEmpty (ComentTemperatureCurrentRoom ()))
						LastDetail += ComentTemperatureCurrentRoom ();
				if (!string.IsNullOrEmpty (LeakWalter))
						LastDetail += LeakWalter;
				if (!string.IsNullOrEmpty (SoundNoisy))
						LastDetail += SoundNoisy;
				if (string.IsNullOrEmpty (LastDetail)) {
						LastDetail = GetTip ();
				}
				View.SetDamageText (LastDetail);
				View.SetDetailUnit (FirstDetail, LastDetail, ComentTemperatureCurrentRoom ());
				if (UnitLevel < AppMannager.MaxLevelUnit)
						tempLevelData = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel (UnitLevel + 1);
				else
						tempLevelData = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel (AppMannager.MaxLevelUnit);

				indexSliderExp = UnitExp / (float)tempLevelData.ExperiencePay;
				if (indexSliderExp >= 1) {
						View.SetSliderEX (1);
				} else {
						View.SetSliderEX (indexSliderExp);
				}
				if (UnitLevel < AppMannager.MaxLevelUnit) {
						View.SetLevelExpText (UnitExp, tempLevelData.ExperiencePay);
				} else {
						View.SetMaxExp ();
				}
				//return gray button with all button
				View.SetSearchIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
				View.SetReplaceIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
				View.SetTrainIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
				View.SetLevelUpIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
		}

		/// <summary>
		/// Empty-room defaults: no icon or name, zeroed stats and experience, defence and skill set
		/// to 5, and every action button grey.
		/// </summary>
		public void ShowUnitNull ()
		{
				View.SetUnitIcon (null);
				View.ShowUnitBlack (false);
				View.SetNameUnitToField (null);
				//return text default when dont have data
				FirstDetail = string.Empty;
				LastDetail = string.Empty;
				View.SetDetailUnit (FirstDetail, LastDetail, string.Empty);
				View.SetNumberHP (0);
				View.SetNumberAT (0);
				View.SetDefendTxt (5);
				View.SetSkillTxt (5);
				indexSliderExp = 0f;
				View.SetLevelExpText (0, 0);
				View.SetSliderEX (indexSliderExp);
				//return gray button with all button
				View.SetSearchIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
				View.SetReplaceIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
				View.SetTrainIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
				View.SetLevelUpIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonGray);
		}

		//set viewRoomPopup when delete a unit
		public void HandleRoomeDataAfterDelete ()
		{
				Singleton<SoundManager>.Instance.PlaySE ("run");
				// The stone reward computed in GoToDelete is added here, when the dismissal is
				// confirmed.
				LocalStorage.StoneMoney += StoneUseDelete;
				LocalStorage.GetListUnitReplaceFromLocalStorage (RoomID);
				LocalStorage.AddUnitReplaceToLocalStorage (UnitID, RoomID, UnitLevel, UnitExp);
				Singleton<APINetwork>.Instance.DeleteUnit (LocalStorage.ListRoomData [IndexRoom].UnitIDOnServer);

				// The cleared fields are written back so the stored room becomes empty.
				// StartGameController is then reloaded before the view renders the empty-room
				// state.
				UnitID = 0;
				UnitLevel = 0;
				UnitExp = 0;
				UnitNewName = string.Empty;
				UnitSearch = 0;
				LocalStorage.ChangeUnitInRoom (RoomID, UnitID, UnitLevel, UnitExp, UnitSearch, UnitLevelSkill, UnitNewName);
				LocalStorage.LoadDataFromLocalStorageToStartGame ();
				SetViewRoomPopup ();
				Singleton<StartGameController>.Instance.ListRoomShow [RoomID - 1].SetNoneUnitWindown ();
				Singleton<StartGameController>.Instance.ShowAgainOneRoomObject (RoomID - 1, false);
				CloseTextDelete ();
				Singleton<StartGameController>.Instance.ShowAllFireObject ();
				Singleton<PopupController>.Instance.HeaderGame.GoToClose ();
		}
		/// <summary>
		/// Tears down the popup and restores BgBlack raycasts, which ResetButtonNone turns off
		/// while this popup is in use.
		/// </summary>
		public void CloseRoomPopup ()
		{
				Singleton<PopupController>.Instance.RoomShow.HideAllRoomShow ();
				Singleton<StartGameController>.Instance.ShowAgainOneRoomObject (RoomID - 1, false);
				CloseTextDelete ();
				ResetButtonNone ();
				Singleton<PopupController>.Instance.BgBlack.raycastTarget = true;
				gameObject.SetActive (false);
		}

		public void GoToClose ()
		{
				Singleton<PopupController>.Instance.CloseCurrentPopup ();
		}



		#region GoToSearch
		/// <summary>
		/// True only for an occupied room whose unit is neither searching nor training. It gates
		/// search, replace, delete, train and promotion.
		/// </summary>
		public bool CheckUnitToPlayButton ()
		{
				if (UnitID != 0 && UnitSearch != 1 && UnitTrain != 1)
						return true;
				return false;
		}

		public void GoToSearch ()
		{
				// Search may also start from move mode. StopReplaceUnit leaves move mode before
				// the confirm popup opens, and cancelling runs ResetButtonNone.
				if (CheckUnitToPlayButton () && CheckGoSearch () && (currentButton == RoomButtonType.None || currentButton == RoomButtonType.Move)) {
						StopReplaceUnit ();
						ShowOneCurrentRoom (false);
						currentButton = RoomButtonType.Search;
						BossIcon.ShowMaoObject (false);
						Singleton<StartGameController>.Instance.MaoObject.ShowBossObject (true);
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "探索に出かけますか？\n次の戦闘には参加できなくなります", null, ResetButtonNone, HanldeUnitSearch, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				} else {
						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
				}
		}

		/// <summary>
		/// Units of Type 2 can never search. Otherwise fewer than a third of all units (integer
		/// division) may be out at once. With 10 units the limit is 3, so a fourth is refused. With
		/// fewer than 3 units the limit is 0 and nobody can go.
		/// </summary>
		public bool CheckGoSearch ()
		{
				if (TempUnitData.Type == 2) {
						return false;
				} else if (Singleton<StartGameController>.Instance.TotalNumberUnitGoSearch () >= (Singleton<StartGameController>.Instance.TotalNumberUnit () / 3))
						return false;
				else {
						if (UnitSearch != 0)
								return false;
						else
								return true;
				}
		}

		/// <summary>
		/// Marks the unit as searching in storage and reloads game state. It redraws the room
		/// object and room show, and refreshes this popup, which now uses the dimmed layout.
		/// </summary>
		public void HanldeUnitSearch ()
		{
				LocalStorage.ChangeUnitSearch (RoomID, 1);
				LocalStorage.LoadDataFromLocalStorageToStartGame ();
				Singleton<StartGameController>.Instance.ShowAgainOneRoomObject (RoomID - 1, false);
				Singleton<StartGameController>.Instance.ListRoomShow [RoomID - 1].ShowAgainRoomShow (RoomID - 1, 0, 0, 0, 0, null, string.Empty, 0, 0);
				GetDataAndSetViewRoomPopup ();
				Singleton<SoundManager>.Instance.PlaySE ("run");
				ResetButtonNone ();
				if (TutorialController.IsTutorial) {
						Singleton<PopupController>.Instance.tutorial.InitPartTutorial ();
				}
		}

		#endregion

		#region GoToReplace Delete

		/// <summary>
		/// Toggles move mode. A second tap while replacing leaves move mode and reopens the room
		/// view. Entering move mode requires the None state and shows the delete text.
		/// </summary>
		public void GoToReplace ()
		{
				if (Singleton<AppMannager>.Instance.IsReplace) {
						StopReplaceUnit ();
						ShowOneCurrentRoom ();
						Singleton<PopupController>.Instance.BgBlack.raycastTarget = false;
				} else {
						if (CheckUnitToPlayButton () && !Singleton<AppMannager>.Instance.IsReplace && currentButton == RoomButtonType.None) {
								currentButton = RoomButtonType.Move;
								Singleton<AppMannager>.Instance.IsReplace = true;
								ShowOneCurrentRoom (true, "tap_1");
								ShowTextDelete ();
								//set boss
								BossIcon.ShowMaoObject (true);
								Singleton<StartGameController>.Instance.MaoObject.ShowBossObject (false);
								GetDataAndSetViewRoomPopup ();
						} else {
								Singleton<SoundManager>.Instance.PlaySE ("tap_1");
						}
				}

		}

		/// <summary>
		/// Only available in move mode. Below level 5 the reward is 0. Otherwise it is (level - 4)
		/// × (RentType + 1), so level 7 with RentType 1 gives 3 × 2 = 6 stones.
		/// </summary>
		public void GoToDelete ()
		{
				if (CheckUnitToPlayButton () && Singleton<AppMannager>.Instance.IsReplace) {
						if (UnitLevel > 4) {
								StoneUseDelete = ((UnitLevel - 4) * (TempUnitData.RentType + 1));
						} else
								StoneUseDelete = 0;
						StopReplaceUnit ();
						ShowOneCurrentRoom (false);
						//set boss
						BossIcon.ShowMaoObject (true);
						Singleton<StartGameController>.Instance.MaoObject.ShowBossObject (false);
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "魔界石を獲得して魔物を解雇しますか？", string.Empty + StoneUseDelete + "$", CancelDeleteUnit, HandleRoomeDataAfterDelete, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				}
		}

		void CancelDeleteUnit ()
		{
				ShowOneCurrentRoom (false);
				ResetButtonNone ();
		}

		/// <summary>
		/// Does nothing unless move mode is on. Otherwise it switches move mode off and restores
		/// the state, the button colour, the hidden delete text and the boss visibility.
		/// </summary>
		void StopReplaceUnit ()
		{
				if (Singleton<AppMannager>.Instance.IsReplace) {
						Singleton<AppMannager>.Instance.IsReplace = false;
						currentButton = RoomButtonType.None;
						View.SetReplaceIcon (Singleton<ResourcesManager>.Instance.ButtonColorList.ButtonRed);
						CloseTextDelete ();
						Singleton<AppMannager>.Instance.CurrentRoomShow = false;
						Singleton<PopupController>.Instance.RoomShow.CloseRoomShowPopup ();
						//set boss
						BossIcon.ShowMaoObject (false);
						Singleton<StartGameController>.Instance.MaoObject.ShowBossObject (true);
				}
		}

		public void ShowTextDelete ()
		{
				DeleteTxt.gameObject.SetActive (true);
		}

		public void CloseTextDelete ()
		{
				DeleteTxt.gameObject.SetActive (false);
		}

		/// <summary>
		/// An empty nameSE selects the overload without a sound name, so PlaySE alone decides the
		/// sound.
		/// </summary>
		public void ShowOneCurrentRoom (bool PlaySE = true, string nameSE = "")
		{
				if (nameSE == string.Empty) {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.ROOM_SHOW, 0, false, RoomID, UnitID, UnitLevel, UnitExp, null, UnitNewName, UnitSearch, UnitLevelSkill, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, PlaySE);
				} else {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.ROOM_SHOW, 0, false, RoomID, UnitID, UnitLevel, UnitExp, null, UnitNewName, UnitSearch, UnitLevelSkill, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, PlaySE, nameSE);
				}
		}
		#endregion

		#region GoToTrain

		/// <summary>
		/// Requires a free unit, a ticket and a level below max, starting from None or Move. The
		/// confirm popup shows the unit's name, and its true flag sets this popup apart from the
		/// other confirms.
		/// </summary>
		public void GoToTrain ()
		{
				if (CheckUnitToPlayButton () && LocalStorage.TicketMoney > 0 && UnitLevel < AppMannager.MaxLevelUnit && (currentButton == RoomButtonType.None || currentButton == RoomButtonType.Move)) {
						StopReplaceUnit ();
						ShowOneCurrentRoom (false);
						currentButton = RoomButtonType.Train;
						//set boss
						BossIcon.ShowMaoObject (true);
						Singleton<StartGameController>.Instance.MaoObject.ShowBossObject (false);
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, UnitCurrentName, null, ResetButtonNone, HandleTrainUnit, true, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				} else {
						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
				}
		}

		/// <summary>
		/// The ticket is spent before anything else, and the experience gain is rolled once. The
		/// gain is stored in the room record and saved to the server, and the same ExpTrain value
		/// is handed to the training sequence.
		/// </summary>
		public void HandleTrainUnit ()
		{
				LocalStorage.TicketMoney--;
				Singleton<AppMannager>.Instance.numberTicketUsed++;
				Singleton<SoundManager>.Instance.PlaySE ("tap_1");
				ExpTrain = InputBonusExpAfterTrainData.ExpUnitAfterTrain ();
				LocalStorage.ChangeUnitTrain (RoomID, true);
				GetDataAndSetViewRoomPopup ();
				LocalStorage.ChangeUnitExpInRoom (RoomID, ExpTrain);
				Singleton<APINetwork>.Instance.SaveUnit (LocalStorage.ListRoomData [IndexRoom], 1, LocalStorage.ListRoomData [IndexRoom].UnitIDOnServer);
				if (!UnitTrainObject.isActiveAndEnabled) {
						// The callback refreshes the popup. When five tickets have been used, it
						// resets that counter and shows a full-screen ad.
						UnitTrainObject.InitUnitTrain (RoomID, UnitID, UnitLevel, ExpTrain, UnitLevelSkill, delegate() {
								GetDataAndSetViewRoomPopup ();
								if (Singleton<AppMannager>.Instance.numberTicketUsed == 5) {
										Singleton<AppMannager>.Instance.numberTicketUsed = 0;
										Singleton<AppMannager>.Instance.adsManager.ShowFullBoard();
								}
						});
				}
				if (TutorialController.IsTutorial) {
						Singleton<PopupController>.Instance.tutorial.InitPartTutorial ();
				}
				ResetButtonNone ();
		}

		#endregion

		#region Levelup UnitSkill

		/// <summary>
		/// Uses IsLevelSkill from the last normal render. With enough stones it offers the
		/// promotion; otherwise it offers the shop, with the same price in both popups.
		/// </summary>
		public void GoToLevelSkillUnit ()
		{
				if (CheckUnitToPlayButton () && IsLevelSkill && (currentButton == RoomButtonType.None || currentButton == RoomButtonType.Move)) {
						StopReplaceUnit ();
						ShowOneCurrentRoom (false);
						currentButton = RoomButtonType.Skill;
						//set boss
						BossIcon.ShowMaoObject (false);
						Singleton<StartGameController>.Instance.MaoObject.ShowBossObject (true);

						if (LocalStorage.StoneMoney >= GetStoneForUpSkillUnit ()) {
								Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, string.Empty, string.Empty + GetStoneForUpSkillUnit () + "$", ResetButtonNone, HandleLevelSkillUnit, false, true, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
						} else {
								Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "魔石が足りません！購入しますか？", string.Empty + GetStoneForUpSkillUnit () + "$", ResetButtonNone, GoToBuyStone, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
						}
				} else {
						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
				}
		}

		/// <summary>
		/// Closes the confirm popup and opens the normal shop. The callback then opens the SALE
		/// popup with this room's index.
		/// </summary>
		public void GoToBuyStone ()
		{
				Singleton<PopupController>.Instance.CloseCurrentPopup ();
				Singleton<PopupController>.Instance.OpenOnePopupButton (PopupType.SHOP_NORMAL, TrapType.None, delegate {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.SALE, IndexRoom, false, 0, 0, 0, 0, null, string.Empty, 0, 0, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				}, false);
		}

		/// <summary>
		/// Deducts the price computed from the current tier before ChangeUnitSkillInRoom raises it.
		/// The record is then saved to the server and the effect played.
		/// </summary>
		void HandleLevelSkillUnit ()
		{
				LocalStorage.StoneMoney -= GetStoneForUpSkillUnit ();
				LocalStorage.ChangeUnitSkillInRoom (RoomID);
				Singleton<APINetwork>.Instance.SaveUnit (LocalStorage.ListRoomData [IndexRoom], 1, LocalStorage.ListRoomData [IndexRoom].UnitIDOnServer);
				Singleton<StartGameController>.Instance.ShowAgainOneRoomObject (RoomID - 1, true);
				StartCoroutine (EffectUpSkill ());
				GetDataAndSetViewRoomPopup ();
				ResetButtonNone ();
		}

		/// <summary>
		/// Alternates the two level-up sprites four times at 0.15 s each, about 1.2 s in total,
		/// then hides the effect.
		/// </summary>
		IEnumerator EffectUpSkill ()
		{
				Singleton<SoundManager>.Instance.PlaySE ("pow");
				View.EffectUpSkill.gameObject.SetActive (true);
				for (int i = 0; i < 4; i++) {
						View.EffectUpSkill.sprite = Singleton<ResourcesManager>.Instance.LevelUpEffect [0];
						yield return new WaitForSeconds (0.15f);
						View.EffectUpSkill.sprite = Singleton<ResourcesManager>.Instance.LevelUpEffect [1];
						yield return new WaitForSeconds (0.15f);
				}
				View.EffectUpSkill.gameObject.SetActive (false);
		}

		/// <summary>
		/// The base price is CoinPay from the level 10, 20 or 30 row for tiers 0, 1 and 2 or
		/// higher. It is ×1 for Type 0, ×3 for Types 1–2 and ×5 otherwise. Example: CoinPay 40 and
		/// Type 2 give 120.
		/// </summary>
		public int GetStoneForUpSkillUnit ()
		{
				int tempSkillOnly = 0;
				if (UnitLevelSkill == 0) {
						tempSkillOnly = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel (10).CoinPay;
				} else if (UnitLevelSkill == 1) {
						tempSkillOnly = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel (20).CoinPay;
				} else {
						tempSkillOnly = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel (30).CoinPay;
				}
				if (TempUnitData.Type == 0)
						return tempSkillOnly;
				else if (TempUnitData.Type < 3)
						return tempSkillOnly * 3;
				else
						return tempSkillOnly * 5;
		}

		//MARK:FloorFunction
		public void GoToFloor ()
		{
				// The equipment buttons are refused for an empty room or a unit in training, and
				// while another non-equipment action holds the state.
				if (UnitID == 0 || UnitTrain != 0 || (currentButton != RoomButtonType.None && currentButton != RoomButtonType.Equipment)) {
						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
						return;
				}
				currentButton = RoomButtonType.Equipment;
				// The price is looked up for the next level before the max check. At
				// ITEM_MAX_LEVEL only the cancel-only popup is shown.
				numberCoin = InputFloorSatisfyData.PriceFloorLevel (FloorLevel + 1);
				if (FloorLevel == ITEM_MAX_LEVEL) {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "床はこれ以上強化できません", null, ResetButtonNone, null, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
						return;
				} else {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "満足度が上がる床を強化しますか？", string.Empty + numberCoin + "#", ResetButtonNone, HandleLevelFloor, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				}
		}

		public void HandleLevelFloor ()
		{
				// With too few coins the shortfall offer is shown instead. BuyItemSuccess is kept
				// so GoBuyCoin can finish this purchase. The last two popup values are the coins
				// used (rounded down to tens) and the stones needed.
				if (LocalStorage.CoinMoney < numberCoin) {
						BuyItemSuccess = BuyFloorSuccess;
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "不足分を魔石で購入しますか？", null, ResetButtonNone, GoBuyCoin, false, false, false, 20, 1.3f, false, 0.0f, true, false, LocalStorage.CoinMoney / 10 * 10, numberCoin / 10 - LocalStorage.CoinMoney / 10, false, true);
				} else {
						LocalStorage.CoinMoney -= numberCoin;
						BuyFloorSuccess ();
				}
		}

		/// <summary>
		/// Raises the cached level, saves it and re-renders, so the satisfy bonus includes the new
		/// floor.
		/// </summary>
		void BuyFloorSuccess ()
		{
				Singleton<SoundManager>.Instance.PlaySE ("buy");
				FloorLevel++;
				LocalStorage.ChangeFloorLevel (RoomID, FloorLevel);
				GetDataAndSetViewRoomPopup ();
				ResetButtonNone ();
				BuyItemSuccess = null;
		}

		/// <summary>
		/// Same flow as the floor, using the bed price and satisfy tables.
		/// </summary>
		public void GoToBed ()
		{
				if (UnitID == 0 || UnitTrain != 0 || (currentButton != RoomButtonType.None && currentButton != RoomButtonType.Equipment)) {
						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
						return;
				}
				currentButton = RoomButtonType.Equipment;
				numberCoin = InputBedSatisfyData.PriceBedLevel (BedLevel + 1);
				if (BedLevel == ITEM_MAX_LEVEL) {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "ベッドはこれ以上強化できません", null, ResetButtonNone, null, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
						return;
				} else {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "回復力が上がるベッドを強化しますか？", string.Empty + numberCoin + "#", ResetButtonNone, HandleLevelBed, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				}

		}

		public void HandleLevelBed ()
		{
				if (LocalStorage.CoinMoney < numberCoin) {
						BuyItemSuccess = BuyBedSuccess;
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "不足分を魔石で購入しますか？", null, ResetButtonNone, GoBuyCoin, false, false, false, 20, 1.3f, false, 0.0f, true, false, LocalStorage.CoinMoney / 10 * 10, numberCoin / 10 - LocalStorage.CoinMoney / 10, false, true);
				} else {
						LocalStorage.CoinMoney -= numberCoin;
						BuyBedSuccess ();
				}
		}

		void BuyBedSuccess ()
		{
				Singleton<SoundManager>.Instance.PlaySE ("buy");
				BedLevel++;
				LocalStorage.ChangeBedLevel (RoomID, BedLevel);
				GetDataAndSetViewRoomPopup ();
				ResetButtonNone ();
				BuyItemSuccess = null;
		}

		/// <summary>
		/// Same flow as the floor, using the TV price and satisfy tables.
		/// </summary>
		public void GoToTv ()
		{
				if (UnitID == 0 || UnitTrain != 0 || (currentButton != RoomButtonType.None && currentButton != RoomButtonType.Equipment)) {
						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
						return;
				}
				currentButton = RoomButtonType.Equipment;
				numberCoin = InputTVSatisfyData.PriceTvLevel (TvLevel + 1);
				if (TvLevel == ITEM_MAX_LEVEL) {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "テレビはこれ以上強化できません", null, ResetButtonNone, null, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
						return;
				} else {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "満足度が上がるテレビを強化しますか？", string.Empty + numberCoin + "#", ResetButtonNone, HandleLevelTv, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				}
		}

		public void HandleLevelTv ()
		{
				// On a direct coin purchase the tutorial advances as well. The shortfall path
				// through GoBuyCoin does not advance it.
				if (LocalStorage.CoinMoney < numberCoin) {
						BuyItemSuccess = BuyTvSuccess;
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "不足分を魔石で購入しますか？", null, ResetButtonNone, GoBuyCoin, false, false, false, 20, 1.3f, false, 0.0f, true, false, LocalStorage.CoinMoney / 10 * 10, numberCoin / 10 - LocalStorage.CoinMoney / 10, false, true);
				} else {
						LocalStorage.CoinMoney -= numberCoin;
						BuyTvSuccess ();
						if (TutorialController.IsTutorial) {
								Singleton<PopupController>.Instance.tutorial.InitPartTutorial ();
						}
				}
		}

		public void BuyTvSuccess ()
		{
				TvLevel++;
				Singleton<SoundManager>.Instance.PlaySE ("buy");
				LocalStorage.ChangeTvLevel (RoomID, TvLevel);
				GetDataAndSetViewRoomPopup ();
				ResetButtonNone ();
				BuyItemSuccess = null;
		}

		/// <summary>
		/// The window lock has a fixed price of 100 coins and is offered only while WindownLevel is
		/// below 2. At level 2 the tap just resets the state.
		/// </summary>
		public void GoToWindown ()
		{
				if (UnitID == 0 || UnitTrain != 0 || (currentButton != RoomButtonType.None && currentButton != RoomButtonType.Equipment)) {
						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
						return;
				}
				currentButton = RoomButtonType.Equipment;
				numberCoin = 100;
				if (WindownLevel < 2) {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "空き巣防止の鍵を取り付けますか？", string.Empty + numberCoin + "#", ResetButtonNone, HandleLevelWindown, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				} else {
						ResetButtonNone ();
				}
		}

		public void HandleLevelWindown ()
		{
				if (LocalStorage.CoinMoney < numberCoin) {
						BuyItemSuccess = BuyWindownSuccess;
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "不足分を魔石で購入しますか？", null, ResetButtonNone, GoBuyCoin, false, false, false, 20, 1.3f, false, 0.0f, true, false, LocalStorage.CoinMoney / 10 * 10, numberCoin / 10 - LocalStorage.CoinMoney / 10, false, true);
				} else {
						LocalStorage.CoinMoney -= 100;
						BuyWindownSuccess ();
				}
		}

		/// <summary>
		/// The lock always sets level 2. Game state is reloaded from LocalStorage as well, so
		/// StartGameController sees the new window level.
		/// </summary>
		void BuyWindownSuccess ()
		{
				WindownLevel = 2;
				Singleton<SoundManager>.Instance.PlaySE ("buy");
				LocalStorage.ChangeWindowLevel (RoomID, WindownLevel);
				LocalStorage.LoadDataFromLocalStorageToStartGame ();
				GetDataAndSetViewRoomPopup ();
				ResetButtonNone ();
				BuyItemSuccess = null;
		}

		/// <summary>
		/// The offer depends on the current texts and penalties. LeakText with no dry machine
		/// offers the dry machine (price entry 1). A negative HumidityValue offers the wet machine
		/// (entry 0) to Leak 2 units, or the dry machine to Leak 1 units. These are priced in
		/// stones.
		/// </summary>
		public void GoToWetOrDryMachine ()
		{
				if (UnitID == 0 || UnitTrain != 0 || (currentButton != RoomButtonType.None && currentButton != RoomButtonType.Equipment)) {
						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
						return;
				}
				currentButton = RoomButtonType.Equipment;
				numberCoin = 0;
				if (string.Equals (LeakWalter, LeakText) && DryMachineID == 0) {
						numberCoin = InputPriceItemNoLvData.ListPriceItemNoLvData [1].PriceItem;
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "除湿器を購入しますか？", string.Empty + numberCoin + "$", ResetButtonNone, HandleBuyDryMachine, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				} else if (HumidityValue < 0) {
						if (TempUnitData.Leak == 2 && WetMachineID == 0) {
								numberCoin = InputPriceItemNoLvData.ListPriceItemNoLvData [0].PriceItem;
								Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "加湿器を購入しますか？", string.Empty + numberCoin + "$", ResetButtonNone, HandleBuyWetMachine, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
						}
						if (TempUnitData.Leak == 1 && DryMachineID == 0) {
								numberCoin = InputPriceItemNoLvData.ListPriceItemNoLvData [1].PriceItem;
								Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "除湿器を購入しますか？", string.Empty + numberCoin + "$", ResetButtonNone, HandleBuyDryMachine, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
						}
				}
		}

		/// <summary>
		/// Paid in stones. If the player is short, it offers the shop with the same price and does
		/// not take the coin shortfall path.
		/// </summary>
		public void HandleBuyWetMachine ()
		{
				if (LocalStorage.StoneMoney < numberCoin) {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "魔石が足りません！購入しますか？", string.Empty + numberCoin + "$", ResetButtonNone, GoToBuyStone, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				} else {
						LocalStorage.StoneMoney -= numberCoin;
						BuyWetMachineSuccess ();
				}
		}

		/// <summary>
		/// Wet machine ID 1 and dry machine ID 2 are the values SetViewRoomPopup checks for the
		/// wet/dry icon variants.
		/// </summary>
		void BuyWetMachineSuccess ()
		{
				WetMachineID = 1;
				Singleton<SoundManager>.Instance.PlaySE ("buy");
				Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame ();
				LocalStorage.ChangeWetID (RoomID, true);
				GetDataAndSetViewRoomPopup ();
				ResetButtonNone ();
				BuyItemSuccess = null;
		}

		public void HandleBuyDryMachine ()
		{
				if (LocalStorage.StoneMoney < numberCoin) {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "魔石が足りません！購入しますか？", string.Empty + numberCoin + "$", ResetButtonNone, GoToBuyStone, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				} else {
						LocalStorage.StoneMoney -= numberCoin;
						BuyDryMachineSuccess ();
				}
		}

		void BuyDryMachineSuccess ()
		{
				DryMachineID = 2;
				Singleton<SoundManager>.Instance.PlaySE ("buy");
				Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame ();
				LocalStorage.ChangeDryID (RoomID, true);
				GetDataAndSetViewRoomPopup ();
				ResetButtonNone ();
				BuyItemSuccess = null;
		}

		public void GoToAirFresh ()
		{
				if (UnitID == 0 || UnitTrain != 0 || (currentButton != RoomButtonType.None && currentButton != RoomButtonType.Equipment)) {
						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
						return;
				}
				currentButton = RoomButtonType.Equipment;
				// Offered only when there is a temperature penalty and no air conditioner is
				// fitted. Otherwise the state stays Equipment until another reset.
				if (TemperatureValue != 0 && AirFreshID == 0) {
						numberCoin = InputPriceItemNoLvData.ListPriceItemNoLvData [2].PriceItem;
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "エアコンを購入しますか？", string.Empty + numberCoin + "$", ResetButtonNone, HandleBuyAirFresh, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				}
		}

		public void HandleBuyAirFresh ()
		{
				if (LocalStorage.StoneMoney < numberCoin) {
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "魔石が足りません！購入しますか？", string.Empty + numberCoin + "$", ResetButtonNone, GoToBuyStone, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
				} else {
						LocalStorage.StoneMoney -= numberCoin;
						BuyAirFreshSuccess ();
				}
		}

		/// <summary>
		/// AirFreshID 3 selects air-conditioner icon 1 and makes later refreshes force
		/// TemperatureValue to 0.
		/// </summary>
		void BuyAirFreshSuccess ()
		{
				AirFreshID = 3;
				Singleton<SoundManager>.Instance.PlaySE ("buy");
				Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame ();
				LocalStorage.ChangeAirFreshID (RoomID, true);
				GetDataAndSetViewRoomPopup ();
				ResetButtonNone ();
				BuyItemSuccess = null;
		}

		#endregion

		/// <summary>
		/// Ends any action: clears the lock and turns off BgBlack raycasts. It is the cancel
		/// callback of almost every confirm popup here.
		/// </summary>
		public void ResetButtonNone ()
		{
				Singleton<PopupController>.Instance.BgBlack.raycastTarget = false;
				currentButton = RoomButtonType.None;
		}

		/// <summary>
		/// Turns whole tens of coins plus stones into the price. With numberCoin 350 and 123 coins,
		/// 35 - 12 = 23 stones are needed. If the player has them, 23 stones and 120 coins are
		/// deducted, leaving 3 coins, and the stored success step runs.
		/// </summary>
		void GoBuyCoin ()
		{
				if (numberCoin / 10 - LocalStorage.CoinMoney / 10 > LocalStorage.StoneMoney) {
						BuyItemSuccess = null;
						Singleton<PopupController>.Instance.OpenOnePopupNoButton (PopupType.NORMAL_2_BUTTON, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "魔石が足りません！購入しますか？", string.Empty + (numberCoin / 10 - LocalStorage.CoinMoney / 10) + "$", ResetButtonNone, GoToBuyStone, false, false, false, 20, 1.3f, false, 0.0f, true, false, 0, 0, false, true);
						return;
				} else {
						LocalStorage.StoneMoney -= (numberCoin / 10 - LocalStorage.CoinMoney / 10);
						LocalStorage.CoinMoney -= (LocalStorage.CoinMoney / 10 * 10);
						if (BuyItemSuccess != null) {
								BuyItemSuccess ();
						}
				}
		}

		/// <summary>
		/// The tip comes from this room's indexTip, using ListRoom[RoomID - 1]. Values 1–4 pick
		/// Tip1–Tip4, and any other value gives an empty string.
		/// </summary>
		private string GetTip ()
		{
				var tipRoom = Singleton<StartGameController>.Instance.ListRoom [RoomID - 1].indexTip;
				if (tipRoom == 1) {
						return TempUnitData.Tip1;
				} else if (tipRoom == 2) {
						return TempUnitData.Tip2;
				} else if (tipRoom == 3) {
						return TempUnitData.Tip3;
				} else if (tipRoom == 4) {
						return TempUnitData.Tip4;
				}
				return string.Empty;
		}
}
