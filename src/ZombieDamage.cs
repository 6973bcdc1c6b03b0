/*
 * Tracks a zombie's hit points and, the first time they reach zero, swaps the zombie for a ragdoll
 * prefab at GOPos, passes on its motion and counts a kill. A HeadShot message sent up from the
 * head's hit box selects the other ragdoll, but it only counts if it arrives before the body's hit
 * points run out.
 */
using UnityEngine;
using System;

[Serializable]
public class ZombieDamage : MonoBehaviour {
    public float maximumHitPoints;
    public float hitPoints;
    public Rigidbody deadReplacement;
    public Rigidbody deadReplacement2;
    public GameObject GOPos;
    public bool ShotHead;

    public Rigidbody dead;

    public ZombieDamage() {
        maximumHitPoints = 100.0f;
        hitPoints = 100.0f;
    }

    public void Start() {
    }

    public void HeadShot() {
        ShotHead = true;
    }

    public void ApplyDamage(float damage) {
        // Damage after death is ignored: from 100 points a 1000 hit leaves -900, Replace runs
        // once, and every later hit fails this check.
        if (hitPoints > 0) {
            hitPoints -= damage;
            if (!(hitPoints > 0)) Replace();
        }
    }

    public void Replace() {
        if (deadReplacement && ShotHead) {
            dead = (Rigidbody)Instantiate(deadReplacement2, GOPos.transform.position, GOPos.transform.rotation);
            dead.velocity = rigidbody.velocity;
            dead.angularVelocity = rigidbody.angularVelocity;
            dead.SendMessageUpwards("ExplosionForce", UnityEngine.Random.Range(10, 300), SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        } else if (deadReplacement) {
            dead = (Rigidbody)Instantiate(deadReplacement, GOPos.transform.position, GOPos.transform.rotation);
            dead.velocity = rigidbody.velocity;
            dead.angularVelocity = rigidbody.angularVelocity;
            dead.SendMessageUpwards("ExplosionForce", UnityEngine.Random.Range(10, 300), SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
        LevelManager.AddOneKill();
    }
}
