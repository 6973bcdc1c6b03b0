/*
 * Stand-in for the Detonator explosion-effect package's component, which is not to be had here:
 * Explode prints one line with the blast's position and the object goes a few seconds later.
 */
using UnityEngine;
using System;

[Serializable]
public class Detonator : MonoBehaviour {
    public void Explode() {
        Console.WriteLine("blast at " + transform.position);
        Destroy(gameObject, 3);
    }
}
