/*
 * Spins its object about its local up axis at 60 degrees per second, one full turn every six
 * seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class RedArrow : MonoBehaviour
{
	public RedArrow()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		this.transform.Rotate(Vector3.up, 60f * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
