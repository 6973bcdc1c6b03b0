/*
 * Runs a scripted grenade tutorial entirely from OnGUI, moving through steps 0 to 5 once a
 * five-second start delay has passed. Progress is driven by static LevelManager counters (grenades
 * thrown and exploded, kills, spawned enemies) and by Continue buttons. Each step draws its
 * instructions, limits grenades through LevelManager.maxGrenades and spawns zombies, a barrel or a
 * grenade. The tutorial reads those counters and also resets some of them. A single red arrow is
 * parked out of view and moved over a live grenade when the player should touch it. The current
 * step is copied to LevelManager.tutorialStep at the end of each call that returns no earlier.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Tutorial : MonoBehaviour
{
	public GUISkin skin;
	public GUISkin tutorialSkin;
	public Texture[] images;
	
	public GameObject zombiePrefab;
	public GameObject barrelPrefab;
	public GameObject grenadePrefab;
	public GameObject redArrowPrefab;
	
	public Transform spawnPoint;
	
	/// <summary>
	/// Used only to derive maxKills: 3 - 1 = 2, one for each zombie spawned in steps 2 and 4.
	/// </summary>
	private int steps = 3;
	private int currentStep;
	private float tutorialStartTime;
	private float nextStepTime;
	private bool tutorialStarted = false;
	/// <summary>
	/// Vertical pixel position of the step 0 swipe image, which loops from 200 up to 180 and snaps
	/// back.
	/// </summary>
	private float step0Anim = 200;
	
	private GameObject redArrow;
	
	public virtual void Start ()
	{
		currentStep = 0;
		tutorialStarted = false;
		tutorialStartTime = Time.time + 5;
		
		LevelManager.isTutorial = true;
		LevelManager.isTutorialStarted = false;
		LevelManager.isTutorialCompleted = false;
		LevelManager.tutorialStep = currentStep;
		LevelManager.maxKills = steps-1;
		
		step0Anim = 200;
		
		// The arrow is created far above the scene at y 10000, and moving it back there is how it
		// gets hidden.
		redArrow = (GameObject) GameObject.Instantiate(redArrowPrefab, new Vector3(0, 10000, 0), Quaternion.identity);
	}
	
	public virtual void OnGUI ()
	{
		GUI.skin = this.skin;
		
		if (tutorialStartTime < Time.time && tutorialStarted == false) {
			tutorialStarted = true;
			LevelManager.isTutorialStarted = true;
		}
		
		if (tutorialStarted) {
			
			// Transitions are checked before drawing, so the new step is drawn in the same call.
			// Step 4 forces numKills to 1, so the second kill makes the count 2 and lets step 5
			// follow.
			if (LevelManager.grenadesThrown > 0 && currentStep == 0) {
				currentStep = 1;
				nextStepTime = Time.time + 1.5f;
			}
			
			if (LevelManager.numKills == 1 && LevelManager.grenadesExploded > 0 && currentStep == 2) {
				currentStep = 3;
				nextStepTime = Time.time + 1.0f;
				redArrow.transform.position = new Vector3(0, 10000, 0);
			}
			
			if (LevelManager.numKills == 2 && LevelManager.grenadesExploded > 0 && currentStep == 4) {
				currentStep = 5;
				nextStepTime = Time.time + 1.0f;
				redArrow.transform.position = new Vector3(0, 10000, 0);
			}
			
			// Messages are centred by subtracting a rough half-width, with a fallback to 5 on
			// narrow screens. For example, width 200 gives 100 - 150 = -50, which becomes 5.
			int messageX  = 5;
			
			if (currentStep == 0) {
				GUI.skin = tutorialSkin;
				messageX = Screen.width/2-  150;
				if (messageX<0) messageX = 5;
				
				GUI.Label(new Rect(messageX, 180, Screen.width, 100), "Swipe to throw a \"Touch Grenade\" ");
				GUI.DrawTexture(new Rect(Screen.width/2 -100, step0Anim, 200, 130), images[0]);
				
				step0Anim -= (10) * Time.deltaTime;
				if (step0Anim < 180) step0Anim = 200;
				
				LevelManager.maxGrenades = 1;
			}
			else if (currentStep == 1) { // Congratulations
				// The early return waits out the delay and also skips the tutorialStep update at
				// the end.
				if (nextStepTime > Time.time) return;
				GUI.skin = tutorialSkin;
				messageX = Screen.width/2 - 50;
				if (messageX<0) messageX = 5;
				
				GUI.Label(new Rect(messageX, 150, 100, 100), "Very good!");
				if (GUI.Button(new Rect(Screen.width/2  - 75, 220, 150, 60), "Continue"))
					currentStep = 2;
			}
			else if (currentStep == 2) { // Spwan Zombie
				if (nextStepTime > Time.time) return;
				// Incrementing spawnedEnemies makes this spawn happen only once. A five-second
				// wait follows before any hints appear.
				if (LevelManager.spawnedEnemies == 0) {
				
					GameObject.Instantiate(zombiePrefab, spawnPoint.position, spawnPoint.rotation);
					LevelManager.spawnedEnemies++;
					LevelManager.maxGrenades = 11; // grenades are unlimited now
					nextStepTime = Time.time + 5;
					return;
				}
				else {
					GUI.skin = tutorialSkin;
					// When explosions have caught up with throws, no grenade is pending, so the
					// arrow is hidden.
					if (LevelManager.spawnedEnemies > 0 && LevelManager.numKills == 0 && LevelManager.grenadesExploded >= LevelManager.grenadesThrown) {
						redArrow.transform.position = new Vector3(0, 10000, 0);
						messageX = Screen.width/2 - 200;
						if (messageX<0) messageX = 5;
						GUI.Label(new Rect(messageX, 180, Screen.width, 100), "Throw a grenade closer to the zombie");
					}
					else if (LevelManager.spawnedEnemies > 0 && LevelManager.numKills == 0 && LevelManager.grenadesExploded < LevelManager.grenadesThrown) {
						// The arrow follows the pending grenade, raised 0.6 units above it.
						Vector3 grenadePosition = GameObject.FindWithTag("Grenade").transform.position;
						grenadePosition.y += 0.6f;
						redArrow.transform.position = grenadePosition;
						messageX = Screen.width/2 - 250;
						if (messageX<0) messageX = 5;
						GUI.Label(new Rect(messageX, 180, Screen.width, 100), "Touch the grenade to detonate and kill the zombie");
					}
				}
			}
			else if (currentStep == 3) { // Congratulations 2
				if (nextStepTime > Time.time) return;
				// This runs on every call while the message shows, keeping grenades blocked and
				// the throw count cleared until Continue is pressed.
				LevelManager.maxGrenades = 0;
				LevelManager.grenadesThrown = 0;
				GUI.skin = tutorialSkin;
				messageX = Screen.width/2 - 50;
				if (messageX<0) messageX = 5;
				GUI.Label(new Rect(messageX, 150, 100, 100), "Very good!");
				if (GUI.Button(new Rect(Screen.width/2  - 75, 220, 150, 60), "Continue"))
					currentStep = 4;
			}
			else if (currentStep ==4) {
				if (nextStepTime > Time.time) return;
				// A count of 1 marks the first entry into step 4. Raising it to 2 stops a second
				// spawn, and the counters are reset for this stage.
				if (LevelManager.spawnedEnemies == 1) {
					GameObject.Instantiate(zombiePrefab, spawnPoint.position, spawnPoint.rotation);
					LevelManager.spawnedEnemies++;
					GameObject.Instantiate(barrelPrefab, new Vector3(-1.8f, 1, 10.5f), barrelPrefab.transform.rotation);
					nextStepTime = Time.time + 5; 
					LevelManager.maxGrenades = 2;
					LevelManager.grenadesThrown = 0;
					LevelManager.grenadesExploded = 0;
					LevelManager.numKills = 1;
					return;
				}
				else {
					// The grenade is placed beside the barrel and counted as thrown, so only one
					// is created.
					if (LevelManager.grenadesThrown == 0) {
						GameObject.Instantiate(grenadePrefab, new Vector3(-1.3f, 1, 9), grenadePrefab.transform.rotation);
						LevelManager.grenadesThrown++;
					}
					GameObject grenade = GameObject.FindWithTag("Grenade");
					// The grenade may already have exploded, so the arrow is only moved while one
					// exists.
					if (grenade != null) {
						Vector3 grenadePosition = grenade.transform.position;
						grenadePosition.y += 0.6f;
						redArrow.transform.position = grenadePosition;
					}
					GUI.skin = tutorialSkin;
					messageX = Screen.width/2 - 250;
					if (messageX<0) messageX = 5;
					GUI.Label(new Rect(messageX, 180, Screen.width, 100), "You can use objects like powerful explosive barrels.");
					GUI.Label(new Rect(messageX, 220, Screen.width, 100), "Touch grenade to detonate the barrel.");
				}
			}
			else if (currentStep == 5) {
				if (nextStepTime > Time.time) return;
				// Step 5 only sets the completion flag after its one-second delay.
				LevelManager.isTutorialCompleted = true;
			}
			
			LevelManager.tutorialStep = currentStep;
		}
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void Main ()
	{
	}
}
