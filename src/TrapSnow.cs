/*
 * A trap with hit points tied to a unit: InitTrapSnow sets its facing, position, HP and id, damage
 * lowers HP and the slider, and the trap removes itself when HP runs out or its unit is missing or
 * hidden. Removal tells AppMannager to clear the trap wall for its id before recycling the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapSnow : MonoBehaviour
{

    public RectTransform view;

	public Slider SliderHp;

	public float HPOfTrap;
	private float currentHp;
	private int idtrap;
    private UnitController unit;
    
	void Update()
	{
        // Until InitTrapSnow assigns a unit this is null, so Init must run before the first Update
        // or the trap removes itself at once.
        if ( unit == null || !unit.View.UnitIcon.ImgUnit.gameObject.activeInHierarchy )
        {
            move();
        }
	}

    public void InitTrapSnow(UnitController Unit,int idTrap,Vector2 pos, float Hp, bool turnLeft = true)
	{
		if (turnLeft == true) {
			this.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		} else {
			this.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 180,0));
		}
		view.anchoredPosition = pos;
		this.HPOfTrap = Hp;
		this.currentHp = Hp;
		this.idtrap = idTrap;
        this.unit = Unit;
		// HP starts full, so the slider starts at 1.
		SliderHp.value = 1;
	}

	public void move ()
	{
		Singleton<AppMannager>.Instance.ChangeTrapWall(idtrap, false);
        gameObject.Recycle();
	}

	public void HandleWhenGetDamge(GameObject enemyAttack, float damge)
	{
		// Turns to face the attacker: an attacker to the right gives 180, one to the left gives 0,
		// and an equal x leaves facing unchanged.
		if (enemyAttack.transform.position.x > this.transform.position.x) {
			this.gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
			this.SliderHp.GetComponent<RectTransform>().localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		} else if (enemyAttack.transform.position.x < this.transform.position.x) {
			this.gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
			this.SliderHp.GetComponent<RectTransform>().localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}
		// Only 80% of the damage lands: with 100 HP, a hit of 50 leaves 60, and the slider reads
		// 0.6.
		currentHp = currentHp - (damge * 0.8f);
		SliderHp.value = currentHp / HPOfTrap;
		if (currentHp <= 0) {
			move ();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if( other.tag == "Enemy")
		{
		}
	}
}
