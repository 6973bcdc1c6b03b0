/*
 * Detects horizontal and vertical swipes from touch input with the same thresholds as
 * SwipeManager, but without any game checks, and takes no action when one is found.
 */
using System;
using UnityEngine;

[Serializable]
public class SwipeManagerBase : MonoBehaviour
{
	private Vector2 lastTouchPos;

	private Vector2 firstTouchPos;

	private bool swipeX;

	private bool swipeY;

	private float swipeDistX;

	private float swipeDistY;

	public SwipeManagerBase()
	{
	}

	public virtual void Start()
	{
		this.swipeX = false;
		this.swipeY = false;
		// An eighth of the screen width and height, after integer halving.
		this.swipeDistX = Screen.width / 2 * 0.25f;
		this.swipeDistY = Screen.height / 2 * 0.25f;
	}

	public virtual void checkSwipe()
	{
		this.swipeX = false;
		this.swipeY = false;
		// Stops at the first touch that began or ended this frame; an ended touch farther than a
		// threshold from the last recorded start sets that axis, so 200 pixels across on a
		// 1024-wide screen exceeds 128 and sets swipeX.
		int i = 0;
		Touch[] touchArray = Input.touches;
		while(i < touchArray.Length)
		{
			if(touchArray[i].phase == TouchPhase.Began)
			{
				this.firstTouchPos = touchArray[i].position;
				this.lastTouchPos = this.firstTouchPos;
				this.swipeX = false;
				this.swipeY = false;
				break;
			}
			else
			{
				if(touchArray[i].phase == TouchPhase.Ended)
				{
					float distX = Mathf.Abs(touchArray[i].position.x - this.firstTouchPos.x);
					float distY = Mathf.Abs(touchArray[i].position.y - this.firstTouchPos.y);
					if(distX > this.swipeDistX)
					{
						this.swipeX = true;
					}
					if(distY > this.swipeDistY)
					{
						this.swipeY = true;
					}
					this.lastTouchPos = touchArray[i].position;
					break;
				}
			}
			i++;
		}
	}

	public virtual void Update()
	{
		this.checkSwipe();
		if(this.swipeX)
		{
		}
		if(this.swipeY)
		{
		}
	}

	public virtual void Main()
	{
	}
}
