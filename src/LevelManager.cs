/*
 * Holds level state in static fields shared by the HUD, menus and loader, plus helpers over them.
 * Awake counts objects tagged Enemy as the kill target, and Start zeroes the per-level counters.
 * AddOneKill records unlock progress in PlayerPrefs once the target is met. getLevelString maps a
 * scene index to its start title.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	
	public static int numKills;
	public static int maxKills;
	
	public static int spawnedEnemies;
	
	public static int maxGrenades;
	
	public static bool playerDied;
	
	// tutorial
	public static bool isTutorial = false;
	public static int tutorialStep;
	public static bool isTutorialStarted;
	public static bool isTutorialCompleted;
	
	// Number of thrown grenades
	public static int grenadesThrown;
	
	// Number of exploded grenades
	public static int grenadesExploded;
	
	// Curent time to stop screen shacking
	public static float camShakeTime;
	
	// Position of last drop-down grenade
	public static Vector3 lastExplosionPos;
	
	// Position of last click
	public static Vector3 lastGrenadePos;
	
	// Is random level
	public static bool randomAction;
	
	// Player score
	public static int score;
	
	// Level message (name)
	public static string[] levelMessages = new string[50];
	
	public void Awake () {
		// Awake runs before any Start in the scene, so maxKills is already set when other scripts
		// start. A scene with no Enemy objects gets 0, which counts as complete at once.
		maxKills = GameObject.FindGameObjectsWithTag("Enemy").Length;
	}
	
	// Use this for initialization
	public void Start () {
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		playerDied = false;
		grenadesThrown = 0;
		grenadesExploded = 0;
		maxGrenades = 0;
		tutorialStep = 0;
		score = 0;
	}
	
	public static void initLevelString(){
		
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	/// <summary>
	/// The table is rewritten on every call. Indices 0–3 give empty titles, 24–49 return null, and
	/// 50 or more throws IndexOutOfRangeException.
	/// </summary>
	public static string getLevelString(int level){
		levelMessages[0] = "";
		levelMessages[1] = "";
		levelMessages[2] = "";
		levelMessages[3] = "";
		levelMessages[4] = "Tutorial";
		levelMessages[5] = "Chapter 1: Trapped";
		levelMessages[6] = "Chapter 1 - Wave 2";
		levelMessages[7] = "Chapter 1 - Wave 3";
		levelMessages[8] = "Chapter 2: Light and Hope";
		levelMessages[9] = "Chapter 2 - Wave 2";
		levelMessages[10] = "Chapter 2 - Wave 3";
		levelMessages[11] = "Chapter 3: Crossfire";
		levelMessages[12] = "Chapter 3 - Wave 2";
		levelMessages[13] = "Chapter 3 - Wave 3";
		levelMessages[14] = "Chapter 4: Zombie Spiders";
		levelMessages[15] = "Chapter 4 - Wave 2";
		levelMessages[16] = "Chapter 4 - Wave 3";
		levelMessages[17] = "Chapter 5: Dark Alleys";
		levelMessages[18] = "Chapter 5 - Wave 2";
		levelMessages[19] = "Chapter 5 - Wave 3";
		levelMessages[20] = "Chapter 6: Another Day in Hell";
		levelMessages[21] = "Chapter 6 - Wave 2";
		levelMessages[22] = "Chapter 6 - Wave 3";
		levelMessages[23] = "Random Action";
		
		return levelMessages[level];
	}
	
	public static void ResetKills(){
		numKills = 0;
	}
	
	/// <summary>
	/// This is also true with zero enemies, since 0 &gt;= 0.
	/// </summary>
	public static bool isLevelCompleted(){
		if(numKills >= maxKills)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Finishing scene 7 stores 8 as lastlevel only if the stored value is lower, so replays never
	/// lower progress. The default of 4 unlocks only the first level.
	/// </summary>
	public static void AddOneKill(){
		numKills++;
		
		// save new level
		if(numKills >= maxKills){
			// next level
			int newLevel = Application.loadedLevel + 1;
			
			// get last one
			int lastLevel = PlayerPrefs.GetInt("lastlevel", 4);
			
			if(newLevel > lastLevel){
				PlayerPrefs.SetInt("lastlevel", newLevel);
				PlayerPrefs.Save();
			}
		}
	}
	
	
}
