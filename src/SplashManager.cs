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
		// -1 is the never-sleep value, keeping the screen on during the splashes.
		Screen.sleepTimeout =- 1;
		this.currentSplash = (int)0;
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
		int height1 = Screen.height;
		int width1 = Screen.width;
		float num = (float)width1 / height1;
		float num1 = (float)width / height;
		float single = (float)0;
		float single1 = (float)0;
		if(num1 == num)
		{
			single = (float)height1;
			single1 = (float)width1;
		}
		else
		{
			if(num1 < num)
			{
				single = (float)height1;
				single1 = (float)height1 * ((float)width / height);
			}
			else
			{
				single1 = (float)width1;
				single = single1 / ((float)width / height);
			}
		}
		float single2 = width1 / 2 - single1 / 2f;
		texture.pixelInset = new Rect(single2, 0f, single1, single);
		float width2 = -(texture.pixelInset.width / 2f);
		Rect rect = texture.pixelInset;
		rect.x = width2;
		texture.pixelInset = rect;
		float height2 = -(texture.pixelInset.height / 2f);
		Rect rect1 = texture.pixelInset;
		rect1.y = height2;
		texture.pixelInset = rect1;
	}

	public virtual IEnumerator fadeAnim()
	{
		// Cleared first so Update does not start a second coroutine on the following frames while
		// this one runs.
		this.canUpdate = false;
		int num = (int)1;
		Color color = this.fade.guiTexture.color;
		color.a = (float)num;
		this.fade.guiTexture.color = color;
		float single = (float)0;
		while((float)single < (float)this.fadeLength)
		{
			single += Time.deltaTime * this.fadeInSpeed;
			// The counter advances fadeInSpeed times faster than real time, so with the defaults
			// (length 3, speed 5) the overlay goes from opaque to clear in 0.6 seconds.
			float single1 = Mathf.InverseLerp((float)this.fadeLength, (float)0, (float)single);
			Color color1 = this.fade.guiTexture.color;
			color1.a = single1;
			this.fade.guiTexture.color = color1;
			yield return null;
		}
		int num1 = (int)0;
		Color color2 = this.fade.guiTexture.color;
		color2.a = (float)num1;
		this.fade.guiTexture.color = color2;
		yield return null;
		single = (float)0;
		// Holds the splash fully visible for waitLength seconds of real time, five by default.
		while((float)single < (float)this.waitLength)
		{
			single += Time.deltaTime;
			yield return null;
		}
		yield return null;
		single = (float)0;
		while((float)single < (float)this.fadeLength)
		{
			single += Time.deltaTime * this.fadeOutSpeed;
			// Mirror of the fade-in: alpha rises from 0 to 1, again in 0.6 seconds with the
			// defaults.
			float single2 = Mathf.InverseLerp((float)0, (float)this.fadeLength, (float)single);
			Color color3 = this.fade.guiTexture.color;
			color3.a = single2;
			this.fade.guiTexture.color = color3;
			yield return null;
		}
		int num2 = (int)1;
		Color color4 = this.fade.guiTexture.color;
		color4.a = (float)num2;
		this.fade.guiTexture.color = color4;
		yield return null;
		// With splashes left, the next texture is swapped in under the opaque overlay and the
		// cycle restarts; after the last one the component disables itself and fades into level 1.
		this.currentSplash = this.currentSplash + 1;
		if((int)this.currentSplash < (int)((Array)this.splashes).Length)
		{
			this.splash.guiTexture.texture = this.splashes[this.currentSplash];
			this.canUpdate = true;
		}
		else
		{
			this.currentSplash = (int)0;
			this.canUpdate = false;
			((Behaviour)this).enabled = false;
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
