/*
 * Sets an object up as a player-obstacle trigger and lets it be switched off. SetActive(false)
 * both disables the box collider and moves its center 1000 units up, and SetActive(true) reverses
 * both; IsActive reports the last value set.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(Rigidbody))]
public class PlayerObstacle : MonoBehaviour {

    private BoxCollider col;

    private bool isActive = true;

    public bool IsActive {
        get {
            return isActive;
        }
    }

    public void Reset () {

        gameObject.layer = LayerMask.NameToLayer("Player Obstacle");
        col = GetComponent<BoxCollider>();
        col.isTrigger = true;
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.useGravity = false;
        rb.isKinematic = true;
        rb.collisionDetectionMode = CollisionDetectionMode.Discrete;

    }

    private void Awake () {
        // Cached here because SetActive needs the collider at runtime, and Reset runs only in the
        // editor.
        col = GetComponent<BoxCollider>();
    }

    public void SetActive (bool pactive) {

        isActive = pactive;

        if (pactive) {
            col.enabled = true;
            col.center = Vector3.zero;
        } else {
            col.center = new Vector3(0, 1000, 0);
            col.enabled = false;
        }
    }
    
}
