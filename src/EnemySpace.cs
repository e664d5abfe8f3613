/*
 * Keeps the parent enemy's CurrentStair equal to the number in the floor tag it overlaps, updating
 * every physics step while the contact lasts. Stair contact leaves the value unchanged.
 */
using UnityEngine;

public class EnemySpace : MonoBehaviour
{
    private EnemyController enemyController;

    private FloorController floor;

    private void Start()
    {
        // The stay handler dereferences this, so the collider must sit under an EnemyController.
        this.enemyController = GetComponentInParent<EnemyController>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Floor0")
        {
            // The tag's digit is the stair number, from Floor0 to Floor4.
            this.enemyController.CurrentStair = 0;
            return;
        }
        else if (other.tag == "Floor1")
        {
            this.enemyController.CurrentStair = 1;
            return;
        }
        else if (other.tag == "Floor2")
        {
            this.enemyController.CurrentStair = 2;
            return;
        }
        else if (other.tag == "Floor3")
        {
            this.enemyController.CurrentStair = 3;
            return;
        }
        else if (other.tag == "Floor4")
        {
            this.enemyController.CurrentStair = 4;
            return;
        }
        else if (other.tag == "Stair")
        {
           return;
        }
    }

}
