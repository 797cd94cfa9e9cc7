/*
 * Turns the player's trigger contacts into game events, but only while the game is running. An
 * obstacle contact raises either a crash or an emergency stop, depending on speed. The
 * emergencyStop latch keeps a second stop from firing until the stop-done event or a game reset
 * clears it. A pickup contact either starts a power-up package tween that ends in
 * OnPowerUpAnimationComplete, or calls the pickup's own handler. Staying inside an obstacle drains
 * a one-second timer that raises a crash when it runs out.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(Rigidbody))]
public class PlayerCollider : MonoBehaviour {

    private bool emergencyStop = false;
    private PlayerVehicle playerVehicle;
    /// <summary>
    /// Seconds of obstacle contact in OnTriggerStay before a crash is raised; it is refilled to 1
    /// after each such crash.
    /// </summary>
    private float crashTimer = 1;

    private GameObject packagePowerUp;

    private void Awake () {
        // Both events clear the emergency-stop latch, so the next slow contact can raise a new
        // emergency stop.
        EventManager.EventEmergencyStopDone += HandleEventEmergencyStopDone;
        GameController.EventResetGame += HandleEventEmergencyStopDone;
        // Looked up on the root object, so this collider may sit on a child of the vehicle.
        playerVehicle = transform.root.GetComponent<PlayerVehicle>();
    }

    private void OnDestroy () {
        EventManager.EventEmergencyStopDone -= HandleEventEmergencyStopDone;
        GameController.EventResetGame -= HandleEventEmergencyStopDone;
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; it sets the object up
    /// as a kinematic, gravity-free trigger on the Player layer.
    /// </summary>
    public void Reset () {

        gameObject.layer = LayerMask.NameToLayer("Player");
        BoxCollider col = GetComponent<BoxCollider>();
        col.isTrigger = true;
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.useGravity = false;
        rb.isKinematic = true;
        rb.collisionDetectionMode = CollisionDetectionMode.Discrete;

    }

    void OnDrawGizmos () {

        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.DrawCube(Vector3.zero, Vector3.one);

    }

    private void HandleEventEmergencyStopDone () {

        emergencyStop = false;

    }

   
    

    private void OnTriggerEnter (Collider pother) {

        if (GameController.Instance.State == GameState.Running) {

            // COLLIDER WITH ANY OBSTACLE
            if (pother.gameObject.layer == LayerMask.NameToLayer("Player Obstacle")) {

                // Traffic is recognized by a TrackFollowerTraffic on the obstacle or one of its
                // parents; any other obstacle counts as static.
                TrackFollowerTraffic trafficFollower = pother.gameObject.GetComponentInParent<TrackFollowerTraffic>();
                // A static obstacle crashes at player speed 5 or more, whatever the latch says.
                // Traffic is judged by the speed difference: player 12 against traffic 8 gives 4,
                // so only an emergency stop is raised. While the latch is set, traffic contacts
                // raise nothing.
                if (trafficFollower == null && playerVehicle.Speed >= 5f) {
					EventManager.Call_EventCrash();
                } else if (trafficFollower != null && playerVehicle.Speed - trafficFollower.Speed >= 5f && !emergencyStop) {
					EventManager.Call_EventCrash();
                } else if (!emergencyStop) {
					EventManager.Call_EventEmergencyStop();
					emergencyStop = true;
                }
            }

            if (pother.gameObject.layer == LayerMask.NameToLayer("Pickup")) {

                if (pother.tag == "PowerUp") {

                    // The int overload of Random.Range excludes its upper bound, so the cast type
                    // is 1 to 4.
                    EventManager.Call_EventPickupPowerUp((PowerUpController.PowerUpType)Random.Range(1, 5));
                    packagePowerUp = pother.gameObject;
                    GameObject _package = packagePowerUp;
                    // Each tween hands its own package to the completion, so a second power-up
                    // within 0.15 seconds does not take the place of the first.
                    LeanTween.scale(pother.gameObject, new Vector3(4, 4, 4), 0.15f).setOnComplete(() => { packagePowerUp = _package; OnPowerUpAnimationComplete(); });
                    // The fade to 0 runs over the same 0.15 seconds as the scale-up, so both end
                    // together.
                    LeanTween.alpha(pother.gameObject, 0, 0.15f);

                } else {

                    Pickup pickup = pother.GetComponent<Pickup>();
                    pickup.OnPickup();

                }

                
            }
        }
    }

    /// <summary>
    /// Reads the packagePowerUp field, which the tween completion sets just before this call. It
    /// then restores scale, color and alpha so the package looks normal when it next leaves the
    /// pool.
    /// </summary>
    public void OnPowerUpAnimationComplete () {

        ObjectPoolManager.Instance.Return(packagePowerUp);
        packagePowerUp.transform.localScale = Vector3.one;
        packagePowerUp.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 1);
        LeanTween.alpha(packagePowerUp, 1, 0);

    }

    private void OnTriggerStay (Collider pother) {

        if (GameController.Instance.State == GameState.Running) {

            // COLLIDER WITH ANY OBSTACLE
            if (pother.gameObject.layer == LayerMask.NameToLayer("Player Obstacle")) {

                // Any non-negative speed counts. At 60 frames per second, about 60 frames of
                // contact empty the timer and raise a crash.
                if (playerVehicle.Speed >= 0) {

                    crashTimer -= Time.deltaTime;

                    if (crashTimer <= 0)
                    {
                        EventManager.Call_EventCrash();
                        crashTimer = 1;
                    }

                }
                
            }
        }
    }
}
