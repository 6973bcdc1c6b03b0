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
		this.detonateTime =- 1;
	}

	public virtual void Start()
	{
		// Calls to Detonate within half a second of spawning are ignored.
		this.activeTime = Time.time + 0.5f;
		this.detonateTime =- 1;
		this.detonated = false;
		if(this.shadowPrefab != null)
		{
			this.shadow = (GameObject)(UnityEngine.Object)UnityEngine.Object.Instantiate(this.shadowPrefab, ((Component)this).transform.position, Quaternion.identity);
			// The shadow is shrunk to 45% on x and z and parked at height 100 until Update first
			// moves it onto the grenade.
			float single = this.shadow.transform.localScale.x * 0.45f;
			Vector3 vector3 = this.shadow.transform.localScale;
			vector3.x = single;
			this.shadow.transform.localScale = vector3;
			float single1 = this.shadow.transform.localScale.z * 0.45f;
			Vector3 vector31 = this.shadow.transform.localScale;
			vector31.z = single1;
			this.shadow.transform.localScale = vector31;
			int num = (int)100;
			Vector3 vector32 = this.shadow.transform.position;
			vector32.y = (float)num;
			this.shadow.transform.position = vector32;
		}
		// Outside the tutorial the grenade and its shadow get a seven-second lifetime; in the
		// tutorial they get none.
		if(!LevelManager.isTutorial)
		{
			if(this.shadow != null)
			{
				UnityEngine.Object.Destroy(this.shadow, 7f);
			}
			UnityEngine.Object.Destroy(((Component)this).gameObject, 7f);
		}
		// Shadow tracking stops once the grenade drops below half a unit under the height of the
		// object tagged Player.
		this.groundHeight = GameObject.FindWithTag("Player").transform.position.y - 0.5f;
	}

	public virtual void Detonate(Transform sender)
	{
		if((float)this.activeTime <= (float)Time.time)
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
					if(((Component)this).transform != sender)
					{
						this.detonateTime = Time.time + 0.1f + UnityEngine.Random.Range(0.1f, 1f);
						return;
					}
					else
					{
						this.detonateTime = (float)0;
					}
				}
				// Guards against a second explosion if Detonate is reached again before the object
				// is destroyed at the end.
				this.detonated = true;
				Vector3 position = ((Component)this).transform.position;
				position.y = position.y + 1f;
				GameObject gameObject = (GameObject)(UnityEngine.Object)UnityEngine.Object.Instantiate(this.explosionPrefab, position, Quaternion.identity);
				((Detonator)((Component)((Transform)gameObject.transform)).GetComponent(typeof(Detonator))).Explode();
				LevelManager.camShakeTime = Time.time + 0.15f;
				if(this.replacementPrefab != null)
				{
					GameObject gameObject1 = (GameObject)(UnityEngine.Object)UnityEngine.Object.Instantiate(this.replacementPrefab, position, Quaternion.identity);
					UnityEngine.Object.Destroy(gameObject1, 10f);
				}
				Vector3 position1 = ((Component)gameObject.transform).transform.position;
				LevelManager.lastExplosionPos = position1;
				// Everything within radius of the spawned explosion, which sits one unit above the
				// grenade, is handled in turn.
				Collider[] colliderArray = Physics.OverlapSphere(position1, this.radius);
				int num = (int)0;
				for(int i = (int)0; (int)i < (int)((Array)colliderArray).Length; i++)
				{
					if(colliderArray[i] != null)
					{
						// Every body with a rigidbody gets 1000 damage and a random push between
						// minPower and maxPower; each one tagged Enemy adds 100 points and counts
						// toward the multi-kill bonus.
						if(colliderArray[i].rigidbody)
						{
							((Component)colliderArray[i].rigidbody).SendMessageUpwards("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver);
							colliderArray[i].rigidbody.AddExplosionForce(UnityEngine.Random.Range(this.minPower, this.maxPower), position1, this.radius, 3f);
							if(((Component)colliderArray[i].transform).tag == "Enemy")
							{
								num = (int)(num + 1);
								LevelManager.score += 100;
							}
						}
						// Outside the tutorial the player caught in the blast takes 1000 damage,
						// enough to empty PlayerHealth.
						if(!LevelManager.isTutorial && colliderArray[i].collider && ((Component)((Transform)((Component)colliderArray[i].collider).transform)).tag == "Player")
						{
							((Component)colliderArray[i].collider).SendMessageUpwards("PlayerDamage", 1000, SendMessageOptions.DontRequireReceiver);
						}
						if(colliderArray[i].collider && ((Component)((Transform)((Component)colliderArray[i].collider).transform)).tag == "Crate")
						{
							((Component)colliderArray[i].collider).SendMessageUpwards("BreakCrate", SendMessageOptions.DontRequireReceiver);
						}
						// Other grenades, excluding this one and the one that set it off, get
						// Detonate with this grenade as sender, so they schedule their own delayed
						// blast and the chain spreads outward; barrels are sent the same message.
						if(colliderArray[i].collider && ((UnityEngine.Object)((Component)((Transform)((Component)colliderArray[i].collider).transform)).transform != (UnityEngine.Object)((Component)this).transform && (UnityEngine.Object)((Component)((Transform)((Component)colliderArray[i].collider).transform)).transform != (UnityEngine.Object)sender && ((Component)((Transform)((Component)colliderArray[i].collider).transform)).tag == "Grenade"))
						{
							((Component)colliderArray[i].collider).SendMessageUpwards("Detonate", ((Component)this).transform, SendMessageOptions.DontRequireReceiver);
						}
						if(colliderArray[i].collider && ((UnityEngine.Object)((Component)((Transform)((Component)colliderArray[i].collider).transform)).transform != (UnityEngine.Object)((Component)this).transform && (UnityEngine.Object)((Component)((Transform)((Component)colliderArray[i].collider).transform)).transform != (UnityEngine.Object)sender && ((Component)((Transform)((Component)colliderArray[i].collider).transform)).tag == "Barrel"))
						{
							((Component)colliderArray[i].collider).SendMessageUpwards("Detonate", ((Component)this).transform, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				int num1 = (int)0;
				// Multi-kill bonus of 100 × kills²: three enemies give 300 from the loop plus 900
				// here, 1200 in all; a single kill earns no bonus.
				if((int)num > (int)1)
				{
					num1 = (int)100 * (int)num * (int)num;
				}
				LevelManager.score += num1;
				LevelManager.grenadesExploded += 1;
				if(this.shadow != null)
				{
					UnityEngine.Object.Destroy(this.shadow);
				}
				UnityEngine.Object.Destroy(((Component)this).gameObject);
			}
		}
	}

	public virtual void Update()
	{
		// Fires a detonation scheduled by another object once its time has passed.
		if(((UnityEngine.Object)this.sender != (UnityEngine.Object)((Component)this).transform && (float)this.detonateTime > (float)0)) if(this.detonateTime < Time.time) this.Detonate(this.sender);
		if(this.shadow != null)
		{
			// The shadow follows 0.1 units under the grenade while it is above groundHeight and is
			// left where it was once the grenade falls lower.
			if(((Component)this).transform.position.y > this.groundHeight)
			{
				this.shadow.transform.position = ((Component)this).transform.position;
				float single = this.shadow.transform.position.y - 0.1f;
				Vector3 position = this.shadow.transform.position;
				position.y = single;
				this.shadow.transform.position = position;
			}
		}
	}

	public virtual void Main()
	{
	}
}
