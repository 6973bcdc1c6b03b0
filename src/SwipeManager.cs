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
		this.rightPad.enabled = false;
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
					if(LevelManager.grenadesThrown < LevelManager.maxGrenades)
					{
						if(!LevelManager.playerDied)
						{
							if(!LevelManager.isLevelCompleted())
							{
								Touch[] touchArray = Input.touches;
								// Only the first touch that begins or ends this frame decides the
								// result, and one start position is shared by all fingers.
								for(int i = 0; i < touchArray.Length; i++)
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
											this.lastTouchPos = touchArray[i].position;
											// Touches that began on the right pad are skipped, so
											// the pad's input never counts as a swipe.
											if(this.rightPad != null && this.rightPad.HitTest(this.firstTouchPos))
											{
												continue;
											}
											else
											{
												if(distX > this.swipeDistX)
												{
													this.swipeX = true;
												}
												if(distY > this.swipeDistY)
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
			Vector3 startScreenPos = new Vector3(this.firstTouchPos.x, this.firstTouchPos.y, 0.5f);
			Vector3 endScreenPos = new Vector3(this.lastTouchPos.x, this.lastTouchPos.y, 5f);
			Vector3 startPos = Camera.main.ScreenToWorldPoint(startScreenPos);
			Vector3 endPos = Camera.main.ScreenToWorldPoint(endScreenPos);
			GameObject grenade = (GameObject)Instantiate(this.grenadePrefab, startPos, Quaternion.identity);
			Vector3 direction = (endPos - startPos).normalized;
			direction.y += (endPos.y - startPos.y) * 0.02f;
			grenade.rigidbody.AddTorque(Vector3.left * 100, ForceMode.Impulse);
			grenade.rigidbody.AddForce(direction * 12, ForceMode.Impulse);
			// Counted here and compared with maxGrenades in checkSwipe.
			LevelManager.grenadesThrown += 1;
		}
	}

	public virtual void Main()
	{
	}
}
