/*
 * A wall trap placed outside a room that blocks enemies and loses HP as they hit it. InitTrapEnemy
 * reads the wall's HP for the current trap level, marks the matching floor slot as trapped, sets
 * the facing and sets y by floor. HandleWhenGetDamge turns the trap toward the attacker and passes
 * the damage to HandleTrapWall, which hides the trap at 0 HP.
 */
using UnityEngine;

[RequireComponent(typeof(TrapEnemyView))]
public class TrapEnemyController : MonoBehaviour {

	public TrapEnemyView View;

	public int TrapID;

	private int OutRoomID;

	public float HpOfTrapWall;

	private float CurrentHpOfTrapWall;

	private Transform enemyTrigger;

	public void InitTrapEnemy(int trapID, int roomID, Vector2 pos)
	{
        gameObject.SetActive(true);

        TrapID = trapID;

		this.OutRoomID = roomID;

        HpOfTrapWall = Singleton<LoadJsonGameData>.Instance.GetSupportLevelOfTrap(Singleton<LoadJsonGameData>.Instance.GetTrapByType(TrapType.TrapWall), (TrapLevel)LocalStorage.GetCurrentLevelTrap(TrapType.TrapWall));

		CurrentHpOfTrapWall = HpOfTrapWall;

		// Rooms come four per floor: floor = (roomID - 1) / 4 and column = (roomID - 1) % 4.
		// Floors 0 and 2 face right and count slots from the other end, so room 2 (floor 0, column
		// 1) gets slot (3 - 1) * 2 + 1 = 5. Floors 1 and 3 face left, so room 6 (floor 1, column
		// 1) gets slot 3.
		if((OutRoomID - 1) / 4 == 0 || (OutRoomID - 1) / 4 == 2)
		{
			View.SetTrendRightDevil();

			Singleton<StartGameController>.Instance.ListFloor[(OutRoomID - 1) / 4][(3 - (OutRoomID - 1) % 4) * 2 + 1].SetTrap();
		}
		else
		{
			View.SetTrendLeftDevil();

			Singleton<StartGameController>.Instance.ListFloor[(OutRoomID - 1) / 4][((OutRoomID - 1) % 4) * 2 + 1].SetTrap();
		}

        if (TrapID == (int)TrapType.TrapWall)
        {
            View.SetTrapIcon(Singleton<ResourcesManager>.Instance.TrapList[TrapID - 1].ListIconTrap[LocalStorage.LevelTrapWall - 1].IconTrap[0]);
            
            View.ShowSliderHp(true);

			View.SetSliderHp(CurrentHpOfTrapWall / HpOfTrapWall);
        }

        // y is fixed per floor: rooms 1-4 at 159, 5-8 at 2, 9-12 at -154 and higher IDs at -311.
        // Only x comes from pos.
        if(OutRoomID <= 4)
        {
            
            pos.y = 159;
        }
        else if(OutRoomID <= 8)
        {
            pos.y = 2;
        }
		else if (OutRoomID <= 12)
		{
			pos.y = -154;
		}
		else
		{
			pos.y = -311;
		}

        View.SetPositionTrapEnemy(pos);
	}

	public void HandleWhenGetDamge(EnemyAttackController enemyAttack)
	{
		// Faces the attacker's side; an equal x keeps the current facing.
		if(enemyAttack.transform.position.x > transform.position.x)
		{
			View.SetTrendRightDevil();
		}
		else if(enemyAttack.transform.position.x < transform.position.x)
		{
			View.SetTrendLeftDevil();
		}

		if(TrapID == (int)TrapType.TrapWall)
		{
			HandleTrapWall(enemyAttack.DamgeOfEnemy);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Enemy")
		{
			if (enemyTrigger == null || (enemyTrigger != null && enemyTrigger != other.transform))
			{
				enemyTrigger = other.transform;
			
			}
		}
	}

	public void HandleTrapWall(float damage)
	{
		if(damage > 0)
		{
			// The wall takes 80% of each hit, so 100 HP hit for 50 drops to 60. Zero or negative
			// damage is ignored. At 0 or below, the wall state for this room is cleared and the
			// object hidden.
			CurrentHpOfTrapWall -= damage * .8f;

			View.ShowSliderHp(true);

			View.SetSliderHp(CurrentHpOfTrapWall / HpOfTrapWall);

			if(CurrentHpOfTrapWall <= 0)
			{
                 Singleton<AppMannager>.Instance.ChangeTrapWall(OutRoomID, false);

				 ShowTrapEnemy(false);
			}
		}
	}

    #region Active Object

    public void ShowTrapEnemy(bool isShow)
    {
        this.gameObject.SetActive(isShow);
    }

	#endregion
}
