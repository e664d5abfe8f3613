/*
 * Declares an empty MonoBehaviour that has no fields or methods.
 */
#region Using Directives


using UnityEngine;

#endregion

public class BossOntrigger : MonoBehaviour
{
}
