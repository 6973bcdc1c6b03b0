/*
 * Turns a vertical swipe into a thrown grenade: checkSwipe decides each frame whether a finished
 * touch travelled far enough, and Update then spawns the grenade at the touch start and launches
 * it toward the touch end. Throws stop during tutorial steps 3 and 4, once the grenade limit is
 * reached, after the player dies or when the level is complete, all read from LevelManager.
 */
using System;
using UnityEngine;

[Serializable]
public class SwipeManager : MonoBehaviour
{
	public GameObject grenadePrefab;

	public int maxGrenades;

	private Vector2 lastTouchPos;

	private Vector2 firstTouchPos;

	private bool swipeX;

	private bool swipeY;

	private string msg;

	private float swipeDistX;

	private float swipeDistY;

	private GUITexture rightPad;

	public SwipeManager()
	{
	}

	public virtual void Start()
	{
		this.swipeX = false;
		this.swipeY = false;
		// Thresholds are an eighth of the screen; integer halving comes first, so a 1024×768
		// screen needs 128 pixels across or 96 up.
		this.swipeDistX = Screen.width / 2 * 0.25f;
		this.swipeDistY = Screen.height / 2 * 0.25f;
		this.msg = string.Empty;
		this.rightPad = (GUITexture)GameObject.FindWithTag("RightPad").GetComponent(typeof(GUITexture));
		((Behaviour)this.rightPad).enabled = false;
		if(LevelManager.randomAction)
		{
			// Integer Random.Range excludes the maximum, so a randomised level gets between
			// maxKills - 5 and maxKills - 1 grenades.
			this.maxGrenades = UnityEngine.Random.Range(LevelManager.maxKills - 5, LevelManager.maxKills);
		}
		LevelManager.maxGrenades = this.maxGrenades;
	}

	public virtual void checkSwipe()
	{
		// Flags are cleared every frame, so one swipe throws exactly one grenade.
		this.swipeX = false;
		this.swipeY = false;
		if(!LevelManager.isTutorial || LevelManager.isTutorialStarted)
		{
			// During tutorial steps 3 and 4 the touch end is pinned to the start and nothing is
			// detected.
			if(LevelManager.tutorialStep == 3)
			{
				this.lastTouchPos = this.firstTouchPos;
			}
			else
			{
				if(LevelManager.tutorialStep != 4)
				{
					if((int)LevelManager.grenadesThrown < (int)LevelManager.maxGrenades)
					{
						if(!LevelManager.playerDied)
						{
							if(!LevelManager.isLevelCompleted())
							{
								Touch[] touchArray = Input.touches;
								int num1 = (int)((Array)touchArray).Length;
								// Only the first touch that begins or ends this frame decides the
								// result, and one start position is shared by all fingers.
								for(int num = (int)0; (int)num < (int)num1; num++)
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
											this.lastTouchPos = touchArray[num].position;
											// Touches that began on the right pad are skipped, so
											// the pad's input never counts as a swipe.
											if((UnityEngine.Object)this.rightPad != (UnityEngine.Object)null && ((GUIElement)this.rightPad).HitTest((Vector3)this.firstTouchPos))
											{
												continue;
											}
											else
											{
												if((float)single > (float)this.swipeDistX)
												{
													this.swipeX = true;
												}
												if((float)single1 > (float)this.swipeDistY)
												{
													this.swipeY = true;
												}
												break;
											}
										}
									}
								}
							}
						}
					}
					return;
				}
				else
				{
					this.lastTouchPos = this.firstTouchPos;
				}
			}
		}
	}

	public virtual void Update()
	{
		this.checkSwipe();
		if(this.swipeY)
		{
			// The start maps to a world point 0.5 units in front of the camera and the end to one
			// 5 units away; the normalised direction between them is raised by 2% of their height
			// difference and pushed with an impulse of 12, plus a torque about the negative x
			// axis.
			Vector3 vector3 = new Vector3(this.firstTouchPos.x, this.firstTouchPos.y, 0.5f);
			Vector3 vector31 = new Vector3(this.lastTouchPos.x, this.lastTouchPos.y, 5f);
			Ray ray = Camera.main.ScreenPointToRay(vector31);
			Vector3 vector32 = Camera.main.ScreenToWorldPoint(vector3);
			Vector3 vector33 = Camera.main.ScreenToWorldPoint(vector31);
			GameObject gameObject = (GameObject)(UnityEngine.Object)UnityEngine.Object.Instantiate(this.grenadePrefab, vector32, Quaternion.identity);
			Vector3 vector34 = vector33 - vector32;
			vector34 = vector34.normalized;
			vector34.y += (vector33.y - vector32.y) * 0.02f;
			((Rigidbody)gameObject.rigidbody).AddTorque(Vector3.left * (float)100, ForceMode.Impulse);
			((Rigidbody)gameObject.rigidbody).AddForce(vector34 * (float)12, ForceMode.Impulse);
			// Counted here and compared with maxGrenades in checkSwipe.
			LevelManager.grenadesThrown += 1;
		}
	}

	public virtual void Main()
	{
	}
}
