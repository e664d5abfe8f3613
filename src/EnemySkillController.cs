/*
 * Runs an enemy-fired skill object that slides 195 units left or right over a quarter second and
 * recycles itself when the slide ends. If it touches an "Enemy"-tagged collider whose parent is
 * not its owner's transform, it heals that enemy by 30% of its max HP and clears its poison flag.
 * It then refreshes that enemy's HP bar, shows its retry image for one second, cancels its own
 * slide and recycles. InitSkill must run first, because the trigger reads the owner stored there.
 */
using UnityEngine;

public class EnemySkillController : MonoBehaviour
{
    private EnemyController enemyParent;
    /// <summary>
    /// Id of the running slide tween, kept so that a hit can cancel this exact tween.
    /// </summary>
    private int IDTween;

    public void InitSkill(Vector2 pos, bool TrendMove, EnemyController enemyController)
    {
        // The position is set before Move because Move reads anchoredPosition.x as the start of
        // the slide.
        GetComponent<RectTransform>().anchoredPosition = pos;
        enemyParent = enemyController;
        Move(TrendMove);
    }

    void Animation(){
        LeanTween.rotateZ(gameObject,360, 0.5f).setOnComplete(() =>{
            LeanTween.rotateZ(gameObject,0, 0);
        }).setLoopClamp();
    }

    void Move(bool moveLeft)
    {
        // Example: from x = 100, a left slide ends at -95 and a right slide ends at 295.
        float x = GetComponent<RectTransform>().anchoredPosition.x;
        if (moveLeft)
        {
            IDTween = LeanTween.moveLocalX(gameObject,x - 195, 0.25f).setOnComplete(() =>
            {
                gameObject.Recycle();
            }).id;
        }
        else{
            IDTween = LeanTween.moveLocalX(gameObject, 195 + x, 0.25f).setOnComplete(() =>
            {
                gameObject.Recycle();
            }).id;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
	{
		// Skips the enemy that fired this skill; enemyParent must already be set by InitSkill.
		if(other.tag == "Enemy" && other.transform.parent != enemyParent.transform){
            // The collider can sit on a child object, so the controller is looked up on the
            // parents. With no controller found there is no heal, but the skill still recycles
            // below.
            EnemyController enemy = other.GetComponentInParent<EnemyController>();
            if (enemy != null)
            {
                Singleton<SoundManager>.Instance.PlaySE("heal");
                // Example: HpOfEnemy 200 gives RecoverHP(60).
                enemy.RecoverHP(enemy.HpOfEnemy * 0.3f);
                enemy.isPoison = false;
                enemy.View.SetSliderHp(enemy.currentHpOfEnemy / enemy.HpOfEnemy);
                enemy.ImgRetry.SetActive(true);
                // A 0-to-1 value tween on the enemy's object acts as a one-second timer for hiding
                // the retry image.
                LeanTween.value(enemy.gameObject,0, 1, 1).setOnComplete(() => {
                    enemy.ImgRetry.SetActive(false);
                });    
            }
            // The slide is cancelled first, so its completion callback cannot recycle the object
            // again after it is reused.
            LeanTween.cancel(IDTween);
            gameObject.Recycle();
        }
    }
}
