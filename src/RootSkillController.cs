/*
 * Runs a unit's automatic skill in a room. When an enemy collider is under it and the unit's
 * background is active, it deals damage once, plays a short sprite animation and waits out a
 * cooldown. InitRootSkill must run first to set the sprites, damage and unit. The trigger
 * callbacks keep enemyBelow current, and Update fires the attack.
 */
using UnityEngine.UI;
using UnityEngine;

public class RootSkillController : MonoBehaviour {

    public Image ImgSkill;

	public float DamgeOfSkill;

	private Sprite[] ListImgSkill;

	private bool IsReady;

	public int IndexRoom;

	private UnitController UnitCurrent;

	public EnemyOntrigger enemyBelow;

	public bool isAttack;

	public bool haveEnemyBelow;

	private void Update()
	{
		if (IsReady == true)
		{
			// IsReady is dropped before attacking, so later frames can't start a second attack
			// while the tween chain runs. An enemy that is stealing is skipped.
			if (haveEnemyBelow && UnitCurrent.UnitBG.activeInHierarchy && enemyBelow != null && enemyBelow.GetComponentInParent<EnemyController>().isStolening == false)
			{
				IsReady = false;

				RootAttackEnemy();
			}
		}
	}

	public void InitRootSkill(int indexRoom, int unitID, float valueDamage, Vector2 pos, UnitController unitCurrent)
	{
		gameObject.SetActive(true);

		ImgSkill.gameObject.SetActive(false);

		this.IndexRoom = indexRoom;

		gameObject.GetComponent<RectTransform>().anchoredPosition = pos;

		IsReady = true;

		haveEnemyBelow = false;

		// unitID is 1-based. The skill needs at least two sprites: [1] is the rest frame and [0]
		// the attack frame.
		ListImgSkill = Singleton<ResourcesManager>.Instance.UnitList[unitID - 1].Skill;

        ImgSkill.sprite = ListImgSkill[1];

        ImgSkill.SetNativeSize();

        isAttack = true;

		this.DamgeOfSkill = valueDamage;

		UnitCurrent = unitCurrent;
	}

	public void RootAttackEnemy()
	{
		ImgSkill.gameObject.SetActive(true);

	    ImgSkill.sprite = ListImgSkill[0];

		isAttack = true;

		// Damage lands at once, and the tweens only time the frames: 0.2 s on the rest frame, 0.2
		// s on the attack frame, 0.2 s hidden, then 1.4 s more. The next attack can start 2 s
		// after this one.
		enemyBelow.HandleWhenGetDamge(DamgeOfSkill, false);

		Singleton<SoundManager>.Instance.PlaySE("nekko");

		LeanTween.value(gameObject, 0, 1, .2f).setOnComplete(delegate
		{
            ImgSkill.sprite = ListImgSkill[1];

			LeanTween.value(gameObject, 0, 1, .2f).setOnComplete(delegate
			{
                ImgSkill.sprite = ListImgSkill[0];

				LeanTween.value(gameObject, 0, 1, .2f).setOnComplete(delegate
				{
					ImgSkill.gameObject.SetActive(false);

					LeanTween.value(gameObject, 0, 1, 1.4f).setOnComplete(delegate
					{
						IsReady = true;
					});
				});

            });
		});
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Enemy")
		{
            haveEnemyBelow = true;

			enemyBelow = other.GetComponent<EnemyOntrigger>();
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag == "Enemy")
		{
			// Only the exit of the tracked enemy clears it; another enemy leaving keeps the
			// current target.
			if(enemyBelow == other.GetComponent<EnemyOntrigger>())
			{
				haveEnemyBelow = false;

				enemyBelow = null;
			}
		}
	}
}
