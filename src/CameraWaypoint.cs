/*
 * Moves the camera slowly toward each waypoint in turn, turning only around the vertical axis, and
 * loops back to the first waypoint after the last.
 */
using UnityEngine;
using System;

[Serializable]
public class CameraWaypoint : MonoBehaviour {
    public Transform[] wayPoints;
    private int currentWaypoint;

    public void Start () {
        currentWaypoint = 0;
    }

    public void nextWaypoint() {
        var lookat = wayPoints[currentWaypoint].position;
        var toWaypoint = lookat - transform.position;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(toWaypoint), 0.2F * Time.deltaTime);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        var speed = 0.2f;
        transform.position = transform.position + (transform.forward * speed * Time.deltaTime);
        // The distance is measured before this frame's move; once it is under 3 units, the next
        // waypoint becomes the target.
        if (!(toWaypoint.magnitude >= 3)) currentWaypoint++;
    }

    public void Update() {
        if (currentWaypoint < wayPoints.Length)
            nextWaypoint();
        else currentWaypoint = 0;
    }
}
