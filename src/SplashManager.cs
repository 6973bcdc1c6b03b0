/*
 * Shows each splash texture in turn under a black full-screen overlay that fades out, holds and
 * fades back in, then loads level 1 after the last one. Start builds the overlay and the splash as
 * GUITexture objects; Update launches fadeAnim whenever canUpdate is set, and fadeAnim clears the
 * flag while it runs and sets it again only when another splash remains.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SplashManager : MonoBehaviour
{
	public GUISkin skin;

	public Texture[] splashes;

	public float fadeLength;

	public float waitLength;

	public float fadeInSpeed;

	public float fadeOutSpeed;

	private int currentSplash;

	private GameObject fade;

	private GameObject splash;

	private bool canUpdate;

	public SplashManager()
	{
		this.fadeLength = 3f;
		this.waitLength = 5f;
		this.fadeInSpeed = 5f;
		this.fadeOutSpeed = 5f;
	}

	public virtual void Start()
	{
		// Keeps the screen on during the splashes.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		this.currentSplash = 0;
		this.canUpdate = true;
		// A 1×1 black texture stretched over the screen serves as the fade overlay; its z of 500
		// above the splash's 400 keeps it drawn on top.
		Texture2D texture2D = new Texture2D(1, 1);
		texture2D.SetPixel(0, 0, Color.black);
		texture2D.Apply();
		this.fade = new GameObject("Fade");
		this.fade.AddComponent(typeof(GUITexture));
		this.fade.transform.position = new Vector3(0.5f, 0.5f, 500f);
		this.fade.guiTexture.texture = texture2D;
		this.splash = new GameObject("Splash");
		this.splash.AddComponent(typeof(GUITexture));
		this.splash.transform.position = new Vector3(0.5f, 0.5f, 400f);
		// Needs at least one texture in splashes, since index 0 is read here.
		this.splash.guiTexture.texture = this.splashes[this.currentSplash];
	}

	public virtual void scaleTexture(GUITexture texture)
	{
		int height = texture.texture.height;
		int width = texture.texture.width;
		int screenHeight = Screen.height;
		int screenWidth = Screen.width;
		float screenAspect = (float)screenWidth / screenHeight;
		float textureAspect = (float)width / height;
		float insetHeight = 0;
		float insetWidth = 0;
		if(textureAspect == screenAspect)
		{
			insetHeight = screenHeight;
			insetWidth = screenWidth;
		}
		else
		{
			if(textureAspect < screenAspect)
			{
				insetHeight = screenHeight;
				insetWidth = screenHeight * textureAspect;
			}
			else
			{
				insetWidth = screenWidth;
				insetHeight = insetWidth / textureAspect;
			}
		}
		texture.pixelInset = new Rect(screenWidth / 2 - insetWidth / 2f, 0f, insetWidth, insetHeight);
		Rect inset = texture.pixelInset;
		inset.x = -(inset.width / 2f);
		inset.y = -(inset.height / 2f);
		texture.pixelInset = inset;
	}

	public virtual IEnumerator fadeAnim()
	{
		// Cleared first so Update does not start a second coroutine on the following frames while
		// this one runs.
		this.canUpdate = false;
		Color color = this.fade.guiTexture.color;
		color.a = 1;
		this.fade.guiTexture.color = color;
		float time = 0;
		while(time < this.fadeLength)
		{
			time += Time.deltaTime * this.fadeInSpeed;
			// The counter advances fadeInSpeed times faster than real time, so with the defaults
			// (length 3, speed 5) the overlay goes from opaque to clear in 0.6 seconds.
			Color color1 = this.fade.guiTexture.color;
			color1.a = Mathf.InverseLerp(this.fadeLength, 0, time);
			this.fade.guiTexture.color = color1;
			yield return null;
		}
		Color color2 = this.fade.guiTexture.color;
		color2.a = 0;
		this.fade.guiTexture.color = color2;
		yield return null;
		time = 0;
		// Holds the splash fully visible for waitLength seconds of real time, five by default.
		while(time < this.waitLength)
		{
			time += Time.deltaTime;
			yield return null;
		}
		yield return null;
		time = 0;
		while(time < this.fadeLength)
		{
			time += Time.deltaTime * this.fadeOutSpeed;
			// Mirror of the fade-in: alpha rises from 0 to 1, again in 0.6 seconds with the
			// defaults.
			Color color3 = this.fade.guiTexture.color;
			color3.a = Mathf.InverseLerp(0, this.fadeLength, time);
			this.fade.guiTexture.color = color3;
			yield return null;
		}
		Color color4 = this.fade.guiTexture.color;
		color4.a = 1;
		this.fade.guiTexture.color = color4;
		yield return null;
		// With splashes left, the next texture is swapped in under the opaque overlay and the
		// cycle restarts; after the last one the component disables itself and fades into level 1.
		this.currentSplash = this.currentSplash + 1;
		if(this.currentSplash < this.splashes.Length)
		{
			this.splash.guiTexture.texture = this.splashes[this.currentSplash];
			this.canUpdate = true;
		}
		else
		{
			this.currentSplash = 0;
			this.canUpdate = false;
			this.enabled = false;
			LevelLoadFade.FadeAndLoadLevel(1, Color.black, 3f, false);
		}
	}

	public virtual void Update()
	{
		if(this.canUpdate)
		{
			// Guarded by canUpdate so only one fadeAnim runs at a time.
			StartCoroutine_Auto(this.fadeAnim());
		}
	}

	public virtual void Main()
	{
	}
}
