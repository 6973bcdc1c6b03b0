/*
 * Pushes the one assigned rigidbody away from the last grenade blast position recorded by
 * StickyGrenade, as an impulse with a two-unit radius and an upward modifier of three.
 */
using System;
using UnityEngine;

[Serializable]
public class RagdollManager : MonoBehaviour
{
	public Rigidbody rigid;

	public RagdollManager()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void ExplosionForce(float force)
	{
		this.rigid.AddExplosionForce(force, LevelManager.lastExplosionPos, 2f, 3f, ForceMode.Impulse);
	}

	public virtual void Main()
	{
	}
}
