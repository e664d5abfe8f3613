/*
 * Forwards position and sprite updates for a ball to its required BallView component, and shows or
 * hides the ball's GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(BallView))]
public class BallController : MonoBehaviour
{
	public BallView View;

	public void InitBallObject(Vector2 pos, Sprite sp)
	{

        
		View.SetPositionBall (pos);
		View.SetBallImg (sp);

	}

	public void SetAgainBallIcon(Sprite sp)
	{
		View.SetBallImg (sp);
	}

	public void ShowBallController(bool isShow)
	{
		gameObject.SetActive (isShow);
	}

}
