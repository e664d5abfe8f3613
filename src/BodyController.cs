/*
 * Spawns the board's UI pieces from prefabs under their parent containers and registers each new
 * controller in a list on StartGameController.Instance. The pieces are tombs, fires, stairs,
 * rooms, units, enemies, trap and area markers, and skill popups. Most positions come from a start
 * point plus a grid offset: column = index % columns times the X step, row = index / columns times
 * the Y step, with negative Y steps moving rows down. The area and fire methods build their list
 * only when it is empty; later calls reuse the stored controllers by position, so list order must
 * stay equal to grid index. Data comes from AppMannager.Instance.ListTrapOutRoomData, LocalStorage
 * room and grave data, and InputEnemyData.
 */
using UnityEngine;

public class BodyController : MonoBehaviour
{
	public GameObject ListGraveComponent;
	public GameObject TombPrefab;
	/// <summary>
	/// Negative X step: tombs in a row run leftward from START_POS_TOMB, and the zero Y step keeps
	/// every row at the same height.
	/// </summary>
	private const float X_DISTANCE_TOMB = -67F;
	private const float Y_DISTANCE_TOMB = +0F;


	public GameObject ListFireComponent;
	public GameObject FirePrefab;
	private const float X_DISTANCE_FIRE = +137F;
	private const float Y_DISTANCE_FIRE = -157F;


	public GameObject ListStairComponent;
	public GameObject StairPrefab;
	private const float X_DISTANCE_STAIR = +544F;
	private const float Y_DISTANCE_STAIR = -156.7F;

	public GameObject ListUnitComponent;
	public GameObject UnitPrefab;
	private const float X_DISTANCE_UNIT = +137F;
	private const float Y_DISTANCE_UNIT = -157F;


	public GameObject ListRoomComponent;
	public GameObject RoomPrefab;
	private const float X_DISTANCE_ROOM = +135.7F;
	private const float Y_DISTANCE_ROOM = -156.7F;

	public GameObject ListEnemyComponent;
	/// <summary>
	/// Enemies have no spacing constants; CreateOneEnemyObject places each one at START_POS_ENEMY1
	/// or START_POS_ENEMY2.
	/// </summary>
	public GameObject EnemyPrefab;



	public GameObject ListAreaTrapComponent;
	public GameObject AreaTrapPrefab;
	private const float X_DISTANCE_AREA_TRAP = +135F;
	private const float Y_DISTANCE_AREA_TRAP = -159F;

	public GameObject ListTrapRopeComponent;
	public GameObject TrapRopePrefab;
	private const float X_DISTANCE_TRAP_ROPE = +136F;
	private const float Y_DISTANCE_TRAP_ROPE = -156F;


	public GameObject ListAreaEnemyComponent;
	public GameObject AreaEnemyPrefab;

	public GameObject ListTrapEnemyComponent;
	public GameObject TrapEnemyPrefab;

	/// <summary>
	/// Area-room markers use AreaEnemyPrefab and the X/Y_DISTANCE_AREA_ENEMY spacing below, laid
	/// out as 3 columns from START_POS_AREA_ROOM.
	/// </summary>
	public GameObject ListAreaRoomComponent;
	private const float X_DISTANCE_AREA_ENEMY = +135.5F;
	private const float Y_DISTANCE_AREA_ENEMY = -157F;

	/// <summary>
	/// Area-tomb markers also use AreaEnemyPrefab; the zero Y step keeps all 9 of them in one row.
	/// </summary>
	public GameObject ListAreaTombComponent;
	private const float X_DISTANCE_AREA_TOMB = -69F;
	private const float Y_DISTANCE_AREA_TOMB = +0F;

	public GameObject UnitGraveParent;
	public GameObject UnitTombPrefab;
	private const float X_DISTANCE_UNIT_TOMB = -66F;
	private const float Y_DISTANCE_UNIT_TOMB = +0F;


	public GameObject ListAttackSale;
	public GameObject MissSkillPrefab;
	private const float X_DISTANCE_MISS = +137F;
	private const float Y_DISTANCE_MISS = -157F;

	public GameObject RootSkillPrefab;
	private const float X_DISTANCE_ROOT = +136.1F;
	private const float Y_DISTANCE_ROOT = -156.7F;


	/// <summary>
	/// Passed to each enemy and unit at init; nothing is spawned into it here.
	/// </summary>
	public GameObject ListBulletComponent;

