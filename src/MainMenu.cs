/*
 * Shows the main menu over an optional slideshow that advances every backgroundDelay seconds and
 * wraps to the first image. Play loads scene 2 and clears the kill count, Credits loads scene 3,
 * and Quit closes the application.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public GUISkin skin;
	public Texture[] backgrounds;
	public float backgroundDelay;
	public bool backgroundAnim;
	private int currentBackground;
	private float nextBackgroundTime;
	
	public MainMenu(){
		backgroundDelay = 5;
	}
	
	// Use this for initialization
	public void Start () {
		
		currentBackground = 0;
		nextBackgroundTime = Time.time + backgroundDelay;
		 
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void OnGUI(){
		
		if(backgroundAnim){
			// When backgroundAnim is on, backgrounds must hold at least one texture.
			if(nextBackgroundTime < Time.time){
				currentBackground++;
				if(currentBackground >= backgrounds.Length)
					currentBackground = 0;
			
				nextBackgroundTime = Time.time + backgroundDelay;
			}
		
			GUI.color = new Color(1, 1, 1, 1);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgrounds[currentBackground]);
		}
		
		GUI.skin = skin;

		// Integer division means a 600-pixel-high screen places Play at y = 150. Buttons are 60
		// pixels apart but 70 tall.
		float y = Screen.height / 2 - 150;
		
		if(GUI.Button(new Rect(20, y, 200, 70), "Play")){
			Application.LoadLevel(2);
			LevelManager.ResetKills();
		}
		
		if(GUI.Button(new Rect(20, y + 60, 200, 70), "Credits"))
			Application.LoadLevel(3);
		
		GUI.skin = skin;
		
		if(GUI.Button(new Rect(20, y + 120, 200, 70), "Quit"))
			Application.Quit();
		
	}
}
