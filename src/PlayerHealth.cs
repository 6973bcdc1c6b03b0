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
		this.standUpHeight = Camera.main.transform.position.y;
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
			Quaternion quaternion = Quaternion.LookRotation(this.deadLookat - Camera.main.transform.position);
			// The camera sinks 0.6 units per second (60 × 0.01), so the 1.5-unit drop takes about
			// 2.5 seconds, while its rotation eases toward deadLookat.
			if(Camera.main.transform.position.y > this.deadHeight)
			{
				float y = Camera.main.transform.position.y - Time.deltaTime * 60f * 0.01f;
				Vector3 position = Camera.main.transform.position;
				position.y = y;
				Camera.main.transform.position = position;
			}
			Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, quaternion, Time.deltaTime * 2f);
		}
	}

	public virtual void PlayerDamage(int damage)
	{
		// Hits are ignored once hit points reach zero or the player is dead; the remainder is
		// clamped at zero, so 100 points hit by 1000 damage end at 0 and trigger Die.
		if(this.hitPoints > 0)
		{
			if(!this.dead)
			{
				this.hitPoints -= damage;
				if(this.hitPoints < 0)
				{
					this.hitPoints = 0;
				}
				int painSound = UnityEngine.Random.Range(1, 4);
				// At most one pain sound per second; a volume scale of 1 divided by the source
				// volume cancels that volume, so the clip plays at full level.
				if(this.lastSoundTime < Time.time)
				{
					if(painSound == 1)
					{
						this.audio.PlayOneShot(this.painSound1, 1f / this.audio.volume);
					}
					else
					{
						if(painSound == 2)
						{
							this.audio.PlayOneShot(this.painSound2, 1f / this.audio.volume);
						}
						else
						{
							if(painSound == 3)
							{
								this.audio.PlayOneShot(this.painSound3, 1f / this.audio.volume);
							}
						}
					}
					this.lastSoundTime = Time.time + 1f;
				}
				this.time = 2f;
				if(this.hitPoints <= 0)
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
				AudioSource.PlayClipAtPoint(this.die, this.transform.position);
			}
			// Renderers are hidden rather than the object destroyed, so this component keeps
			// running the death camera in Update.
			Component[] renderers = this.GetComponentsInChildren(typeof(Renderer));
			int i = 0;
			while(i < renderers.Length)
			{
				((Renderer)renderers[i]).enabled = false;
				i++;
			}
			this.radar = GameObject.FindWithTag("Radar");
			if(this.radar != null)
			{
				this.radar.gameObject.SetActiveRecursively(false);
			}
			Vector3 offset = Vector3.zero;
			// Integer Random.Range excludes its maximum, so each offset is -2, -1, 0 or 1 and the
			// camera looks at a point up to two units off the player's position on x and z.
			offset.x = UnityEngine.Random.Range(-2, 2);
			offset.z = UnityEngine.Random.Range(-2, 2);
			offset.y = 0;
			this.deadLookat = this.transform.position + offset;
			this.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
			LevelManager.playerDied = true;
		}
	}

	public virtual void OnGUI()
	{
		// Drawn every GUI pass; with alpha at zero the damage texture is invisible.
		GUI.color = new Color(1f, 1f, 1f, this.alpha);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.damageTexture);
	}

	public virtual void Main()
	{
	}
}