	/// <summary>
	/// Grid origins (anchored positions) for each piece; the spacing constants above are added per
	/// column and row.
	/// </summary>
	private Vector2 START_POS_TOMB = new Vector2(+136F, +351F);
	private Vector2 START_POS_FIRE = new Vector2(-137F, +230F);
	private Vector2 START_POS_STAIR = new Vector2(-272F, +159F);
	private Vector2 START_POS_UNIT = new Vector2(-137F, +159F);
	private Vector2 START_POS_ROOM = new Vector2(-135.5F, +161F);
	private Vector2 START_POS_ENEMY1 = new Vector2(-275F, +351F);
	private Vector2 START_POS_ENEMY2 = new Vector2(-340F, +351F);
	private Vector2 START_POS_AREA_TRAP = new Vector2(-203F, +235F);
	private Vector2 START_POS_TRAP_ROPE = new Vector2(-204F, +226F);
	private Vector2 START_POS_AREA_ENEMY = new Vector2(-203F, +159F);
	private Vector2 START_POS_AREA_ROOM = new Vector2(-135F, +162F);
	private Vector2 START_POS_AREA_TOMB = new Vector2(+273F, +353F);
	private Vector2 START_POS_UNIT_TOMB = new Vector2(+135F, +351F);
	private Vector2 START_POS_MISS = new Vector2(-137F, +137F);
	private Vector2 START_POS_ROOT = new Vector2(-136.1F, +64.3F);

	/// <summary>
	/// Spawns one marker for each nonzero trap ID in the 1-based trap slot, placed in the 4x4
	/// trap-rope grid. For example, trapOutRoomID 6 gives index 5, column 1, row 1, which is
	/// (-204+136, 226-156) = (-68, 70).
	/// </summary>
	public void ShowTrapRopeByID(int trapOutRoomID)
	{
		Vector2 tempVector = new Vector2(0, 0);
		int indexTrap = trapOutRoomID - 1;
		// The loop stops when i reaches indexTrap, so for 0..15 tempVector ends as that slot's
		// grid position.
		for (int i = 0; i < 16; i++)
		{
			tempVector = START_POS_TRAP_ROPE + new Vector2((i % 4) * X_DISTANCE_TRAP_ROPE, (i / 4) * Y_DISTANCE_TRAP_ROPE);
			if (i == indexTrap)
			{
				break;
			}
		}
		if (AppMannager.Instance.ListTrapOutRoomData[indexTrap].TrapRopeID != 0)
		{
			TrapRopeController _tempTrapRope = CreateNewTrapRopeController(ListTrapRopeComponent.GetComponent<RectTransform>());
			StartGameController.Instance.ListTrapRope.Add(_tempTrapRope);
			_tempTrapRope.InitTrapRope(AppMannager.Instance.ListTrapOutRoomData[indexTrap].TrapRopeID, trapOutRoomID, tempVector);
		}
		// Rope and bat IDs are checked separately, so a slot with both gets two controllers at the
		// same position.
		if (AppMannager.Instance.ListTrapOutRoomData[indexTrap].TrapBatID != 0)
		{
			TrapRopeController _tempTrapRope = CreateNewTrapRopeController(ListTrapRopeComponent.GetComponent<RectTransform>());
			StartGameController.Instance.ListTrapRope.Add(_tempTrapRope);
			_tempTrapRope.InitTrapRope(AppMannager.Instance.ListTrapOutRoomData[indexTrap].TrapBatID, trapOutRoomID, tempVector);
		}
	}
	/// <summary>
	/// Each CreateNew* helper below follows this pattern: spawn the prefab under the parent, force
	/// local scale to one so the object keeps its own size, and return its controller component.
	/// </summary>
	public TrapRopeController CreateNewTrapRopeController(Transform parent)
	{
		GameObject _ListTrapRope = TrapRopePrefab.Spawn(parent);
		_ListTrapRope.transform.localScale = Vector3.one;
		return _ListTrapRope.GetComponent<TrapRopeController>();
	}

