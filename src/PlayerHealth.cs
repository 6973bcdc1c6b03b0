/*
 * Tracks the player's hit points, plays a throttled pain sound and a full-screen damage flash on
 * each hit, and on death hides the player's renderers while slowly lowering and turning the main
 * camera toward a random nearby point. PlayerDamage is the entry point: it lowers hit points,
 * restarts the flash timer that Update counts down and OnGUI draws, and calls Die at zero. Die
 * sets LevelManager.playerDied, which the swipe input reads to stop further throws.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class PlayerHealth : MonoBehaviour
{
	public int hitPoints;

	public AudioClip painSound1;

	public AudioClip painSound2;

	public AudioClip painSound3;

	public AudioClip painSound4;

	public AudioClip die;

	public Transform deadReplacement;

	public GUISkin mySkin;

	private GameObject radar;

	private int maxHitPoints;

	public Texture damageTexture;

	private float time;

	private float lastSoundTime;

	private float alpha;

	private bool dead;

	private Vector3 deadLookat;

	private float standUpHeight;

	private float deadHeight;

	public PlayerHealth()
	{
	}

	/// <summary>
	/// The camera height is read once here, so the death drop is measured from where the camera
	/// stands at start and stops 1.5 units below it.
	/// </summary>
	public virtual void Start()
	{
		this.dead = false;
		this.maxHitPoints = this.hitPoints;
		this.alpha = 0f;
		this.standUpHeight = ((Component)Camera.main).transform.position.y;
		this.deadHeight = this.standUpHeight - 1.5f;
	}

	public virtual void Update()
	{
		if(this.time > 0f)
		{
			this.time -= Time.deltaTime;
		}
		// The flash alpha mirrors the remaining timer, so the overlay fades out over the two
		// seconds set by PlayerDamage.
		this.alpha = this.time;
		if(this.dead)
		{
			Quaternion quaternion = Quaternion.LookRotation(this.deadLookat - ((Component)Camera.main).transform.position);
			// The camera sinks 0.6 units per second (60 × 0.01), so the 1.5-unit drop takes about
			// 2.5 seconds, while its rotation eases toward deadLookat.
			if(((Component)Camera.main).transform.position.y > this.deadHeight)
			{
				float y = ((Component)Camera.main).transform.position.y - Time.deltaTime * 60f * 0.01f;
				Vector3 position = ((Component)Camera.main).transform.position;
				position.y = y;
				((Component)Camera.main).transform.position = position;
			}
			((Component)Camera.main).transform.rotation = Quaternion.Slerp(((Component)Camera.main).transform.rotation, quaternion, Time.deltaTime * 2f);
		}
	}

	public virtual void PlayerDamage(int damage)
	{
		// Hits are ignored once hit points reach zero or the player is dead; the remainder is
		// clamped at zero, so 100 points hit by 1000 damage end at 0 and trigger Die.
		if((float)this.hitPoints > (float)0f)
		{
			if(!this.dead)
			{
				this.hitPoints -= damage;
				if((float)this.hitPoints < (float)0f)
				{
					this.hitPoints = 0;
				}
				int num = UnityEngine.Random.Range(1, 4);
				// At most one pain sound per second; a volume scale of 1 divided by the source
				// volume cancels that volume, so the clip plays at full level.
				if(this.lastSoundTime < Time.time)
				{
					if(num == 1)
					{
						((Component)this).audio.PlayOneShot(this.painSound1, 1f / ((Component)this).audio.volume);
					}
					else
					{
						if(num == 2)
						{
							((Component)this).audio.PlayOneShot(this.painSound2, 1f / ((Component)this).audio.volume);
						}
						else
						{
							if(num == 3)
							{
								((Component)this).audio.PlayOneShot(this.painSound3, 1f / ((Component)this).audio.volume);
							}
						}
					}
					this.lastSoundTime = Time.time + 1f;
				}
				this.time = 2f;
				if((float)this.hitPoints <= (float)0f)
				{
					this.Die();
				}
			}
		}
	}

	public virtual void Die()
	{
		if(!this.dead)
		{
			this.dead = true;
			if(this.die && this.deadReplacement)
			{
				AudioSource.PlayClipAtPoint(this.die, ((Component)this).transform.position);
			}
			// Renderers are hidden rather than the object destroyed, so this component keeps
			// running the death camera in Update.
			Component[] components = ((Component)this).GetComponentsInChildren(typeof(Renderer));
			Component[] array = components;
			int i = (int)0;
			int num = ((Array)array).Length;
			while(i < num)
			{
				((Renderer)array[i]).enabled = false;
				i++;
			}
			this.radar = GameObject.FindWithTag("Radar");
			if(this.radar != null)
			{
				this.radar.gameObject.SetActiveRecursively(false);
			}
			Vector3 zero = Vector3.zero;
			// Integer Random.Range excludes its maximum, so each offset is -2, -1, 0 or 1 and the
			// camera looks at a point up to two units off the player's position on x and z.
			zero.x = UnityEngine.Random.Range(-2, 2);
			zero.z = UnityEngine.Random.Range(-2, 2);
			zero.y = 0;
			this.deadLookat = ((Component)this).transform.position + zero;
			((Component)this).SendMessage("Die", SendMessageOptions.DontRequireReceiver);
			LevelManager.playerDied = true;
		}
	}

	public virtual void OnGUI()
	{
		// Drawn every GUI pass; with alpha at zero the damage texture is invisible.
		GUI.color = new Color(1f, 1f, 1f, this.alpha);
		GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), this.damageTexture);
	}

	public virtual void Main()
	{
	}
}
