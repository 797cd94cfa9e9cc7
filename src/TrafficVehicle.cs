/*
 * Runs one pooled traffic vehicle: it paints its own copy of the color material, spins the wheels
 * at the follower's speed, and handles overtaking with a blinker sequence. A front-collider
 * contact deactivates the track follower and, for lane-changing vehicles, flags an overtake;
 * leaving the contact reactivates the follower. Update waits out the blinking pause, blinks for
 * three seconds, then calls SwitchLane, and ResetBlinker starts a new pause. The pool calls
 * OnFastInstantiate and OnFastDestroy to switch the vehicle, its colliders and its blinkers on or
 * off.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrafficVehicle : MonoBehaviour, IFastPoolItemExt {

    public int FastPoolID { get; set; }

    protected TrafficVehicleType type;

    public TrackFollower trackFollower;

    public float wheelSpeed;

    public bool changesLane = false;

    public bool overTake = false;

    public bool isOnIntersection = false;

    public GameObject blinkerLeft;

    public GameObject blinkerRight;

    /// <summary>
    /// Seconds left of the pause started by ResetBlinker; while wait is set, Update does nothing
    /// else.
    /// </summary>
    private float blinkWaitingTime;

    public float blinkingPause = 2;

    /// <summary>
    /// Seconds of blinking still needed before the lane switch.
    /// </summary>
    private float blinkTimer = 3;

    /// <summary>
    /// Seconds until the active blinker toggles, which gives a 0.5-second on/off rhythm.
    /// </summary>
    private float blinkTime = 0.5f;

    private bool wait = false;

    public bool isActive = true;

    public bool laneIsFree = true;

    bool tryLaneChange = true;

    public Renderer vehicleChassis;

    public Material vehicleColorMat;
    private Material vehicleColorMatClone;

    public List<TrafficVehicleCollider> colliders = new List<TrafficVehicleCollider>();

    public List<Transform> wheels = new List<Transform>();

    /// <summary>
    /// Switching off clears each collider's list first, so a reused vehicle starts with empty
    /// lists.
    /// </summary>
    public void SetCollidersActive(bool pactive) {

        foreach (TrafficVehicleCollider tvc in colliders) {

            if (!pactive) {

                tvc.ResetColliderList();

            }
            tvc.gameObject.SetActive(pactive);

        }

    }

    public void SetActive(bool pactive)
    {

        isActive = pactive;

        if (trackFollower != null ) {

            trackFollower.SetActive(pactive);

        } else {

            Debug.Log("no track follower");

        }

        // Colliders are switched on even when pactive is false, so the front sensor can still
        // report the exit that reactivates the vehicle.
        SetCollidersActive(true);


    }

    private void SetVehicleMaterialColor(Color color) {

        if (vehicleColorMat != null) {

            vehicleColorMat.color = color;

        }

    }

    private bool startBlinking = false;

    public virtual void Awake()
    {

        colliders = new List<TrafficVehicleCollider>(GetComponentsInChildren<TrafficVehicleCollider>());

        trackFollower = GetComponent<TrackFollower>();

    }


    public virtual void Start() {
        // Cloning gives each vehicle its own copy for color changes. The clone keeps the
        // template's name, and the slot match below relies on that name.
        vehicleColorMat = new Material(vehicleColorMat);

        // materials hands out a copy, so the slots are set in the shared list and given back.
        Material[] _materials = vehicleChassis.sharedMaterials;
        for (int i = 0; i < _materials.Length; i++)
        {
            if (_materials[i].name == vehicleColorMat.name)
            {
                _materials[i] = vehicleColorMat;
            }
        }
        vehicleChassis.materials = _materials;

        ResetBlinker();

    }

    private void OnDestroy()
    {
        SetVehicleMaterialColor(Color.white);
    }
    

    void Update()
    {
        if (GameController.Instance.State == GameState.Pause)
            return;

        // During the pause the wheels stay still and no lane change starts; once the timer drops
        // below zero, the frame continues.
        if (wait)
        {
            blinkWaitingTime -= Time.deltaTime;

            if (blinkWaitingTime < 0f)
            {
                wait = false;
            }
            else
            {
                return;
            }
        }

        if (trackFollower != null)
        {
            foreach (Transform wheel in wheels)
            {
                // Wheels turn about local Y at speed times wheelSpeed degrees per second: speed 10
                // and wheelSpeed 36 give 360.
                wheel.Rotate(new Vector3(0, trackFollower.Speed, 0) * Time.deltaTime * wheelSpeed, Space.Self);
            }
        }

        // All five conditions are needed to start blinking; once it has started, it goes on even
        // if overTake turns false.
        if (!isOnIntersection && changesLane && tryLaneChange && laneIsFree && overTake)
        {
            startBlinking = true;
        }
        //blinken auslösen
        if (!isOnIntersection && startBlinking)
        {
            blinkTimer -= Time.deltaTime;
            // The switch needs both the elapsed 3 seconds and a free lane; while the lane is
            // taken, the blinker keeps toggling past the deadline.
            if (blinkTimer < 0f && laneIsFree)
            {
                trackFollower.SwitchLane();
                overTake = false;

                ResetBlinker();
            }
            else
            {
                UpdateBlinker();
            }
        }
    }

    private void UpdateBlinker()
    {
        blinkTime -= Time.deltaTime;

        // The lane offset's x picks the side: 1 flashes the left blinker and -1 the right. Any
        // other value toggles neither.
        if (trackFollower.GetLaneOffset().x == 1 && blinkTime < 0)
        {
            blinkerLeft.SetActive(!blinkerLeft.activeSelf);
            blinkTime = 0.5f;
        }
        else if (trackFollower.GetLaneOffset().x == -1 && blinkTime < 0)
        {
            blinkerRight.SetActive(!blinkerRight.activeSelf);
            blinkTime = 0.5f;
        }
    }

    /// <summary>
    /// Also sets wait, so every reset begins a pause of blinkingPause seconds, including the one in
    /// Start and the one after each lane switch.
    /// </summary>
    private void ResetBlinker()
    {
        blinkerLeft.SetActive(false);
        blinkerRight.SetActive(false);

        startBlinking = false;
        overTake = false;
        blinkTimer = 3f;
        blinkTime = 0.5f;
        blinkWaitingTime = blinkingPause;

        wait = true;
    }

    #region Triggers

    public void _OnTriggerEnter(TrafficVehicleColliderType ptype, bool pisChallenge = false)
    {
        // Only the front collider counts; a challenge contact still deactivates the vehicle but
        // never flags an overtake.
        if (ptype == TrafficVehicleColliderType.Front)
        {
            SetActive(false);
            if (changesLane && !pisChallenge)
            {
                overTake = true;
            }
        }
    }

    public void _OnTriggerExit(TrafficVehicleColliderType ptype, bool pisChallenge = false)
    {
        if (ptype == TrafficVehicleColliderType.Front)
        {
            SetActive(true);
        }
    }


    #endregion


    public void OnFastInstantiate() {

        // If the follower is already initialized, the vehicle keeps its current state and color.
        if (gameObject.GetComponent<TrackFollower>().initialized) {
            return;
        }

        SetActive(true);
        SetCollidersActive(true);
        // Each take from the pool picks a new random color from TrafficController.
        SetVehicleMaterialColor(TrafficController.Instance.GetRandomVehicleColor());

        ResetBlinker();

    }

    public void OnFastDestroy() {

        SetActive(false);
        SetCollidersActive(false);

        ResetBlinker();

    }

}
