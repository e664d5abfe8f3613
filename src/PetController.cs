/*
 * Controls the player's pet in both the Prepair and the Fight modes. In Prepair, InitPet works out
 * the lock state and SelectPet passes taps to the select or lock callback. In Fight, with isInited
 * true, Update polls floor row 3 each frame: pet 5 fires on a 5 s cooldown and pets 1 and 2 shoot
 * on a 2 s cooldown. When a pet takes no long shot and faces a stopped enemy in the next cell, it
 * hands its turn over through callBack(6) and waits for PetAttackShort to give it back. Hits lower
 * HP and spawn a damage number; at zero the pet frees its floor cell and resets the stored pet ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetController : MonoBehaviour
{
    public int PetID;
	public GameObject petAttack;
	public PetAnimation petAnimation;
    public DamgeAnimation animationDamge;
    public Slider sliderHP;
    /// <summary>
    /// Set by InitPet and used only by SelectPet; both may be null, which SelectPet checks.
    /// </summary>
    private FuntionWithParamInt selectpet;
    private FuntionWithParamInt selectlock;
    private int idTween;
    public Image imgLock;
    /// <summary>
    /// Called with 6 when a lunge returns; PetAttackShort calls it without a null check.
    /// </summary>
    public FuntionWithParamInt CompleteAttack;
    /// <summary>
    /// Called with 6 from Update when a short attack is possible; Update calls it without a null
    /// check.
    /// </summary>
    public FuntionWithParamInt callBack;

    [SerializeField]
    private DeadAnimation deadAnimation;

    public float maxHp;
    public float currentHp;
    public float damge;
    public int typeDefense;
    public int rangeAttack;
    public float timeAttack;
    /// <summary>
    /// Gate for Update's attack logic. It is cleared on each attack and set again by the TurnAttack
    /// timer or by PetAttackShort.
    /// </summary>
    public bool isturnAttack;
    public bool isInited = false;
    public bool isAttack = false;
    public bool isUnlock;
    public bool reloadTurnAttack = false;
	public Vector2 Pos;

	void Update(){
		if(isInited == false || AppMannager.Mode != PlayMode.Fight) return;
		if(isturnAttack == true){ //// neu co the tan cong
			// When pet 5 finds no long-range target, it drops through to the final short-attack
			// check.
			if(PetID == 5 && CheckToAttackLong() == true){ ///// PetController la rong lua
				TurnAttack(5f);
				petAnimation.CurrentAnimation = petAnimation.Attack;
				petAnimation.ImagePet.sprite = petAnimation.CurrentAnimation[0];
				Singleton<StartGameController>.Instance.fireDragon.InitFire(damge, this);
			}else if(PetID == 1 || PetID == 2){ //// BulletController
				if(CheckToAttackLong() == true){
					TurnAttack(2f);
					// The bullet is spawned under the bullet container, and its scale is reset to
					// one after it is parented there.
					GameObject bullet = petAttack.Spawn(Singleton<StartGameController>.Instance.BodyGame.ListBulletComponent.transform);
					bullet.transform.localScale = Vector3.one;
					bullet.GetComponent<PetAttack>().InitPetAttack(PetID, damge);
				}else{
					if(CheckToAttackShort() == true){ //// PetController tan cong ngan
						// The turn flag stays false, so Update idles until PetAttackShort sets it
						// again.
						isturnAttack = false;
						callBack(6);
					}
				}
			}else{
				if(CheckToAttackShort() == true){ //// PetController tan cong ngan
					isturnAttack = false;
					callBack(6);
				}
			}
		}
	}

	public bool CheckToAttackLong(){
		// Scans row 3 from column 6 downward: rangeAttack 3 checks columns 6, 5 and 4, and 0
		// always gives false. An enemy counts only if it is neither isStolening nor isInSideStair.
		for(int i = 1; i <= rangeAttack; i++){
			if(Singleton<StartGameController>.Instance.ListFloor[3][7 - i].enemyController != null && Singleton<StartGameController>.Instance.ListFloor[3][7 - i].enemyController.isStolening == false
				&& Singleton<StartGameController>.Instance.ListFloor[3][7 - i].enemyController.isInSideStair == false
			) 
				return true;
		}
		return false;
	}

	public bool CheckToAttackShort(){
		// Column 6 is the cell next to the pet's own cell 7; the enemy there must have stopped
		// moving.
		if(
			Singleton<StartGameController>.Instance.ListFloor[3][6].isHaveEnemy &&
			Singleton<StartGameController>.Instance.ListFloor[3][6].enemyController.isStopMove
		) return true;
		return false;
	}

	void TurnAttack(float time){
		isturnAttack = false;
		// The value tween is only a timer on this object; after `time` seconds the pet may attack
		// again.
		LeanTween.value(gameObject, 0, 1, time).setOnComplete(() =>{
			isturnAttack = true;
		});
	}

    public void UpdatePowerPetFollowStage(){
        // Uses the stored LocalStorage.IDPet, not PetID, scaled by stage percentages: base 500 HP
        // with level entry 120 gives 600.
        maxHp = InputPetData.hps[LocalStorage.IDPet - 1] * InputPetData.DataLevelPet[LocalStorage.StageCurrent - 1][0] / 100f;
        currentHp = maxHp;
        damge = InputPetData.damges[LocalStorage.IDPet - 1] * InputPetData.DataLevelPet[LocalStorage.StageCurrent - 1][1] / 100f;
    }

	public void InitPet(int idPet, int unlock = 0, FuntionWithParamInt SelectPet = null, FuntionWithParamInt SelectLock = null, float hp=0f, float damgePet=0f, int defense=0, int range = 0, bool inited = false){
        isturnAttack = true;
        isInited = inited;
        PetID = idPet;
        selectpet = SelectPet;
        selectlock = SelectLock;
        maxHp = hp;
        currentHp = hp;
        damge = damgePet;
        typeDefense = defense;
        rangeAttack = range;
        reloadTurnAttack = false;
        if(PetID == 5){
            timeAttack = 5f;
        }else if(PetID == 1 || PetID == 2){
            timeAttack = 2f;
        }

        // inited true means a fight instance, so the HP bar starts full and the lock display is
        // skipped.
        if(inited == true){
            sliderHP.value = 1;
        }else{
            // Unlocked when enough small units have been killed or the debug flag is on. The
            // unlocked pet that is currently chosen shows LockList[0], other unlocked pets hide
            // the lock, and locked pets show LockList[1].
            if(LocalStorage.NumberUnitSmallKill >= unlock || Singleton<AppMannager>.Instance.IsDebugPet == true){
                isUnlock = true;
                if(LocalStorage.IDPet != PetID){
                    imgLock.gameObject.SetActive(false);
                }else{
                    imgLock.sprite = Singleton<ResourcesManager>.Instance.LockList[0];
                    imgLock.gameObject.SetActive(true);
                }
            }else{
                isUnlock = false;
                imgLock.sprite = Singleton<ResourcesManager>.Instance.LockList[1];
                imgLock.gameObject.SetActive(true);
            }
        }
        petAnimation.InitAnimation(PetID);
        // The resting position is captured here; PetAttackShort lunges relative to it.
        Pos = GetComponent<RectTransform>().anchoredPosition;
        gameObject.SetActive(true);
    }

	public void SelectPet(){
        if(AppMannager.Mode != PlayMode.Prepair){ return;
        }else{
            if(isUnlock == true){
                if(selectpet != null){
                    selectpet(PetID);
                }
            }else{
                if(selectlock != null){
                    selectlock(PetID);
                }
            }
        }
    }


    public void HandleWhenGetDamge(float damgeGet){
        GetDamge(damgeGet);
    }

    void GetDamge(float damgeGet){
        sliderHP.gameObject.SetActive(true);
        currentHp -= damgeGet;
        sliderHP.value = currentHp / maxHp;
        // The damage popup copies the pet's rotation, and its text is rounded up: 12.2 shows "13".
        GameObject animaDamge = animationDamge.gameObject.Spawn(transform.parent);
        animaDamge.transform.localScale = Vector3.one;
        animaDamge.transform.localRotation = transform.localRotation;
        animaDamge.GetComponent<DamgeAnimation>().SetText(Mathf.CeilToInt(damgeGet) + string.Empty, true);
        if(currentHp <= 0){
            // The death effect goes under the grandparent at the fixed point (200, -310.5).
            GameObject deaden = deadAnimation.gameObject.Spawn(transform.parent.parent);
            deaden.transform.localScale = Vector3.one;
            deaden.GetComponent<DeadAnimation>().Initdead(new Vector2(200f, -310.5f), Mathf.CeilToInt(damgeGet) + string.Empty, true);
            Singleton<SoundManager>.Instance.PlaySE("die_0");
            ResetPet();
        }
    }

    public void ResetPet(){
        gameObject.SetActive(false);
        sliderHP.gameObject.SetActive(false);
        // Frees the pet's cell [3][7] and clears the chosen pet ID, so no pet stays selected.
        Singleton<StartGameController>.Instance.ListFloor[3][7].isHavePet = false;
        Singleton<StartGameController>.Instance.ListFloor[3][7].petController = null;
        LocalStorage.IDPet = 0;
    }

    /// <summary>
    /// Only pets 3 and 4 lunge; reloadTurnAttack enforces a 1.25 s cooldown after each lunge.
    /// The other pets hand the turn back, so Update can retry.
    /// </summary>
    public void PetAttackShort(){
        if(PetID == 3 || PetID == 4){
            if(reloadTurnAttack == false){
                reloadTurnAttack = true;
                isAttack = true;
                // Lunges 15 units left in 0.15 s and returns in 0.15 s. The turn and
                // CompleteAttack(6) come back on return, while the reload flag clears 1.25 s after
                // that.
                LeanTween.moveX(gameObject.GetComponent<RectTransform>(), Pos.x - 15f, 0.15f).setOnComplete(()=>{
                    LeanTween.moveX(gameObject.GetComponent<RectTransform>(), Pos.x, 0.15f).setOnComplete(()=>{
                            LeanTween.value(gameObject,0,1,1.25f).setOnComplete(()=>{
                                reloadTurnAttack = false;
                            });
                                isturnAttack = true;
                                isAttack = false;
                                CompleteAttack(6);
                    }).setEase(LeanTweenType.easeOutQuint);
                }).setEase(LeanTweenType.easeInQuint);
            }else{
                isturnAttack = true;
            }
        }else{
            isturnAttack = true;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy" && GetType() == typeof(BoxCollider2D))
        {
        }
    }
}
