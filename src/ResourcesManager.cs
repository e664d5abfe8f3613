using UnityEngine;

/// <summary>
/// The sprite library. Nothing here loads art: the scene fills every list below, and the game
/// only reads them.
/// </summary>
public class ResourcesManager : Singleton<ResourcesManager> {
	#region Sets
	public UnitResources[] UnitList;
	public EnemyResources[] EnemyList;
	public TrapResources[] TrapList;
	public DeckResources[] DeckList;
	public BallResources BallList;
	public PetResources[] PetList;
	public MaoResources[] MaoList;
	public FireResources[] FireList;
	public SaleResources[] SaleList;
	public ResultResources ResultList;
	public TombResources[] TombList;
	public EnemyAttackResources[] EnemyAttackList;
	public ButtonColorResources ButtonColorList;
	#endregion

	#region Sprites
	public Sprite[] ControlBtn;
	public Sprite[] ArrowList;
	public Sprite[] DoorList;
	public Sprite[] ChangeSpeed;
	public Sprite[] LockList;
	public Sprite[] LevelUpEffect;
	public Sprite[] OtherList;
	public Sprite[] LevelList;
	// Furnishings, indexed by level - 1.
	public Sprite[] FloorList;
	public Sprite[] BedList;
	public Sprite[] TVList;
	public Sprite[] WindownList;
	public Sprite[] WarmAndWetList;
	public Sprite[] AirFreshList;
	public Sprite[] GaChaList;
	public Sprite[] BoxGaChaList;
	public Sprite[] StairList;
	// Indexed by UnitData.RentType 0..5 (E..S).
	public Sprite[] RankList;
	#endregion
}
