/*
 * Draws the in-level HUD with IMGUI: a pause button, a fading level title, enemy, grenade and
 * score counters, and panels for death, tutorial completion and level completion. All counts are
 * read from LevelManager's static fields on each OnGUI call. Start loads the stored best score for
 * this scene. On completion the ammo bonus and total count up over time, and a better total is
 * written to PlayerPrefs once per instance.
 */
using UnityEngine;

public class GuiManager : MonoBehaviour {
	
	public GUISkin skin;
	public GUISkin messagesSkin;
	public GUISkin grenadeSkin;
	public GUISkin enemySkin;
	public GUISkin scoreSkin;
	public GUISkin messagesMediumSkin;
	
	private float msgTimer;
	private float msgAlpha;
	private int msgStep;
	
	private int levelScore;
	
	private bool scoreSaved;
	
	private int ammoBonusAnim;
	private int totalScoreAnim;
	private float scoreAnimTime;
	
	// Use this for initialization
	public void Start () {
		// The title gets at most 10 seconds to fade in before the timer gate hides it. Reaching
		// full alpha restarts that window for the fade-out.
		msgTimer = Time.time + 10;
		msgAlpha = 0;
		msgStep = 0;
		
		scoreSaved = false;
		
		ammoBonusAnim = 0;
		totalScoreAnim = 0;
		scoreAnimTime = 0;
		
		// The key is "score_" plus the scene index, so scene 5 reads "score_5". It returns 0 when
		// nothing is saved, so any positive total beats it.
		levelScore = PlayerPrefs.GetInt("score_" + Application.loadedLevel, 0);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void OnGUI(){
		
		GUI.skin = skin;
		
		// Pause button
		if(GUI.Button(new Rect(0, 0, 60, 60), ""))
			Application.LoadLevel(2);
		
		//Level Message
		if(msgTimer > Time.time && msgStep < 2){
			// Alpha changes per OnGUI call, not per second. A fade-in takes 1000 calls and a
			// fade-out about 334. Step 2 ends the message for good.
			if(msgStep == 0){
				if(msgAlpha < 1)
					msgAlpha += 0.001f;
				if(msgAlpha >= 1){
					msgStep ++;
					msgTimer = Time.time + 10;
				}
			}else if(msgStep == 1){
				msgAlpha -= 0.003f;
				if(msgAlpha <= 0)
					msgStep++;
			}
			
			string message = LevelManager.getLevelString(Application.loadedLevel);
			
			
			GUI.color = new Color(1, 1, 1, msgAlpha);
			// Centring assumes about 16 pixels per character, so a 20-character title starts 160
			// pixels left of centre.
			GUI.Label(new Rect(Screen.width / 2 - message.Length*8, 80, 500, 60), message);
		}
		
		// Enemy Counter
		GUI.skin = enemySkin;
		GUI.Box(new Rect(Screen.width - 155, 2, 50, 50), "");
		GUI.Label(new Rect(Screen.width - 110, 6, 100, 60), "" + LevelManager.numKills + "/" + LevelManager.maxKills);
		
		// Grenade Counter
		GUI.skin = grenadeSkin;
		GUI.Box(new Rect(Screen.width - 245, 2, 50, 50), "");
		GUI.Label(new Rect(Screen.width - 200, 6, 50, 60), "" + (LevelManager.maxGrenades - LevelManager.grenadesThrown));
		
		// Score
		GUI.skin = scoreSkin;
		// Below 480 pixels of width, the score moves to the lower left instead of sharing the
		// top-right row.
		if(Screen.width < 480){
			GUI.Box(new Rect(10, Screen.height - 110, 50, 50), "");
			GUI.Label(new Rect(55, Screen.height - 104, 100, 60), "" + LevelManager.score);
		}else{
			GUI.Box(new Rect(Screen.width - 375, 2, 50, 50), "");
			GUI.Label(new Rect(Screen.width - 330, 6, 100, 60), "" + LevelManager.score);
		}
			
		// No more grenades, level failure
		if(LevelManager.grenadesThrown == LevelManager.maxGrenades && !LevelManager.playerDied && !LevelManager.isLevelCompleted()){
			GUI.skin = messagesSkin;
			GUI.color = new Color(1, 0, 0, 0.7f);
			GUI.Label(new Rect(Screen.width / 2 - 75, 50, 150, 60), "No Ammo");
		}
			
		// Player Died
		if(LevelManager.playerDied){
			GUI.skin = messagesSkin;
			GUI.Label(new Rect(Screen.width / 2 - 150, 150, 300, 60), "You were killed!");
			
			if(GUI.Button(new Rect(Screen.width / 2 - 180, 220, 170, 60), "Try Again"))
				LevelLoadFade.FadeAndLoadLevel(Application.loadedLevel, Color.black, 2.0f, true);
			if(GUI.Button(new Rect(Screen.width / 2 + 10, 220, 170, 60), "Back"))
				LevelLoadFade.FadeAndLoadLevel(2, Color.black, 1.0f, true);
				
		// Level Complete
		}else if(LevelManager.isTutorial && LevelManager.isTutorialCompleted){
			GUI.skin = messagesSkin;
			GUI.Label(new Rect(Screen.width / 2 - 150, 150, 300, 60), "Tutorial Completed");
			
			if(GUI.Button(new Rect(Screen.width / 2 - 75, 250, 150, 60), "Continue"))
				LevelLoadFade.FadeAndLoadLevel(2, Color.black, 1.0f, true);
				
		}else if(!LevelManager.isTutorial && LevelManager.isLevelCompleted()){
			GUI.skin = messagesSkin;
			GUI.Label(new Rect(Screen.width / 2 - 150, 80, 300, 60), "Level Completed");
			
			if(GUI.Button(new Rect(Screen.width / 2 - 75, 250, 150, 60), "Continue"))
				LevelLoadFade.FadeAndLoadLevel(2, Color.black, 1.0f, true);
			
			// Each unused grenade is worth 200. For example, 3 left with a score of 1500 gives a
			// bonus of 600 and a total of 2100.
			int ammoBonusTotal = (LevelManager.maxGrenades - LevelManager.grenadesThrown) * 200;
			int totalScore = LevelManager.score + ammoBonusTotal;
			
			// Score animation
			if(scoreAnimTime <= 0)
				scoreAnimTime = Time.time + 0.5f;
			
			if(scoreAnimTime < Time.time){
				
				
				// Bonus rises by 20 and total by 100 per tick, each clamped to its target. A 2100
				// total finishes after 21 ticks, about 2.5 seconds in.
				if(ammoBonusAnim < ammoBonusTotal)
					ammoBonusAnim += 20;
				if(totalScoreAnim < totalScore)
					totalScoreAnim += 100;
				
				if(ammoBonusAnim > ammoBonusTotal)
					ammoBonusAnim = ammoBonusTotal;
				if(totalScoreAnim > totalScore)
					totalScoreAnim = totalScore;
				
				scoreAnimTime = Time.time + 0.1f;
			}
			
			
			GUI.skin = messagesMediumSkin;
			// The comparison uses the best score read in Start, so NEW BEST stays on screen after
			// saving. scoreSaved prevents repeated writes.
			if(totalScore > levelScore){
				
				// first time saving score
				if(!scoreSaved){
					PlayerPrefs.SetInt("score_" + Application.loadedLevel, totalScore);
					PlayerPrefs.Save();
					scoreSaved = true;
				}
				
				GUI.Label(new Rect(Screen.width / 2 - 150, 120, 300, 60), "NEW BEST SCORE!");
				GUI.Label(new Rect(Screen.width / 2 - 150, 150, 400, 60), "Ammo bonus: ");
				GUI.Label(new Rect(Screen.width / 2 + 50, 150, 400, 60), "" + ammoBonusAnim);
				GUI.Label(new Rect(Screen.width / 2 - 150, 170, 400, 60), "Total score: ");
				GUI.Label(new Rect(Screen.width / 2 + 50, 170, 400, 60), "" + totalScoreAnim);
				
			}else{
				GUI.Label(new Rect(Screen.width / 2 - 150, 120, 400, 60), "Level best score: ");
				GUI.Label(new Rect(Screen.width / 2 + 50, 120, 400, 60), "" + levelScore);
				GUI.Label(new Rect(Screen.width / 2 - 150, 150, 400, 60), "Ammo bonus: ");
				GUI.Label(new Rect(Screen.width / 2 + 50, 150, 400, 60), "" + ammoBonusAnim);
				GUI.Label(new Rect(Screen.width / 2 - 150, 170, 400, 60), "Total score: ");
				GUI.Label(new Rect(Screen.width / 2 + 50, 170, 400, 60), "" + totalScoreAnim);
			}
		}
		
	}
}
