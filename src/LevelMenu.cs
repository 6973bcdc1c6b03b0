/*
 * Draws the level-select grid from the scene count and the lastlevel progress, and starts a
 * fade-load when a level is picked. OnGUI only records levelToLoad and sets loading. Update then
 * calls FadeAndLoadLevel once while loadingTime is 0, and bumps loadingTime so later frames skip
 * the call.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour {

	public GUISkin skinEnabled;
	public GUISkin skinDisabled;
	public GUISkin randomActionSkin;
	
	private int lastLevel;
	private int numLevels;
	
	private bool loading;
	private float loadingTime;
	
	private int levelToLoad;
	
	public LevelMenu(){
		numLevels = 22;
	}
	
	// Use this for initialization
	public void Start () {
		
		// Button i loads scene i + 3. The buttons therefore cover scenes 4 to levelCount - 2,
		// leaving the last scene for Random Action.
		numLevels = Application.levelCount - 5;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		lastLevel = PlayerPrefs.GetInt("lastlevel", 4);
		loading = false;
		loadingTime = 0;
	}
	
	// Update is called once per frame
	public void Update () {
		// start loading
		if(loading && loadingTime == 0){
			LevelLoadFade.FadeAndLoadLevel(levelToLoad, Color.black, 3.0f, false);
			loadingTime += 1;
		}
	}
	
	public void onWindow(){
		
	}
	
	public void OnGUI(){
		
		// enabled level buttons style
		GUI.skin = skinEnabled;
				
		// Background Box
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");
		
		int column = 1;
		int row = 2;
		// Wrapping happens when column reaches numColumns, so each row holds Screen.width / 60
		// buttons. For example, 480 pixels gives 8 per row.
		int numColumns = Screen.width / 60 + 1;
		
		// rows is a 10-pixel vertical offset. With row starting at 2, the first buttons sit at y =
		// 70.
		int rows = 10;
		
		for(int i = 1; i <= numLevels; i++){
			
			// Level Buttons
			if(i <= lastLevel - 3){
				GUI.skin = skinEnabled;
			
				if(GUI.Button(new Rect((column - 1) * 60, (row - 1) * 60 + rows, 60, 60), "" + i)){
				
					loading = true;
					
					levelToLoad = i + 3;
					
					loadingTime = 0;
					
					LevelManager.randomAction = false;
				}
			}else{
			
				GUI.skin = skinDisabled;
			
				GUI.Button(new Rect((column - 1) * 60, (row - 1) * 60 + rows, 60, 60), "" + i);
			}
			
			// columns / rows counter
			column++;
			if(column == numColumns){
				column = 1;
				row++;
			}
			
			// loading window
			if(loading){
				GUI.skin = skinDisabled;
				GUI.Box(new Rect(Screen.width / 2 - 100, Screen.height / 2, 200, 70), "Loading...");
			}
		}
		
		GUI.skin = skinEnabled;
		
		
	
		// Chapter / Level Label
		if(Screen.width >= 480)
			GUI.Label(new Rect(Screen.width / 2 - 120, 10, 300, 60), "Select Level");
		
		// Back button
		if(GUI.Button(new Rect(5, 10, 120, 50), "Back"))
			Application.LoadLevel(1);
		if(GUI.Button(new Rect(Screen.width - 125, 10, 120, 50), "Rate"))
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombiedefense");
		
		GUI.skin = randomActionSkin;
		// The button appears once lastLevel exceeds 16 and always loads the build's last scene.
		if(lastLevel > 16 && GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 60, 200, 50), "Random Action")){
			
			loading = true;
			
			levelToLoad = Application.levelCount - 1;
			
			loadingTime = 0;

			LevelManager.randomAction = true;
		}
		
	}
}
