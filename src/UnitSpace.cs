/*
 * Keeps the parent unit's stair number and space index in step with the floor collider it
 * overlaps, each physics step the contact lasts. Only Floor1 to Floor4 are handled, so Floor0 and
 * stairs leave the last values in place.
 */
using UnityEngine;

public class UnitSpace : MonoBehaviour
{
    private UnitController unitController;

    private void Start()
    {
        this.unitController = GetComponentInParent<UnitController>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Floor1")
        {
            this.unitController.CurrentStair = 1;
            // Each floor's FloorController supplies the unit's space index on that stair.
            this.unitController.IndexSpace = other.GetComponent<FloorController>().IndexSpace;
            return;
        }
        else if (other.tag == "Floor2")
        {
            this.unitController.CurrentStair = 2;
            this.unitController.IndexSpace = other.GetComponent<FloorController>().IndexSpace;
            return;
        }
        else if (other.tag == "Floor3")
        {
            this.unitController.CurrentStair = 3;
            this.unitController.IndexSpace = other.GetComponent<FloorController>().IndexSpace;
            return;
        }
        else if (other.tag == "Floor4")
        {
            this.unitController.CurrentStair = 4;
            this.unitController.IndexSpace = other.GetComponent<FloorController>().IndexSpace;
            return;
        }
    }
}
