/*
 * Replaces a crate with a broken prefab one unit higher, throws each of its pieces upward and
 * removes them after ten seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class CrateExplosion : MonoBehaviour {
    public GameObject replacementPrefab;
    private bool broken;

    public void Start() {
        broken = false;
    }

    public void BreakCrate() {
        // Stops several blasts from breaking the same crate before it is destroyed at the end of
        // the frame.
        if (broken) return;

        broken = true;
        var position = transform.position;
        position.y = position.y + 1;

        if (replacementPrefab != null) {
            var replacement = (GameObject)Instantiate(replacementPrefab, position, Quaternion.identity);
            for (var child = 0; child < replacement.transform.GetChildCount(); child++) {
                var t = replacement.transform.GetChild(child);
                // This is an integer range, so the impulse is 5 to 14.
                t.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(5, 15), ForceMode.Impulse);
            }
            Destroy(replacement, 10);
        }
        Destroy(gameObject);
    }

    public void Update() {
    }
}
