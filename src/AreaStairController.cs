/*
 * Tracks which enemy and boss colliders overlap a stair area, and holds one enemy reference at a
 * time behind a lock flag. Enter and stay triggers set the references and flags. The exit trigger
 * clears enemy state only when the leaving collider belongs to the held enemy. Update clears the
 * enemy and boss flags and the enemy reference whenever the app mode is neither Fight nor None.
 */
using UnityEngine;

public class AreaStairController : MonoBehaviour
{
    public bool isControllerLock = false;
    public bool isHaveBoss;
    public bool isHaveEnemy;
    public int indexStair;
    public EnemyController enemyController;
    public BossController bossController;

    // Update is called once per frame
    void Update()
    {
        if (AppMannager.Mode != PlayMode.Fight && AppMannager.Mode != PlayMode.None)
        {
            if (isHaveBoss) isHaveBoss = false;
            if (isHaveEnemy) isHaveEnemy = false;
            if (enemyController != null) enemyController = null;
        }
        if (enemyController == null)
        {
            isHaveEnemy = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "EnemySpace")
        {
            isControllerLock = true;
            isHaveEnemy = true;
            enemyController = other.GetComponentInParent<EnemyController>();
        }
        else if (other.tag == "MaoSpace")
        {
            isHaveBoss = true;
            bossController = other.GetComponentInParent<BossController>();
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Stay refills the enemy slot after an exit has unlocked it while another enemy collider
        // still overlaps, because that enemy raises no new enter event.
        if (other.tag == "EnemySpace" && !isControllerLock)
        {
            enemyController = other.GetComponentInParent<EnemyController>();
            isControllerLock = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "EnemySpace")
        {
            // Comparing against the collider's parent object stops a different enemy's exit from
            // clearing the held one.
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
            bossController = null;
        }
    }
}