	/// <summary>
	/// Same as ShowTrapRopeByID, but for wall and beaten trap IDs on the area-enemy grid. For
	/// example, id 16 gives index 15, column 3, row 3, which is (-203+3*135.5, 159-3*157) = (203.5,
	/// -312).
	/// </summary>
	public void ShowTrapEnemyByID(int trapOutRoomID)
	{
		Vector2 tempVector = new Vector2(0, 0);
		int indexTrap = trapOutRoomID - 1;
		for (int i = 0; i < 16; i++)
		{
			tempVector = START_POS_AREA_ENEMY + new Vector2((i % 4) * X_DISTANCE_AREA_ENEMY, (i / 4) * Y_DISTANCE_AREA_ENEMY);
			if (i == indexTrap)
			{
				break;
			}
		}
		if (AppMannager.Instance.ListTrapOutRoomData[indexTrap].TrapWallID != 0)
		{
			TrapEnemyController _tempTrapEnemy = CreateNewTrapEnemyController(ListTrapEnemyComponent.GetComponent<RectTransform>());
			StartGameController.Instance.ListTrapEnemy.Add(_tempTrapEnemy);
			_tempTrapEnemy.InitTrapEnemy(AppMannager.Instance.ListTrapOutRoomData[indexTrap].TrapWallID, trapOutRoomID, tempVector);
		}
		if (AppMannager.Instance.ListTrapOutRoomData[indexTrap].TrapBeatenID != 0)
		{
			TrapEnemyController _tempTrapEnemy = CreateNewTrapEnemyController(ListTrapEnemyComponent.GetComponent<RectTransform>());
			StartGameController.Instance.ListTrapEnemy.Add(_tempTrapEnemy);
			_tempTrapEnemy.InitTrapEnemy(AppMannager.Instance.ListTrapOutRoomData[indexTrap].TrapBeatenID, trapOutRoomID, tempVector);
		}
	}
	public TrapEnemyController CreateNewTrapEnemyController(Transform parent)
	{
		GameObject _ListTrapEnemy = TrapEnemyPrefab.Spawn(parent);
		_ListTrapEnemy.transform.localScale = Vector3.one;
		return _ListTrapEnemy.GetComponent<TrapEnemyController>();
	}
	/// <summary>
	/// On the first call, creates the 16 area-trap markers in a 4x4 grid. Later calls re-show the
	/// stored ones and refresh them with the new type. ListTrapOutRoomData needs at least 16
	/// entries. For example, index 7 gives column 3, row 1, which is (-203+405, 235-159) = (202,
	/// 76).
	/// </summary>
	public void ShowAllAreaTrapRope(TrapType tempType)
	{
		if (StartGameController.Instance.ListAreaTrapRope.Count == 0)
		{
			for (int indexI = 0; indexI < 16; indexI++)
			{
				Vector2 tempVector = START_POS_AREA_TRAP + new Vector2((indexI % 4) * X_DISTANCE_AREA_TRAP, (indexI / 4) * Y_DISTANCE_AREA_TRAP);
				AreaTrapController _temp = CreateNewAreaTrapController(ListAreaTrapComponent.GetComponent<RectTransform>());
				_temp.InitAreaTrap(tempVector, tempType, AppMannager.Instance.ListTrapOutRoomData[indexI]);
				StartGameController.Instance.ListAreaTrapRope.Add(_temp);
			}
		}
		else
		{
			// Indexes 0..15 directly; this assumes the list was filled by the branch above and has
			// at least 16 entries.
			for (int indexI = 0; indexI < 16; indexI++)
			{
				StartGameController.Instance.ListAreaTrapRope[indexI].ShowAreaTrap(true);
				StartGameController.Instance.ListAreaTrapRope[indexI].ShowAgainAreTrap(tempType, AppMannager.Instance.ListTrapOutRoomData[indexI]);
			}
		}
	}
	public AreaTrapController CreateNewAreaTrapController(Transform parent)
	{
		GameObject _ListAreaTrap = AreaTrapPrefab.Spawn(parent);
		_ListAreaTrap.transform.localScale = Vector3.one;
		return _ListAreaTrap.GetComponent<AreaTrapController>();
	}


	/// <summary>
	/// Builds or refreshes the 16 area-enemy markers on the same 4x4 pattern as the trap areas,
	/// passing null room data and the trap-slot data for each index.
	/// </summary>
	public void ShowAllAreaTrapEnemy(TrapType tempType)
	{

		if (StartGameController.Instance.ListAreaEnemy.Count == 0)
		{
			for (int indexI = 0; indexI < 16; indexI++)
			{
				Vector2 tempVector = START_POS_AREA_ENEMY + new Vector2((indexI % 4) * X_DISTANCE_AREA_ENEMY, (indexI / 4) * Y_DISTANCE_AREA_ENEMY);
				AreaEnemyController _temp = CreateNewAreaEnemyController(ListAreaEnemyComponent.GetComponent<RectTransform>());
				_temp.InitAreaEnemy(tempVector, tempType, null, AppMannager.Instance.ListTrapOutRoomData[indexI]);
				StartGameController.Instance.ListAreaEnemy.Add(_temp);
			}
		}
		else
		{
			for (int indexI = 0; indexI < 16; indexI++)
			{
				StartGameController.Instance.ListAreaEnemy[indexI].ShowAreaEnemy(true);
				StartGameController.Instance.ListAreaEnemy[indexI].ShowAgainAreaEnemy(tempType, null, AppMannager.Instance.ListTrapOutRoomData[indexI]);
			}
		}
	}

