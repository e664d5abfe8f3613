/*
 * Sets a label either to fixed text or, in animated mode, to a first or last string chosen by
 * frame index.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAnimation : MonoBehaviour
{
    public Text DetailTxt;
    public Animator TextAnimator;

    string FirstText;
    string LastText;
    string ComentText;

    // use in show animation
    bool isRun;

    public void StartNoAnimation(string first)
    {
        isRun = false;
        DetailTxt.text = first;
    }

    public void StartTextAnimation(string first, string last,string coment)
    {
        FirstText = first;
        LastText = last;
        ComentText = coment;
        TextAnimator.Rebind();
        isRun = true;
    }

    /// <summary>
    /// Index 0 shows the first text and 1 the last; other indices and non-animated mode leave the
    /// label unchanged.
    /// </summary>
    public void ChangeText(int index)
    {
        if (isRun)
        {
            if (index == 0)
            {
                DetailTxt.text = FirstText;
            }
            else if (index == 1)
            {
                DetailTxt.text = LastText;
            }
        }
    }
}
