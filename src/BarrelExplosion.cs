/*
 * Explodes a barrel, either at once when it detonates itself or after a short random delay when
 * another blast sets it off, which staggers chain reactions. The blast spawns an effect and debris
 * and shakes the camera. It damages and pushes rigidbodies in range, hurts the player outside the
 * tutorial, breaks crates, sets off nearby barrels and grenades, and adds score. A flattened
 * shadow is parked far above the scene until the barrel drops to ground height, and then it
 * follows the barrel.
 */
using UnityEngine;
using System;

[Serializable]
public class BarrelExplosion : MonoBehaviour {
    public GameObject explosionPrefab;
    public GameObject shadowPrefab;
    public GameObject replacementPrefab;
    public float radius;
    public float minPower;
    public float maxPower;

    private GameObject shadow;
    private float groundHeight;
    private float detonateTime;
    private Transform sender;
    private bool detonated;

    public BarrelExplosion() {
        radius = 2;
        minPower = 2000;
        maxPower = 3000;
        // -1 means no detonation is scheduled yet; Detonate reads it to choose between exploding
        // now and scheduling.
        detonateTime = -1;
    }

    public void Start() {
        detonated = false;

        if (shadowPrefab != null) {
            shadow = (GameObject)Instantiate(shadowPrefab, transform.position, Quaternion.identity);
            var scale = shadow.transform.localScale;
            scale.x = scale.x * 0.45f;
            shadow.transform.localScale = scale;
            scale = shadow.transform.localScale;
            scale.z = scale.z * 0.45f;
            shadow.transform.localScale = scale;
            var shadowPos = shadow.transform.position;
            shadowPos.y = 100;
            shadow.transform.position = shadowPos;
        }
        // Needs an object tagged Player to exist when this runs; at or below this height the
        // shadow tracks the barrel.
        groundHeight = GameObject.FindWithTag("Player").transform.position.y - 0.5f;
    }

    public void Detonate(Transform sender) {
        if (detonated) return;

        this.sender = sender;
        // A barrel passing itself as sender explodes now; otherwise the time is set 0.2 to 1.1
        // seconds ahead and Update calls back once it has passed.
        if (detonateTime == -1)
            if (transform == sender)
                detonateTime = 0;
            else {
                detonateTime = (Time.time + 0.1f + UnityEngine.Random.Range(0.1f, 1.0f));
                return;
            }
        
        // Set before the messages below, so any Detonate that arrives later, for example from a
        // barrel further along the chain, returns at once.
        detonated = true;
        var position = transform.position;
        position.y = position.y + 1;
        var go = (GameObject)Instantiate(explosionPrefab, position, Quaternion.identity);
        ((Detonator)go.transform.GetComponent(typeof(Detonator))).Explode();
        LevelManager.camShakeTime = Time.time + 0.15f;

        if (replacementPrefab != null) {
            var replacement = (GameObject)Instantiate(replacementPrefab, position, Quaternion.identity);
            // Debris gets a random x and z tilt and is removed after ten seconds.
            var rz = UnityEngine.Random.Range(0, 360);
            var rot = replacement.transform.rotation;
            var euler = rot.eulerAngles;
            euler.x = rz;
            rot.eulerAngles = euler;
            replacement.transform.rotation = rot;
            rz = UnityEngine.Random.Range(0, 360);
            rot = replacement.transform.rotation;
            euler = rot.eulerAngles;
            euler.z = rz;
            rot.eulerAngles = euler;
            replacement.transform.rotation = rot;
            Destroy(replacement, 10);
        }

        var explosionPos = go.transform.position;
        LevelManager.lastExplosionPos = explosionPos;
        var colliders = Physics.OverlapSphere(explosionPos, radius);
        var hitEnemy = 0;
        foreach (var hit in colliders) {
            if (!hit) {
                continue;
            }
            if (hit.rigidbody) {
                // 1000 damage is enough to kill a zombie with 100 hit points, and the push weakens
                // with distance from the blast.
                hit.rigidbody.SendMessageUpwards("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver);
                hit.rigidbody.AddExplosionForce(UnityEngine.Random.Range(minPower, maxPower), explosionPos, radius, 3.0f);
                if (hit.transform.tag == "Enemy") {
                    hitEnemy++;
                    LevelManager.score += 100;
                }
            }
            if (!LevelManager.isTutorial && hit.collider && (hit.collider.transform.tag == "Player")) {
                hit.collider.SendMessageUpwards("PlayerDamage", 1000, SendMessageOptions.DontRequireReceiver);
            }
            if (hit.collider && (hit.collider.transform.tag == "Crate")) {
                hit.collider.SendMessageUpwards("BreakCrate", SendMessageOptions.DontRequireReceiver);
            }
            // This barrel and the one that set it off are skipped, so the message does not bounce
            // straight back.
            if (hit.collider && (hit.collider.transform != transform) && (hit.collider.transform != sender) && (hit.collider.transform.tag == "Grenade")) {
                hit.collider.SendMessageUpwards("Detonate", transform, SendMessageOptions.DontRequireReceiver);
            }
            if (hit.collider && (hit.collider.transform != transform) && (hit.collider.transform != sender) && (hit.collider.transform.tag == "Barrel")) {
                hit.collider.SendMessageUpwards("Detonate", transform, SendMessageOptions.DontRequireReceiver);
            }
        }
        var bonus = 0;
        // The multi-kill bonus grows with the square: three enemies give 3 × 100 = 300 plus 100 ×
        // 3 × 3 = 900, 1200 in all, and one enemy gives no bonus.
        if (hitEnemy > 1) bonus = 100 * hitEnemy * hitEnemy;
        LevelManager.score += bonus;

        if (shadow != null) Destroy(shadow);
        Destroy(gameObject);
    }

    public void Update() {
        // Runs a scheduled detonation once its time has passed; detonateTime is no longer -1 by
        // then, so Detonate explodes instead of scheduling again.
        if ((sender != transform) && (detonateTime > 0) && (detonateTime < Time.time)) Detonate(sender);
        if (shadow != null)
            if (!(transform.position.y > groundHeight)) {
                shadow.transform.position = transform.position;
                var shadowPos = shadow.transform.position;
                shadowPos.y = shadowPos.y - 0.1f;
                shadow.transform.position = shadowPos;
            }
    }
}
