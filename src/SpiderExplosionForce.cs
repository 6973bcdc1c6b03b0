/*
 * Applies the same blast impulse as the ragdoll handler to the children of root, centred on the
 * last grenade explosion.
 */
using System;
using UnityEngine;

[Serializable]
public class SpiderExplosionForce : MonoBehaviour
{
	public Transform root;

	public SpiderExplosionForce()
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
		// Only direct children are visited, and those without a rigidbody are passed over.
		for(int i = 0; i < this.root.GetChildCount(); i++)
		{
			Transform child = this.root.GetChild(i);
			if(child.rigidbody != null)
			{
				child.rigidbody.AddExplosionForce(force, LevelManager.lastExplosionPos, 2f, 3f, ForceMode.Impulse);
			}
		}
	}

	public virtual void Main()
	{
	}
}
