/*
 * Sets an object up as a trigger on the Traffic layer. Unlike PlayerObstacle, SetActive(false)
 * only moves the box collider's center 1000 units up and leaves the collider enabled;
 * SetActive(true) moves it back. IsActive reports the last value set.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(Rigidbody))]
public class TrafficObstacle : MonoBehaviour {

    private BoxCollider col;
    private bool isActive = true;

    public bool isChallengeObstacle = false;

    public bool IsActive {
        get {
            return isActive;
        }
    }

    public void Reset () {

        gameObject.layer = LayerMask.NameToLayer("Traffic");
        col = GetComponent<BoxCollider>();
        col.isTrigger = true;
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.useGravity = false;
        rb.isKinematic = true;
        rb.collisionDetectionMode = CollisionDetectionMode.Discrete;

    }

    private void Awake () {
        col = GetComponent<BoxCollider>();
    }

    public void SetActive (bool pactive) {

        isActive = pactive;

        if (pactive) {
            col.center = Vector3.zero;
        } else {
            col.center = new Vector3(0, 1000, 0);
        }
    }
    
}
