/*
 * Displays a progress value and its target as two strings that the caller has already formatted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressController : MonoBehaviour {
    public Text progress;
    public Text target;

    public void SetProgress (string Progress, string Target) {
        progress.text = Progress;
        target.text = Target;
    }
}
