/*
 * Shows scrolling credits text and a Back button that loads the scene at build index 1. The text
 * is built once in Start and drawn in every OnGUI call. It moves up from just below the screen and
 * starts over once it is far above the top.
 */
using UnityEngine;
using System;

[Serializable]
public class Credits : MonoBehaviour {
    public GUISkin skin;
    public float scrollSpeed;
    public float startY;
    private string credits;

    public Credits() {
        scrollSpeed = 0.25f;
        // Start replaces this default with a value based on screen height.
        startY = 1000;
    }

    public void Start() {
        startY = Screen.height * 1.1f;

        credits = "Producer and Lead Programmer\n"
                          + "Sam Rivers\n\n\n"

                          + "Senior Programmer\n"
                          + "Lee Morgan\n\n\n"

                          + "Zombie Model #1\n"
                          + "Pixel House\n"
                          + "http://www.pixelhouse.com.ar\n\n\n"

                          + "Zombie Model #2\n"
                          + "Mixamo\n"
                          + "http://www.mixamo.com\n\n\n"

                          + "3D Art & Graphics\n"
                          + "Lee Morgan\n\n\n";

        credits += "Sounds:\n\n"
                          + "20 sec of zombies by nightchorus\n"
                          + "http://www.freesound.org/people/nightchorus\n\n";

        credits += "Zombie News by radiohowl\n" + "http://www.freesound.org/people/radiohowl\n\n";

        credits += "Zombie Groan by groanmaker\n" + "http://www.freesound.org/people/groanmaker\n\n";

        credits += "Ambience Sound by ambientfox\n" + "http://www.freesound.org/people/ambientfoxc\n\n";

        credits += "Ambience Sound by darkhum\n"
                          + "http://www.freesound.org/people/darkhum\n\n\n"

               + "BraleVio © 2012\n"
                          + "http://www.bralevio.net\n\n";
    }

    public void Update() {
    }

    public void OnGUI() {
        GUI.skin = skin;
        if (GUI.Button(new Rect(10, Screen.height / 3, 170, 60), "Back")) Application.LoadLevel(1);

        // Movement is scaled by frame time: at 0.25 the text rises 0.25 × 30 = 7.5 pixels a
        // second.
        startY -= scrollSpeed * Time.deltaTime * 30;
        GUI.Label(new Rect(Screen.width / 4, startY, Screen.width * 0.8f, Screen.height * 3), credits);

        // The label is three screens tall, so the text restarts 10% below the bottom only after it
        // has moved three screen heights above the top.
        if (!(startY >= -Screen.height * 3)) startY = Screen.height * 1.1f;
    }
}
