/*
 * Draws a health bar whose width follows the PlayerHealth on the same object, two pixels per hit
 * point.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerHud : MonoBehaviour
{
	public GUISkin HealthBar;

	private PlayerHealth playerHealth;

	public PlayerHud()
	{
	}

	public virtual void Start()
	{
		this.playerHealth = (PlayerHealth)this.transform.GetComponent(typeof(PlayerHealth));
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.skin = this.HealthBar;
		// An empty label styled by the skin acts as the bar; 100 hit points give a 200-pixel bar
		// 50 pixels above the screen bottom.
		int barWidth = this.playerHealth.hitPoints * 2;
		GUI.Label(new Rect(10f, Screen.height - 50, barWidth, 30f), string.Empty);
	}

	public virtual void Main()
	{
	}
}
