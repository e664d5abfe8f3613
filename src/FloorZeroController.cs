/*
 * Tile logic for the single row kept in StartGameController.ListFloorZero, with a merchant
 * (SaleController) in place of a pet. During Fight, triggers record enemy, unit, boss and merchant
 * presence. Update drops flags whose references are gone, or whose unit's UnitBG is inactive. An
 * enemy's or merchant's CompleteAttack callback runs CompleteTurnAttack, which forwards the hit to
 * the struck tile's ReceiveTurnAttack, and that tile schedules its reply one second later.
 */
using UnityEngine;

public class FloorZeroController : MonoBehaviour
{
    public bool isControllerLock = false;
    public int IndexSpace;
    public bool isHaveBoss;
    public bool isHaveEnemy;
    public bool isHaveUnit;
    public bool isHaveSale;//add phase sale
    public EnemyController enemyController;
    public UnitController unitController;
    public SaleController saleController;

    // Update is called once per frame
    void Update()
    {
        if (AppMannager.Mode != PlayMode.Fight && AppMannager.Mode != PlayMode.None)
        {
            if (isHaveBoss) isHaveBoss = false;
            if (isHaveEnemy) isHaveEnemy = false;
            if (isHaveUnit) isHaveUnit = false;
            if (isHaveSale) isHaveSale = false;
            if (unitController != null) unitController = null;
            if (enemyController != null) enemyController = null;
            if (saleController != null) saleController = null;
        }
        //JustForZero
        if (isHaveUnit)
        {
            // Unit presence also ends when the unit's UnitBG object is hidden in the hierarchy,
            // with no exit trigger needed.
            if (unitController == null || !unitController.UnitBG.activeInHierarchy)
            {
                isHaveUnit = false;
            }
        }
        if (isHaveEnemy)
        {
            if (enemyController == null)
            {
                isHaveEnemy = false;
            }
        }
        if (isHaveSale)
        {
            if (saleController == null)
            {
                isHaveSale = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (AppMannager.Mode == PlayMode.Fight)
        {
            if (other.tag == "MaoSpace")
            {
                isHaveBoss = true;
            }
            else if (other.tag == "EnemySpace")
            {
                isControllerLock = true;
                isHaveEnemy = true;
                enemyController = other.GetComponentInParent<EnemyController>();
                // Each enemy that enters rewires its completion callback to this tile, so hits are
                // reported through the tile it entered most recently.
                enemyController.CompleteAttack = CompleteTurnAttack;
            }
            else if (other.tag == "UnitSpace")
            {
                isHaveUnit = true;
                unitController = other.GetComponentInParent<UnitController>();
            }
            else if (other.tag == "Sale" && IndexSpace == 8)
            {
                // A merchant is accepted only on tile 8.
                isHaveSale = true;
                saleController = other.GetComponent<SaleController>();
                saleController.CompleteAttack = CompleteTurnAttack;
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "EnemySpace" && !isHaveUnit && !isControllerLock)
        {
            enemyController = other.GetComponentInParent<EnemyController>();
            isControllerLock = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (AppMannager.Mode == PlayMode.Fight)
        {

            if (other.tag == "EnemySpace" && !isHaveUnit)
            {
                if (enemyController != null && enemyController.gameObject == other.transform.parent.gameObject)
                {
                    isControllerLock = false;
                    enemyController = null;
                    isHaveEnemy = false;
                }
            }
            else if (other.tag == "MaoSpace")
            {
                isHaveBoss = false;
            }
            else if (other.tag == "UnitSpace")
            {
                isHaveUnit = false;
                unitController = null;
            }
            else if (other.tag == "Sale")
            {
                isHaveSale = false;
                saleController = null;
            }
        }
    }

    public void CompleteTurnAttack(int floorIndexGetDamge)
    {
        // There is no turn flag and no negative-index check, so the value goes straight into
        // ListFloorZero and must be a valid tile index.
        ConfirmAttackToNextSpace(floorIndexGetDamge);

    }

    void ConfirmAttackToNextSpace(int indexFloor)
    {
        Singleton<StartGameController>.Instance.ListFloorZero[indexFloor].ReceiveTurnAttack(IndexSpace);
    }

    public void ReceiveTurnAttack(int indexFloor)
    {
        // The merchant answers any hit, while the enemy answers only when it aims at the
        // attacker's tile. One response serves both, so a hit schedules it once.
        if (isHaveSale)
        {
            ControllAttacker(1, indexFloor);
        }
        else if (isHaveEnemy && indexFloor == enemyController.indexAttack)
        {
            ControllAttacker(1, indexFloor);
        }
    }

    void ControllAttacker(float time, int indexFloor)
    {
        LeanTween.value(gameObject, 0f, 1f, time).setOnComplete(() =>
        {
            // After the delay, the enemy's isCycleShortAttack is cleared and the merchant's
            // ComeAttack is called; both can run in the same callback.
            if (isHaveEnemy && enemyController.isStopMove)
            {
                enemyController.isCycleShortAttack = false;
            }
            if (isHaveSale)
            {
                saleController.ComeAttack();
            }
        });
    }
}
