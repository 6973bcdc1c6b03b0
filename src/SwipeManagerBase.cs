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
		int num = (int)0;
		Touch[] touchArray = Input.touches;
		int num1 = (int)((Array)touchArray).Length;
		while((int)num < (int)num1)
		{
			if(touchArray[num].phase == TouchPhase.Began)
			{
				this.firstTouchPos = touchArray[num].position;
				this.lastTouchPos = this.firstTouchPos;
				this.swipeX = false;
				this.swipeY = false;
				break;
			}
			else
			{
				if(touchArray[num].phase == TouchPhase.Ended)
				{
					float single = Mathf.Abs(touchArray[num].position.x - this.firstTouchPos.x);
					float single1 = Mathf.Abs(touchArray[num].position.y - this.firstTouchPos.y);
					if((float)single > (float)this.swipeDistX)
					{
						this.swipeX = true;
					}
					if((float)single1 > (float)this.swipeDistY)
					{
						this.swipeY = true;
					}
					this.lastTouchPos = touchArray[num].position;
					break;
				}
			}
			num++;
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
