/*
 * Marks the level as randomised, which makes the swipe input pick a random grenade count, and
 * moves the barrels to a random whole x from 37 to 42, since integer Random.Range excludes 43.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomAction : MonoBehaviour
{
	public Transform barrels;

	public RandomAction()
	{
	}

	public virtual void Start()
	{
		LevelManager.randomAction = true;
		Vector3 position = this.barrels.position;
		position.x = UnityEngine.Random.Range(37, 43);
		this.barrels.position = position;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