	/// <summary>
	/// Builds or refreshes the 12 room areas (3 columns, 4 rows) with TrapType.TrapDemon whatever
	/// tempType is. Then it shows the area of each room whose unit has an HP proportion above 0 and
	/// at most 1.
	/// </summary>
	public void ShowAllAreaTrapDrink(TrapType tempType)
	{
		if (StartGameController.Instance.ListAreaRoom.Count == 0)
		{
			for (int indexI = 0; indexI < 12; indexI++)
			{
				Vector2 tempVector = START_POS_AREA_ROOM + new Vector2((indexI % 3) * X_DISTANCE_AREA_ENEMY, (indexI / 3) * Y_DISTANCE_AREA_ENEMY);
				AreaEnemyController _temp = CreateNewAreaEnemyController(ListAreaRoomComponent.GetComponent<RectTransform>());
				_temp.InitAreaEnemy(tempVector, TrapType.TrapDemon, LocalStorage.ListRoomData[indexI], null);
				// New room areas start hidden; the loop below shows only the qualifying ones.
				_temp.ShowAreaEnemy(false);
				StartGameController.Instance.ListAreaRoom.Add(_temp);
			}
		}
		else
		{
			for (int indexI = 0; indexI < 12; indexI++)
			{
				StartGameController.Instance.ListAreaRoom[indexI].ShowAgainAreaEnemy(TrapType.TrapDemon, LocalStorage.ListRoomData[indexI], null);
			}
		}

		//SHOW TRAP DRINK
		for (int indexFloor = 0; indexFloor < 4; indexFloor++)
		{
			// Checks unit slots 2, 4 and 6 of each floor; each maps to one of the floor's three
			// room areas.
			for (int indexUnit = 2; indexUnit < 8; indexUnit += 2)
			{
				if (StartGameController.Instance.ListFloor[indexFloor][indexUnit].isHaveUnit && StartGameController.Instance.ListFloor[indexFloor][indexUnit].unitController != null)
				{
					float proportionHp = StartGameController.Instance.ListFloor[indexFloor][indexUnit].unitController.GetProportionHp();
					if (proportionHp <= 1f && proportionHp > 0f)
					{
						if (indexFloor == 0 || indexFloor == 2)
						{
							// On floors 0 and 2 the columns run in reverse: slot 2 maps to column
							// 2, slot 4 to 1, slot 6 to 0. For example, floor 2, slot 6 gives area
							// 6+0 = 6.
							StartGameController.Instance.ListAreaRoom[indexFloor * 3 + (6 - indexUnit) / 2].ShowAreaEnemy(true);
						}
						else
						{
							// On floors 1 and 3 the columns run forward: slot 2 maps to 0, slot 6
							// to 2. For example, floor 1, slot 6 gives area 3+2 = 5.
							StartGameController.Instance.ListAreaRoom[indexFloor * 3 + (indexUnit - 2) / 2].ShowAreaEnemy(true);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds or refreshes the 12 room areas with tempType. For TrapSaw or TrapShield, it then
	/// shows the areas of rooms holding a unit whose unit data Type is 1 and that lacks that buff
	/// image. Any other type only builds or refreshes.
	/// </summary>
	public void ShowAllAreaTrapRoom(TrapType tempType)
	{
		if (StartGameController.Instance.ListAreaRoom.Count == 0)
		{
			for (int indexI = 0; indexI < 12; indexI++)
			{
				Vector2 tempVector = START_POS_AREA_ROOM + new Vector2((indexI % 3) * X_DISTANCE_AREA_ENEMY, (indexI / 3) * Y_DISTANCE_AREA_ENEMY);
				AreaEnemyController _temp = CreateNewAreaEnemyController(ListAreaRoomComponent.GetComponent<RectTransform>());
				_temp.InitAreaEnemy(tempVector, tempType, LocalStorage.ListRoomData[indexI], null);
				_temp.ShowAreaEnemy(false);
				StartGameController.Instance.ListAreaRoom.Add(_temp);
			}
		}
		else
		{
			for (int indexI = 0; indexI < 12; indexI++)
			{
				StartGameController.Instance.ListAreaRoom[indexI].ShowAgainAreaEnemy(tempType, LocalStorage.ListRoomData[indexI], null);
			}
		}

		if (tempType == TrapType.TrapSaw)
		{
			//SHOW TRAP SAW
			for (int indexFloor = 0; indexFloor < 4; indexFloor++)
			{
				for (int indexUnit = 2; indexUnit < 8; indexUnit += 2)
				{
					if (StartGameController.Instance.ListFloor[indexFloor][indexUnit].isHaveUnit && StartGameController.Instance.ListFloor[indexFloor][indexUnit].unitController != null)
					{
						// A unit already showing its saw image is skipped, so its area stays as
						// ShowAgainAreaEnemy or creation left it.
						if (!StartGameController.Instance.ListFloor[indexFloor][indexUnit].unitController.imgSaword.isActiveAndEnabled
							&& LoadJsonGameData.Instance.GetUnitById(StartGameController.Instance.ListFloor[indexFloor][indexUnit].unitController.UnitID).Type == 1)
						{
							if (indexFloor == 0 || indexFloor == 2)
							{
								// Uses the same floor/slot-to-area mapping as
								// ShowAllAreaTrapDrink.
								StartGameController.Instance.ListAreaRoom[indexFloor * 3 + (6 - indexUnit) / 2].ShowAreaEnemy(true);
							}
							else
							{
								StartGameController.Instance.ListAreaRoom[indexFloor * 3 + (indexUnit - 2) / 2].ShowAreaEnemy(true);
							}
						}
					}
				}
			}
		}
		else if (tempType == TrapType.TrapShield)
		{
			//SHOW TRAP SHIELD
			for (int indexFloor = 0; indexFloor < 4; indexFloor++)
			{
				for (int indexUnit = 2; indexUnit < 8; indexUnit += 2)
				{
					if (StartGameController.Instance.ListFloor[indexFloor][indexUnit].isHaveUnit && StartGameController.Instance.ListFloor[indexFloor][indexUnit].unitController != null)
					{
						// Same test as the saw case, but against the shield image.
						if (!StartGameController.Instance.ListFloor[indexFloor][indexUnit].unitController.imgShield.isActiveAndEnabled
							&& LoadJsonGameData.Instance.GetUnitById(StartGameController.Instance.ListFloor[indexFloor][indexUnit].unitController.UnitID).Type == 1)
						{
							if (indexFloor == 0 || indexFloor == 2)
							{
								StartGameController.Instance.ListAreaRoom[indexFloor * 3 + (6 - indexUnit) / 2].ShowAreaEnemy(true);
							}
							else
							{
								StartGameController.Instance.ListAreaRoom[indexFloor * 3 + (indexUnit - 2) / 2].ShowAreaEnemy(true);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds or re-shows 9 tomb areas in one row from (273, 353), stepping -69 in X. With 9
	/// columns, indexI % 9 is indexI and indexI / 9 is 0. For example, index 8 is at 273-552 =
	/// -279.
	/// </summary>
	public void ShowAllAreaTomb()
	{
		if (StartGameController.Instance.ListAreaTomb.Count == 0)
		{
			for (int indexI = 0; indexI < 9; indexI++)
			{
				Vector2 tempVector = START_POS_AREA_TOMB + new Vector2((indexI % 9) * X_DISTANCE_AREA_TOMB, (indexI / 9) * Y_DISTANCE_AREA_TOMB);
				AreaEnemyController _temp = CreateNewAreaEnemyController(ListAreaTombComponent.GetComponent<RectTransform>());
				_temp.InitAreaEnemy(tempVector, TrapType.None, null, null);
				StartGameController.Instance.ListAreaTomb.Add(_temp);
			}
		}
		else
		{
			for (int indexI = 0; indexI < 9; indexI++)
			{
				StartGameController.Instance.ListAreaTomb[indexI].ShowAreaEnemy(true);
			}
		}
	}
	/// <summary>
	/// Shared by the area-enemy, area-room and area-tomb markers; only their parent container
	/// differs.
	/// </summary>
	public AreaEnemyController CreateNewAreaEnemyController(Transform parent)
	{
		GameObject _ListAreaEnemy = AreaEnemyPrefab.Spawn(parent);
		_ListAreaEnemy.transform.localScale = Vector3.one;
		return _ListAreaEnemy.GetComponent<AreaEnemyController>();
	}

	/// <summary>
	/// Spawns one tomb per grave entry, 6 per row. Because Y_DISTANCE_TOMB is zero, index 6 lands
	/// on index 0's position. There is no check for an already filled ListGrave, so each call
	/// appends a new set.
	/// </summary>
	public void ShowGraveObject()
	{
		int indexI = 0;
		foreach (var tempGrave in LocalStorage.ListGraveData)
		{
			Vector2 tempVector = START_POS_TOMB + new Vector2((indexI % 6) * X_DISTANCE_TOMB, (indexI / 6) * Y_DISTANCE_TOMB);
			TombController _temp = CreateNewTombController(ListGraveComponent.GetComponent<RectTransform>());
			_temp.InitTombObject(tempGrave, tempVector);
			StartGameController.Instance.ListGrave.Add(_temp);
			indexI += 1;
		}
	}
	public TombController CreateNewTombController(Transform parent)
	{
		GameObject _ListTomb = TombPrefab.Spawn(parent);
		_ListTomb.transform.localScale = Vector3.one;
		return _ListTomb.GetComponent<TombController>();
	}
	/// <summary>
	/// Spawns 12 rooms in 3 columns by 4 rows. For example, room 4 is at (-135.5+135.7, 161-156.7)
	/// = (0.2, 4.3). Like ShowGraveObject, it appends on every call.
	/// </summary>
	public void ShowAllRoomObject()
	{
		for (int indexI = 0; indexI < 12; indexI++)
		{
			Vector2 tempVector = START_POS_ROOM + new Vector2((indexI % 3) * X_DISTANCE_ROOM, (indexI / 3) * Y_DISTANCE_ROOM);
			RoomController _temp = CreateNewRoomController(ListRoomComponent.GetComponent<RectTransform>());
			_temp.InitRoomObject(indexI, tempVector);
			StartGameController.Instance.ListRoom.Add(_temp);
		}
	}
	public RoomController CreateNewRoomController(Transform parent)
	{
		GameObject _ListRoom = RoomPrefab.Spawn(parent);
		_ListRoom.transform.localScale = Vector3.one;
		return _ListRoom.GetComponent<RoomController>();
	}
	/// <summary>
	/// Creates 8 stairs: stair 0 at a fixed point, then stairs 1..7 alternating between x = -272
	/// and x = +272. Each pair drops 156.7, so stair 3 (indexI 2) is at (-272, 2.3).
	/// </summary>
	public void ShowStairObject()
	{
		StairController _temp0 = CreateNewStairController(ListStairComponent.GetComponent<RectTransform>());
		_temp0.InitStairObject(0 ,new Vector2(+272F, +351.2F));
		StartGameController.Instance.ListStair.Add(_temp0);
		for (int indexI = 0; indexI < 7; indexI++)
		{
			Vector2 tempVector = START_POS_STAIR + new Vector2((indexI % 2) * X_DISTANCE_STAIR, (indexI / 2) * Y_DISTANCE_STAIR);
			StairController _temp = CreateNewStairController(ListStairComponent.GetComponent<RectTransform>());
			_temp.InitStairObject(indexI + 1, tempVector);
			StartGameController.Instance.ListStair.Add(_temp);
		}
	}
	public StairController CreateNewStairController(Transform parent)
	{
		GameObject _ListStair = StairPrefab.Spawn(parent);
		_ListStair.transform.localScale = Vector3.one;
		return _ListStair.GetComponent<StairController>();
	}
	/// <summary>
	/// Builds or refreshes 12 fire markers in a 3x4 grid. Each icon shows only while the matching
	/// LocalStorage room has a nonzero UnitID.
	/// </summary>
	public void ShowAllFireObject()
	{
		if (StartGameController.Instance.ListFire.Count == 0)
		{
			for (int indexI = 0; indexI < 12; indexI++)
			{
				Vector2 tempVector = START_POS_FIRE + new Vector2((indexI % 3) * X_DISTANCE_FIRE, (indexI / 3) * Y_DISTANCE_FIRE);
				FireController _temp = CreateNewFireController(ListFireComponent.GetComponent<RectTransform>());
				_temp.InitFireObject(indexI, tempVector);
				StartGameController.Instance.ListFire.Add(_temp);
				if (LocalStorage.ListRoomData[indexI].UnitID != 0)
				{
					_temp.ShowFireIcon(true);
				}
				else
				{
					_temp.ShowFireIcon(false);
				}
			}
		}
		else
		{
			// The refresh branch only toggles icons and never moves markers, so list index i must
			// match room i.
			for (int indexI = 0; indexI < 12; indexI++)
			{
				if (LocalStorage.ListRoomData[indexI].UnitID != 0)
				{
					StartGameController.Instance.ListFire[indexI].ShowFireIcon(true);
				}
				else
				{
					StartGameController.Instance.ListFire[indexI].ShowFireIcon(false);
				}
			}
		}
	}
	public FireController CreateNewFireController(Transform parent)
	{
		GameObject _ListFire = FirePrefab.Spawn(parent);
		_ListFire.transform.localScale = Vector3.one;
		return _ListFire.GetComponent<FireController>();
	}
	/// <summary>
	/// A negative index returns without spawning. With start set, the enemy begins at
	/// START_POS_ENEMY1 with a final argument of 0; otherwise it begins at START_POS_ENEMY2 with
	/// -1.
	/// </summary>
	public void CreateOneEnemyObject(int index, int phase, bool start = false)
	{
		if (index < 0)
		{
			return;
		}

		EnemyData _tempData = InputEnemyData.ListEnemyData[index];
		EnemyController _temp = CreateNewEnemyController(ListEnemyComponent.GetComponent<RectTransform>());
		if (start)
		{
			_temp.InitEnemyController(_tempData, START_POS_ENEMY1, phase, ListBulletComponent, 0);
		}
		else
		{
			_temp.InitEnemyController(_tempData, START_POS_ENEMY2, phase, ListBulletComponent, -1);
		}
		
		StartGameController.Instance.ListEnemy.Add(_temp);
	}
	public EnemyController CreateNewEnemyController(Transform parent)
	{
		GameObject _ListEnemy = EnemyPrefab.Spawn(parent);
		_ListEnemy.transform.localScale = Vector3.one;
		return _ListEnemy.GetComponent<EnemyController>();
	}
	/// <summary>
	/// X comes from the room's column and Y is copied from the first slot of floor indexRoom / 3,
	/// so units follow the floor's actual height. For example, room 4 gives x = -137+137 = 0 on
	/// floor 1.
	/// </summary>
	public void ShowOneUnitObject(int indexRoom)
	{
		Vector2 tempVector = new Vector2(START_POS_UNIT.x + (indexRoom % 3) * X_DISTANCE_UNIT, StartGameController.Instance.ListFloor[indexRoom / 3][0].GetComponent<RectTransform>().anchoredPosition.y);
		UnitController _temp = CreateNewUnitController(ListUnitComponent.GetComponent<RectTransform>());
		_temp.InitUnitObject(indexRoom, tempVector, ListBulletComponent);
		StartGameController.Instance.ListUnit.Add(_temp);
	}
	public UnitController CreateNewUnitController(Transform parent)
	{
		GameObject _ListUnit = UnitPrefab.Spawn(parent);
		_ListUnit.transform.localScale = Vector3.one;
		return _ListUnit.GetComponent<UnitController>();
	}

	/// <summary>
	/// Places one front grave for the 1-based grave index under the popup's GraveParent, in the
	/// 6-per-row tomb layout. If index-1 is past the last grave, the loop leaves the last grave's
	/// position; with no graves it stays (0, 0).
	/// </summary>
	public void ShowOneFrontGraveWhenRevival(int index)
	{
		int count = LocalStorage.ListGraveData.Count;
		Vector2 tempVector = new Vector2(0, 0);
		int indexTomb = index - 1;
		for (int i = 0; i < count; i++)
		{
			tempVector = START_POS_UNIT_TOMB + new Vector2((i % 6) * X_DISTANCE_UNIT_TOMB, (i / 6) * Y_DISTANCE_UNIT_TOMB);
			if (i == indexTomb)
			{
				break;
			}
		}
		UnitTombController _temp = CreateNewUnitTombController(Singleton<PopupController>.Instance.GraveParent);
		_temp.InitUnitTomb(index, tempVector, true);
		StartGameController.Instance.ListUnitTomb.Add(_temp);
	}
	/// <summary>
	/// Rolls CheckCreateUnitGrave once per grave entry and spawns a front grave only on success. It
	/// passes the 1-based index i+1, the same numbering ShowOneFrontGraveWhenRevival takes.
	/// </summary>
	public void ShowUnitFrontGraveWhenFight()
	{
		int count = LocalStorage.ListGraveData.Count;
		for (int i = 0; i < count; i++)
		{
			Vector2 tempVector = START_POS_UNIT_TOMB + new Vector2((i % 6) * X_DISTANCE_UNIT_TOMB, (i / 6) * Y_DISTANCE_UNIT_TOMB);
			if (CheckCreateUnitGrave(LocalStorage.ListGraveData[i].UnitDieID))
			{
				UnitTombController _temp = CreateNewUnitTombController(UnitGraveParent.GetComponent<RectTransform>());
				_temp.InitUnitTomb(i + 1, tempVector, false);
				StartGameController.Instance.ListUnitTomb.Add(_temp);
			}
		}
	}
	/// <summary>
	/// An ID of 0 never gets a grave. chance is an int from 0 to 99, so "chance &gt; N" fails on
	/// N+1 of 100 values. With SaleUpgradeGraveID 0, Dead type 0 succeeds 21% of the time and type
	/// 1 41%. With upgrade 5 the rates are 41% and 81%. Any other type or upgrade value always
	/// returns true. For example, chance 30 with type 0 is false at upgrade 0 and true at upgrade
	/// 5.
	/// </summary>
	public bool CheckCreateUnitGrave(int unitID)
	{
		if (unitID == 0) return false;
		int type = LoadJsonGameData.Instance.GetUnitById(unitID).Dead;
		int chance = Random.Range(0, 100);
		if(type == 0 && chance > 20 && LocalStorage.SaleUpgradeGraveID == 0)
		{
			return false;
		}
		if(type == 1 && chance > 40 && LocalStorage.SaleUpgradeGraveID == 0)
		{
			return false;
		}
		if(type == 0 && chance > 40 && LocalStorage.SaleUpgradeGraveID == 5)
		{
			return false;
		}
		if(type == 1 && chance > 80 && LocalStorage.SaleUpgradeGraveID == 5)
		{
			return false;
		}
		return true;
	}
	public UnitTombController CreateNewUnitTombController(Transform parent)
	{
		GameObject _ListUnitTomb = UnitTombPrefab.Spawn(parent);
		_ListUnitTomb.transform.localScale = Vector3.one;
		return _ListUnitTomb.GetComponent<UnitTombController>();
	}

	/// <summary>
	/// Places a miss popup over the room's cell in a 3-column grid. For example, room 5 gives
	/// column 2, row 1, which is (-137+274, 137-157) = (137, -20).
	/// </summary>
	public void ShowOneMissSkillObject(int indexRoom, int unitID, float valueHP)
	{
		Vector2 tempVector = START_POS_MISS + new Vector2((indexRoom % 3) * X_DISTANCE_MISS, (indexRoom / 3) * Y_DISTANCE_MISS);
		MissSkillController _temp = CreateNewMissSkillController(ListAttackSale.GetComponent<RectTransform>());
		_temp.InitMissSkill(indexRoom, unitID, valueHP, tempVector);
		StartGameController.Instance.ListMissSkill.Add(_temp);
	}
	public MissSkillController CreateNewMissSkillController(Transform parent)
	{
		GameObject _ListMiss = MissSkillPrefab.Spawn(parent);
		_ListMiss.transform.localScale = Vector3.one;
		return _ListMiss.GetComponent<MissSkillController>();
	}

	/// <summary>
	/// Places a root-skill popup over the room's cell in a 3-column grid and hands it the unit. For
	/// example, room 3 gives (-136.1, 64.3-156.7) = (-136.1, -92.4).
	/// </summary>
	public void ShowOneRootSkillObject(int indexRoom, int unitID, float valueDamage, UnitController unit)
	{
		Vector2 tempVector = START_POS_ROOT + new Vector2((indexRoom % 3) * X_DISTANCE_ROOT, (indexRoom / 3) * Y_DISTANCE_ROOT);
		RootSkillController _temp = CreateNewRootSkillController(ListAttackSale.GetComponent<RectTransform>());
		_temp.InitRootSkill(indexRoom, unitID, valueDamage, tempVector, unit);
		StartGameController.Instance.ListRootSkill.Add(_temp);
	}
	public RootSkillController CreateNewRootSkillController(Transform parent)
	{
		GameObject _ListRoot = RootSkillPrefab.Spawn(parent);
		_ListRoot.transform.localScale = Vector3.one;
		return _ListRoot.GetComponent<RootSkillController>();
	}
}
