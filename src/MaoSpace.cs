/*
 * Tracks the boss's position from the colliders it overlaps, each physics step the contact lasts.
 * Floor colliders give its stair number and space index, and stair areas give its stair index. Any
 * enemy entering its trigger makes the boss draw back.
 */
using UnityEngine;

public class MaoSpace : MonoBehaviour
{
    private BossController bossController;

    private void Start()
    {
        this.bossController = GetComponentInParent<BossController>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Floor0")
        {
            this.bossController.CurrentStair = 0;
            // Floor0 carries a FloorZeroController rather than a FloorController, so its space
            // index is read from that component.
            this.bossController.IndexSpace = other.GetComponent<FloorZeroController>().IndexSpace;
        }
        else if (other.tag == "Floor1")
        {
            this.bossController.CurrentStair = 1;
            this.bossController.IndexSpace = other.GetComponent<FloorController>().IndexSpace;
        }
        else if (other.tag == "Floor2")
        {
            this.bossController.CurrentStair = 2;
            this.bossController.IndexSpace = other.GetComponent<FloorController>().IndexSpace;
        }
        else if (other.tag == "Floor3")
        {
            this.bossController.CurrentStair = 3;
            this.bossController.IndexSpace = other.GetComponent<FloorController>().IndexSpace;
        }
        else if (other.tag == "Floor4")
        {
            this.bossController.CurrentStair = 4;
            this.bossController.IndexSpace = other.GetComponent<FloorController>().IndexSpace;
        }
        else if (other.tag == "Stair")
        {
            // Stair contact updates only IndexStair. CurrentStair and IndexSpace keep their last
            // floor values.
            this.bossController.IndexStair = other.GetComponent<AreaStairController>().indexStair;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            this.bossController.DrawBack();
        }
    }

}
