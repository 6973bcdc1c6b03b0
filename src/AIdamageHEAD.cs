/*
 * Head hit box with its own hit points; when they reach zero it sends a headshot notice up to the
 * scripts on its parents.
 */
using UnityEngine;
using System;

[Serializable]
public class AIdamageHEAD : MonoBehaviour {
    public float hitPoints;

    public AIdamageHEAD() {
        hitPoints = 100.0f;
    }

    public void ApplyDamage(float damage) {
        if (hitPoints > 0) {
            hitPoints -= damage;
            if (!(hitPoints > 0))
                SendMessageUpwards("HeadShot");
        }
    }
}
