/*
 * Runs a rope trap or a bat trap outside a room, watching the floor slot in front of it each
 * frame. InitTrapRope picks the mode from trapID and sets the colliders, icon and damage for the
 * stored trap level, then works out the slot. Update then fires TrapDropAttack once for the rope
 * when a moving enemy reaches it. For the bat, it fires TrapBatAttack on a repeating cooldown. The
 * slot data comes from StartGameController.ListFloor.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(TrapRopeView))]
public class TrapRopeController : MonoBehaviour {

    public TrapRopeView View;
    
    public float DameOfTrap;

    public int OutRoomID;

	/// <summary>
	/// Floor and slot into ListFloor, set by GetIndexSpaceInFloor.
	/// </summary>
	public Vector2 index = new Vector2();

    private BoxCollider2D box;

    private CircleCollider2D circle;

    private int TrapID;

    private bool isDropTrap;

    /// <summary>
    /// Bat cooldown flag: false from the start of an attack until its tween chain ends.
    /// </summary>
    private bool canAttack;

    /// <summary>
    /// Armed rope, cleared when it drops, so the rope fires once.
    /// </summary>
    private bool rope;

	private void Update()
	{
        if(TrapID == (int)TrapType.TrapRope)
        {
            if ((rope == true))
            {
                if (Singleton<StartGameController>.Instance.ListFloor[(int)index.x][(int)index.y].isHaveEnemy && !Singleton<StartGameController>.Instance.ListFloor[(int)index.x][(int)index.y].enemyController.isStopMove)
                {
                    // Drops only while a moving enemy's horizontal distance from the trap is
                    // between 15 and 20 units inclusive; a stopped enemy is ignored.
                    if (Mathf.Abs(this.View.RectTrans.anchoredPosition.x - Singleton<StartGameController>.Instance.ListFloor[(int)index.x][(int)index.y].enemyController.View.RectTrans.anchoredPosition.x) >= 15)
                    {
                        if (Mathf.Abs(this.View.RectTrans.anchoredPosition.x - Singleton<StartGameController>.Instance.ListFloor[(int)index.x][(int)index.y].enemyController.View.RectTrans.anchoredPosition.x) <= 20)
                        {
                            this.rope = false;

                            EnemyController enemy = Singleton<StartGameController>.Instance.ListFloor[(int)index.x][(int)index.y].enemyController;

                            // The enemy is stopped before the drop animation starts, and the
                            // room's rope state is cleared right away, before the drop finishes.
                            enemy.ChangeStatusStopToDoSomething(true);

                            TrapDropAttack(enemy);

                            this.isDropTrap = false;

                            Singleton<AppMannager>.Instance.ChangeTrapRope(OutRoomID, false);
                        }
                    }
                }
            }
        }
        else if(TrapID == (int)TrapType.TrapBat)
        {
            if(canAttack == true)
            {
                // The bat strikes any enemy in its slot, moving or not.
                if(Singleton<StartGameController>.Instance.ListFloor[(int)index.x][(int)index.y].isHaveEnemy)
                {
                    canAttack = false;

                    EnemyController enemy = Singleton<StartGameController>.Instance.ListFloor[(int)index.x][(int)index.y].enemyController;

                    TrapBatAttack(enemy);
                }
            }
        }
	}

    private Vector2 GetIndexSpaceInFloor()
	{
        // Uses the same four-rooms-per-floor layout as the wall trap: floor = (room - 1) / 4 and
        // slot = column * 2 + 1, mirrored as 8 - (column * 2 + 1) on even floors. Room 2 gives
        // floor 0, slot 8 - 3 = 5; room 6 gives floor 1, slot 3.
        int outIndex = (OutRoomID - 1) / 4;

        int myIndex;

		if (outIndex % 2 == 0)
		{
			myIndex = 8 - ((OutRoomID - 1) % 4 * 2 + 1);
		}
		else
		{
			myIndex = ((OutRoomID - 1) % 4 * 2 + 1);
		}

        index = new Vector2(outIndex, myIndex);

		return index;
	}

    public void InitTrapRope(int trapID, int roomID, Vector2 pos)
    {
        gameObject.SetActive(true);

        TrapID = trapID;

        this.OutRoomID = roomID;

        this.GetIndexSpaceInFloor();

        View.ShowRopeIcon(false);

        View.SetPositionTrapRope(pos);

        box = gameObject.GetComponent<BoxCollider2D>();

        circle = gameObject.GetComponent<CircleCollider2D>();

        // Rope mode uses the box collider and 1.5 times the level value. Any other trapID takes
        // the bat setup with the circle collider. Trap levels are 1-based when picking icons.
        if(TrapID == (int)TrapType.TrapRope)
        {
            isDropTrap = true;

            box.enabled = true;

            circle.enabled = false;

            View.ShowRopeIcon(true);

            rope = true;

            View.SetTrapIcon(Singleton<ResourcesManager>.Instance.TrapList[TrapID - 1].ListIconTrap[LocalStorage.LevelTrapRope - 1].IconTrap[0]);

            DameOfTrap = Singleton<LoadJsonGameData>.Instance.GetSupportLevelOfTrap(Singleton<LoadJsonGameData>.Instance.ListTrapData[0], (TrapLevel)LocalStorage.LevelTrapRope) * 1.5f;
        }
        else
        {
            isDropTrap = false;

            box.enabled = false;

            circle.enabled = true;

            View.ShowRopeIcon(false);

            this.canAttack = true;

            // The bat's idle frame is [1]; [0] is shown only during an attack.
            View.SetTrapIcon(Singleton<ResourcesManager>.Instance.TrapList[TrapID - 1].ListIconTrap[LocalStorage.LevelTrapBat - 1].IconTrap[1]);

            DameOfTrap = Singleton<LoadJsonGameData>.Instance.GetSupportLevelOfTrap(Singleton<LoadJsonGameData>.Instance.ListTrapData[1], (TrapLevel)LocalStorage.LevelTrapBat);
        }
    }

    public void TrapDropAttack(EnemyController other)
    {
        // Waits 0.1 s, hides the rope, then falls to -40 in 0.25 s and hits the enemy if it and
        // its trigger are still active. It then bounces to -30 and back, resets the icon and hides
        // the whole trap, about 0.71 s in all.
        LeanTween.value(gameObject, 0, 1, .1f).setOnComplete(delegate
		{
			View.ShowRopeIcon(false);

			LeanTween.moveLocalY(View.TrapIcon.gameObject, -40, .25f).setEase(LeanTweenType.easeInCubic).setOnComplete(delegate
			{
                if (other != null && other.GetComponentInChildren<EnemyOntrigger>().isActiveAndEnabled == true)
                {
                    Singleton<SoundManager>.Instance.PlaySE("trap_0");

                    other.WaitBeforMove(false, 1.5f);

                    other.HandelEnemyWhileAttack(DameOfTrap);
                }

				LeanTween.moveLocalY(View.TrapIcon.gameObject, -30, .15f).setEase(LeanTweenType.easeOutCubic).setOnComplete(delegate 
				{
					LeanTween.moveLocalY(View.TrapIcon.gameObject, -40, .2f).setEase(LeanTweenType.easeInCubic).setOnComplete(delegate
					{
						LeanTween.value(gameObject, 0, 1, .01f).setOnComplete(delegate
						{
                            LeanTween.moveLocalY(View.TrapIcon.gameObject, 0, .001f);

							ShowTrapRope(false);
						});
					});
				});
			});
		});
    }

	public void TrapBatAttack(EnemyController other)
	{
		// Waits 0.1 s, shows the attack frame and hits, returns to idle after 0.3 s, and allows
		// the next attack 1.6 s later, 2 s per cycle.
		LeanTween.value(gameObject, 0, 1, .1f).setOnComplete(delegate
		{
			View.SetTrapIcon(Singleton<ResourcesManager>.Instance.TrapList[TrapID - 1].ListIconTrap[LocalStorage.LevelTrapBat - 1].IconTrap[0]);

			Singleton<SoundManager>.Instance.PlaySE("trap_1");

			if (other != null && other.GetComponentInChildren<EnemyOntrigger>().isActiveAndEnabled == true)
			{
                other.HandelEnemyWhileAttack(DameOfTrap);
			}

            LeanTween.value(gameObject, 0, 1, .3f).setOnComplete(delegate
			{
				View.SetTrapIcon(Singleton<ResourcesManager>.Instance.TrapList[TrapID - 1].ListIconTrap[LocalStorage.LevelTrapBat - 1].IconTrap[1]);

                LeanTween.value(gameObject, 0, 1, 1.6f).setOnComplete(delegate
				{
					canAttack = true;
				});
            });
		});
	}

	public void ShowTrapRope(bool isShow)
	{
		this.gameObject.SetActive(isShow);
	}
}
