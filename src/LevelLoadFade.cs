/*
 * Fades the screen to a colour or texture, resets LevelManager's per-level counters, loads a scene
 * and fades back. Each FadeAndLoadLevel overload builds a temporary "Fade" object holding a
 * full-screen GUITexture and this component, then runs DoFade on it. DoFade keeps the object alive
 * across the load, then destroys it and any generated texture.
 */
using UnityEngine;
using System.Collections;

public class LevelLoadFade : MonoBehaviour {
     
	 public static void FadeAndLoadLevel(object level, Texture2D fadeTexture, float fadeLength, bool fadeIn) {
	    // Without a texture, it falls back to a plain white fade.
	    if(fadeTexture  == null) {
	        FadeAndLoadLevel(level, Color.white, fadeLength, fadeIn);
	        return;
	    }
	    GameObject fadeObj = new GameObject("Fade");
	    fadeObj.AddComponent(typeof(LevelLoadFade));
	    fadeObj.AddComponent(typeof(GUITexture));
	     
	    // GUITexture positions use viewport units, so 0.5, 0.5 centres it. A z of 1000 layers it
	    // in front of GUI elements with lower z.
	    fadeObj.transform.position = new Vector3 (0.5f,0.5f,1000);
	    fadeObj.guiTexture.texture = fadeTexture;
	    ((LevelLoadFade)fadeObj.GetComponent(typeof(LevelLoadFade))).StartCoroutine_Auto(((LevelLoadFade)fadeObj.GetComponent(typeof(LevelLoadFade))).DoFade((int)level, fadeLength, false, fadeIn));
	     
	 }
	 public static void FadeAndLoadLevel(object level, Color color, float fadeLength, bool fadeIn) {
	     
	    // A 1x1 texture of the requested colour is stretched over the screen. It is passed as
	    // generated, so DoFade destroys it afterwards.
	    Texture2D tex = new Texture2D(1, 1);
	    tex.SetPixel(0, 0, color);
	    tex.Apply();
	     
	    GameObject fadeObj = new GameObject("Fade");
	    fadeObj.AddComponent(typeof(LevelLoadFade));
	    fadeObj.AddComponent(typeof(GUITexture));
	     
	    fadeObj.transform.position = new Vector3 (0.5f,0.5f,1000);
	    fadeObj.guiTexture.texture = tex;
	     
	    DontDestroyOnLoad(tex);
	    ((LevelLoadFade)fadeObj.GetComponent(typeof(LevelLoadFade))).StartCoroutine_Auto(((LevelLoadFade)fadeObj.GetComponent(typeof(LevelLoadFade))).DoFade((int)level, fadeLength, true, fadeIn));
	}
	
	/// <summary>
	/// level must be a boxed int, because the callers cast it with (int).
	/// </summary>
	public IEnumerator DoFade(int level, float fadeLength, bool destroyTexture, bool fadeIn) {
		
	    DontDestroyOnLoad(this.gameObject);
	    Color col = guiTexture.color;
	    col.a = 0.0f;
	    guiTexture.color = col;
	    float time = 0;
	     
	    // fading out
	    if(fadeIn){
	        while (time<fadeLength) {
	            time += Time.deltaTime;
	            // InverseLerp maps elapsed time to alpha, so 1 second into a 2-second fade gives
	            // 0.5.
	            var lerp = Mathf.InverseLerp(0, fadeLength, time);
	            var temp = guiTexture.color;
	            temp.a = lerp;
	            guiTexture.color = temp;
	            yield return null;
	        }
	        var last = guiTexture.color;
	        last.a = 1;
	        guiTexture.color = last;
	        yield return null;
	    }
	    
	    // reset level state and load the level
	    LevelManager.grenadesThrown = 0;
	    LevelManager.grenadesExploded = 0;
	    LevelManager.spawnedEnemies = 0;
	    LevelManager.score = 0;
	    LevelManager.isTutorial = false;
	    LevelManager.ResetKills();
	    LevelManager.playerDied = false;
	    Application.LoadLevel(level);
	     
	    // fading in
	    time = 0;
	    while(time < fadeLength){
	        time += Time.deltaTime;
	        // Reversed bounds make alpha fall from 1 to 0 over fadeLength.
	        var lerp = Mathf.InverseLerp(fadeLength, 0, time);
	        var temp = guiTexture.color;
	        temp.a = lerp;
	        guiTexture.color = temp;
	        yield return null;
	    }
	    var coltarget = guiTexture.color;
	    coltarget.a = 0.0f;
	    guiTexture.color = coltarget;
	    yield return null;
	     
	    Destroy(this.gameObject);
	    if(destroyTexture)
	        Destroy(guiTexture.texture);
	}

}
