/*
 * Runs one thrown grenade: it trails a flattened shadow, arms after half a second, and when
 * detonated spawns an explosion, damages and pushes everything within radius, scores enemies, and
 * sets off nearby grenades and barrels after a random delay, which gives chain reactions. Detonate
 * is called from outside or by Update once a scheduled time passes, and the sender passed in is
 * kept so the chain does not bounce back to the grenade that started it. Blast position, camera
 * shake, score and explosion count are shared through LevelManager.
 */
using System;
using UnityEngine;

[Serializable]
public class StickyGrenade : MonoBehaviour
{
	public GameObject explosionPrefab;

	public GameObject shadowPrefab;

	public GameObject replacementPrefab;

	public float radius;

	public float minPower;

	public float maxPower;

	private float activeTime;

	private float detonateTime;

	private GameObject shadow;

	private float groundHeight;

	private Transform sender;

	private bool detonated;

	public StickyGrenade()
	{
		this.radius = 2f;
		this.minPower = 1000f;
		this.maxPower = 2000f;
		// -1 marks that no detonation is scheduled yet; Detonate and Update both test for it.
		this.detonateTime = -1;
	}

	public virtual void Start()
	{
		// Calls to Detonate within half a second of spawning are ignored.
		this.activeTime = Time.time + 0.5f;
		this.detonateTime = -1;
		this.detonated = false;
		if(this.shadowPrefab != null)
		{
			this.shadow = (GameObject)Instantiate(this.shadowPrefab, this.transform.position, Quaternion.identity);
			// The shadow is shrunk to 45% on x and z and parked at height 100 until Update first
			// moves it onto the grenade.
			Vector3 scale = this.shadow.transform.localScale;
			scale.x = scale.x * 0.45f;
			scale.z = scale.z * 0.45f;
			this.shadow.transform.localScale = scale;
			Vector3 shadowPosition = this.shadow.transform.position;
			shadowPosition.y = 100;
			this.shadow.transform.position = shadowPosition;
		}
		// Outside the tutorial the grenade and its shadow get a seven-second lifetime; in the
		// tutorial they get none.
		if(!LevelManager.isTutorial)
		{
			if(this.shadow != null)
			{
				Destroy(this.shadow, 7f);
			}
			Destroy(this.gameObject, 7f);
		}
		// Shadow tracking stops once the grenade drops below half a unit under the height of the
		// object tagged Player.
		this.groundHeight = GameObject.FindWithTag("Player").transform.position.y - 0.5f;
	}

	public virtual void Detonate(Transform sender)
	{
		if(this.activeTime <= Time.time)
		{
			if(!this.detonated)
			{
				this.sender = sender;
				// The first call from another object only schedules the blast 0.2 to 1.1 seconds
				// ahead and returns; Update then calls back with the stored sender and, since
				// detonateTime is no longer -1, the grenade explodes. Passing its own transform
				// explodes at once.
				if(this.detonateTime == -1f)
				{
					if(this.transform != sender)
					{
						this.detonateTime = Time.time + 0.1f + UnityEngine.Random.Range(0.1f, 1f);
						return;
					}
					else
					{
						this.detonateTime = 0;
					}
				}
				// Guards against a second explosion if Detonate is reached again before the object
				// is destroyed at the end.
				this.detonated = true;
				Vector3 position = this.transform.position;
				position.y = position.y + 1f;
				GameObject explosion = (GameObject)Instantiate(this.explosionPrefab, position, Quaternion.identity);
				((Detonator)explosion.transform.GetComponent(typeof(Detonator))).Explode();
				LevelManager.camShakeTime = Time.time + 0.15f;
				if(this.replacementPrefab != null)
				{
					GameObject replacement = (GameObject)Instantiate(this.replacementPrefab, position, Quaternion.identity);
					Destroy(replacement, 10f);
				}
				Vector3 explosionPos = explosion.transform.position;
				LevelManager.lastExplosionPos = explosionPos;
				// Everything within radius of the spawned explosion, which sits one unit above the
				// grenade, is handled in turn.
				Collider[] colliderArray = Physics.OverlapSphere(explosionPos, this.radius);
				int hitEnemy = 0;
				for(int i = 0; i < colliderArray.Length; i++)
				{
					if(colliderArray[i] != null)
					{
						// Every body with a rigidbody gets 1000 damage and a random push between
						// minPower and maxPower; each one tagged Enemy adds 100 points and counts
						// toward the multi-kill bonus.
						if(colliderArray[i].rigidbody)
						{
							colliderArray[i].rigidbody.SendMessageUpwards("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver);
							colliderArray[i].rigidbody.AddExplosionForce(UnityEngine.Random.Range(this.minPower, this.maxPower), explosionPos, this.radius, 3f);
							if(colliderArray[i].transform.tag == "Enemy")
							{
								hitEnemy++;
								LevelManager.score += 100;
							}
						}
						// Outside the tutorial the player caught in the blast takes 1000 damage,
						// enough to empty PlayerHealth.
						if(!LevelManager.isTutorial && colliderArray[i].collider && colliderArray[i].collider.transform.tag == "Player")
						{
							colliderArray[i].collider.SendMessageUpwards("PlayerDamage", 1000, SendMessageOptions.DontRequireReceiver);
						}
						if(colliderArray[i].collider && colliderArray[i].collider.transform.tag == "Crate")
						{
							colliderArray[i].collider.SendMessageUpwards("BreakCrate", SendMessageOptions.DontRequireReceiver);
						}
						// Other grenades, excluding this one and the one that set it off, get
						// Detonate with this grenade as sender, so they schedule their own delayed
						// blast and the chain spreads outward; barrels are sent the same message.
						if(colliderArray[i].collider && colliderArray[i].collider.transform != this.transform && colliderArray[i].collider.transform != sender && colliderArray[i].collider.transform.tag == "Grenade")
						{
							colliderArray[i].collider.SendMessageUpwards("Detonate", this.transform, SendMessageOptions.DontRequireReceiver);
						}
						if(colliderArray[i].collider && colliderArray[i].collider.transform != this.transform && colliderArray[i].collider.transform != sender && colliderArray[i].collider.transform.tag == "Barrel")
						{
							colliderArray[i].collider.SendMessageUpwards("Detonate", this.transform, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				int bonus = 0;
				// Multi-kill bonus of 100 × kills²: three enemies give 300 from the loop plus 900
				// here, 1200 in all; a single kill earns no bonus.
				if(hitEnemy > 1)
				{
					bonus = 100 * hitEnemy * hitEnemy;
				}
				LevelManager.score += bonus;
				LevelManager.grenadesExploded += 1;
				if(this.shadow != null)
				{
					Destroy(this.shadow);
				}
				Destroy(this.gameObject);
			}
		}
	}

	public virtual void Update()
	{
		// Fires a detonation scheduled by another object once its time has passed.
		if(this.sender != this.transform && this.detonateTime > 0 && this.detonateTime < Time.time) this.Detonate(this.sender);
		if(this.shadow != null)
		{
			// The shadow follows 0.1 units under the grenade while it is above groundHeight and is
			// left where it was once the grenade falls lower.
			if(this.transform.position.y > this.groundHeight)
			{
				this.shadow.transform.position = this.transform.position;
				Vector3 position = this.shadow.transform.position;
				position.y = position.y - 0.1f;
				this.shadow.transform.position = position;
			}
		}
	}

	public virtual void Main()
	{
	}
}
