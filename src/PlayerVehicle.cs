/*
 * Extends the shared vehicle with the player-facing layer. Touch swipes become lane changes, and
 * each frame it drives the animator, the engine and warning sounds, the fuel gauge material and
 * the brake-light sprites from the pedal, engine and fuel state kept in the base class. Gameplay
 * events (throttle, brake, gear shifts, crash, jump, boost, fuel refill) are subscribed only while
 * GameController.Instance.playerVehicle is this object. The vehicle-switch event toggles them, and
 * isListening guards against adding them twice. Reset restores visibility, animation and materials
 * after a crash. OnDestroy puts the edited materials back to defaults and removes every
 * subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerVehicle : Vehicle
{
    public Animator animator;
    public Material matFuelMask;
    public Projector shadowProjector;

    public Material matLights;
    public AudioSource audioEngineFuelLow;
    public AudioSource audioEngineRpmLow;
    public AudioSource audioShiftUp;
    public AudioSource audioShiftDown;

    public CoinFlipper coinFlipper;

    public PlayerVehicleCrashModel crashModel;

    public Transform vehicleModel;

    public List<Transform> brakeLights = new List<Transform>();

    public List<AudioSource> audioSourcesEngine = new List<AudioSource>();

    /// <summary>
    /// Read from the stored "tilt_steering" preference in Start.
    /// </summary>
    bool withTiltSteering;

    /// <summary>
    /// Fingers tracked across frames. An entry whose fingerId has been reset to -1 is dropped at
    /// the start of the next UpdateInput.
    /// </summary>
    private List<TouchInfo> touchInfos = new List<TouchInfo>();

    /// <summary>
    /// Gauge colours: the material's own colour captured in Awake, and the red used for low fuel
    /// and for throttle held off the optimal rpm.
    /// </summary>
    private Color fuelMaskColorDefault;
    private Color fuelMaskColorReserve;

    /// <summary>
    /// Set by the game-state event. While true, Update returns before any input, animation, fuel or
    /// audio work, including base.Update.
    /// </summary>
    private bool isGamePause;
    /// <summary>
    /// True while the gameplay handlers are attached, so a repeated switch event for the selected
    /// vehicle adds nothing.
    /// </summary>
    private bool isListening;

    public override void Awake()
    {
        base.Awake();
        // The collider may be assigned in the inspector; otherwise the BoxCollider on the same
        // object is used.
        if (col == null)
        {
            col = GetComponent<BoxCollider>();
        }
        // Captured before anything recolours the material, so Start, Reset and OnDestroy can
        // restore it.
        fuelMaskColorDefault = matFuelMask.color;
        fuelMaskColorReserve = Tools.COLOR_RED;

        EventManager.EventVehicleSwitched += HandleEventVehicleSwitched;
    }

    public override void Start()
    {
        // This debug setting turns the collider off so the vehicle hits nothing.
        if (DebugSettings.Instance.NoCollision) {
            col.enabled = false;
        }

        base.Start();
        matFuelMask.mainTextureOffset = Vector2.zero;
        matFuelMask.SetColor("_Color", fuelMaskColorDefault);
        // bool.Parse accepts only "true" or "false" text (in any case) and throws on anything
        // else.
        withTiltSteering = bool.Parse(CryptoPlayerPrefs.GetString("tilt_steering", "false"));
        // Runs the subscription check at start in case no switch event has fired yet.
        HandleEventVehicleSwitched();
    }

    /// <summary>
    /// Every loop starts silent at volume 0 but keeps playing. UpdateAudio then fades volume and
    /// pitch instead of starting and stopping sources.
    /// </summary>
    void OnEnable()
    {
        foreach(AudioSource a in audioSourcesEngine) {
            a.volume = 0;
            a.Play();
        }
        audioEngineFuelLow.volume = 0;
        audioEngineFuelLow.Play();
        audioEngineRpmLow.volume = 0;
        audioEngineRpmLow.Play();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // The gauge and light materials are edited directly, so their offset and colours are put
        // back to defaults here.
        matFuelMask.mainTextureOffset = Vector2.zero;
        matFuelMask.SetColor("_Color", fuelMaskColorDefault);
        matLights.color = Color.white;

        // Removing a handler that was never added has no effect, so the full list can be removed
        // whether or not this vehicle was listening.
        EventManager.EventVehicleSwitched -= HandleEventVehicleSwitched;
        EventManager.EventThrottleDown -= HandleEventThrottleDown;
        EventManager.EventBrakeDown -= HandleEventBrakeDown;
        EventManager.EventGearShift -= HandleEventGearShift;
        EventManager.EventGearShiftUp -= HandleEventGearShiftUp;
        EventManager.EventGearShiftDown -= HandleEventGearShiftDown;
        EventManager.EventGearShiftPerfect -= HandleEventGearShiftPerfect;
        EventManager.EventGearShiftFailed -= HandleEventGearShiftFailed;
        EventManager.EventEmergencyStopDone -= HandleEventEmergencyStopDone;
        EventManager.EventCrash -= HandleEventCrash;
        EventManager.EventJump -= HandleEventJump;
        EventManager.EventSpeedBoost -= HandleEventSpeedBoost;
        EventManager.EventMultiplyCoins -= HandleEventMultiplyCoins;
        EventManager.EventFillFuel -= HandleEventFillFuel;
    }

    public override void Reset()
    {
        base.Reset();
        // Clears the jump state so a force left over from before the reset does not lift the new
        // run.
        isJumping = false;
        jumpForce = 0f;
        // Shows the model again after HandleEventCrash hid it.
        Renderer[] rs = vehicleModel.GetComponentsInChildren<Renderer>();
        foreach (Renderer R in rs)
        {
            R.enabled = true;
        }

        // The animator is re-enabled before playing idle, in case it was switched off.
        animator.enabled = true;
        animator.Play("idle");
        animator.SetTime(0.5);

        matFuelMask.mainTextureOffset = Vector2.zero;
        matFuelMask.SetColor("_Color", fuelMaskColorDefault);
        // The shadow was hidden on crash.
        shadowProjector.enabled = true;
    }

    /// <summary>
    /// Subscribes when this is the player vehicle and unsubscribes otherwise. A second call while
    /// still selected, from Start after a switch event, adds nothing.
    /// </summary>
    private void HandleEventVehicleSwitched()
    {
        if(GameController.Instance.playerVehicle == this)
        {
            if(isListening)
                return;
            isListening = true;
            EventManager.EventThrottleDown += HandleEventThrottleDown;
            EventManager.EventBrakeDown += HandleEventBrakeDown;
            EventManager.EventGearShift += HandleEventGearShift;
            EventManager.EventGearShiftUp += HandleEventGearShiftUp;
            EventManager.EventGearShiftDown += HandleEventGearShiftDown;
            EventManager.EventGearShiftPerfect += HandleEventGearShiftPerfect;
            EventManager.EventGearShiftFailed += HandleEventGearShiftFailed;
			EventManager.EventEmergencyStopDone += HandleEventEmergencyStopDone;
            EventManager.EventCrash += HandleEventCrash;
            EventManager.EventJump += HandleEventJump;

            EventManager.EventSpeedBoost += HandleEventSpeedBoost;
            EventManager.EventMultiplyCoins += HandleEventMultiplyCoins;
            EventManager.EventFillFuel += HandleEventFillFuel;
        }
        else
        {
            // Not the selected vehicle: it stops reacting to gameplay events.
            isListening = false;
            EventManager.EventThrottleDown -= HandleEventThrottleDown;
            EventManager.EventBrakeDown -= HandleEventBrakeDown;
            EventManager.EventGearShift -= HandleEventGearShift;
            EventManager.EventGearShiftUp -= HandleEventGearShiftUp;
            EventManager.EventGearShiftDown -= HandleEventGearShiftDown;
            EventManager.EventGearShiftPerfect -= HandleEventGearShiftPerfect;
            EventManager.EventGearShiftFailed -= HandleEventGearShiftFailed;
			EventManager.EventEmergencyStopDone -= HandleEventEmergencyStopDone;
            EventManager.EventCrash -= HandleEventCrash;
            EventManager.EventJump -= HandleEventJump;

            EventManager.EventSpeedBoost -= HandleEventSpeedBoost;
            EventManager.EventMultiplyCoins -= HandleEventMultiplyCoins;
            EventManager.EventFillFuel -= HandleEventFillFuel;
        }
    }

    protected override void HandleEventResetGame()
    {
        base.HandleEventResetGame();
        // base.HandleEventResetGame already calls the virtual Reset, so this override's Reset runs
        // twice for each reset event.
        Reset();
    }

    protected override void HandleEventSetGameState(GameState pstate)
    {
        base.HandleEventSetGameState(pstate);

        // Any state other than Pause resumes per-frame updates.
        if(pstate == GameState.Pause) {
            isGamePause = true;
        } else {
            isGamePause = false;
        }
    }

    private void HandleEventCrash()
    {
        if(GameController.Instance.playerVehicle == this)
        {
            // Track following and physics are stopped and the driven model is hidden. The crash
            // model is shown in its place and given the current speed.
            trackFollower.enabled = false;
            vehiclePhysics.enabled = false;
            shadowProjector.enabled = false;
            isJumping = false;
            jumpForce = 0f;
            Renderer[] rs = vehicleModel.GetComponentsInChildren<Renderer>();
            foreach(Renderer R in rs)
            {
                R.enabled = false;
            }

			crashModel.ShowCrashModel(speed);
            AudioController.Play ("crash");
        }
    }

    private void HandleEventThrottleDown(bool pdown) {
        // Any throttle event, pressed or released, dims the lights to grey.
        matLights.color = new Color32 (140, 140, 140, 255);
    }

    /// <summary>
    /// A pressed brake lights them full white; a release returns them to the same grey.
    /// </summary>
    private void HandleEventBrakeDown(bool pdown) {
        if (pdown)
        {
            matLights.color = Color.white;
        }
        else
        {
            matLights.color = new Color32 (140, 140, 140, 255);
        }
    }

    private void HandleEventGearShift(VehicleGearboxGear pgear) { }

    private void HandleEventGearShiftUp(VehicleGearboxGear pgear) {
        // Unity's object truth test skips the puff when no exhaust system is assigned.
        if (particleExhaust)
        {
            // Gives one larger white puff for the upshift. UpdateParticles sets startSize back to
            // 1 or 1.3 on the next frame.
            particleExhaust.startSize = 2;
            matExhaustParticle.color = Color.white;
            particleExhaust.Emit(1);
            particleExhaust.Play();
        }
        audioShiftUp.Play();
    }

    private void HandleEventGearShiftDown(VehicleGearboxGear pgear) {
        audioShiftDown.Play();
    }

    private void HandleEventGearShiftPerfect()
    {
        AudioController.Play("shift_perfect");
        UIController.Instance.ShowHint(TextManager.Get("hint_shift_perfect"), true);
    }

    private void HandleEventGearShiftFailed()
    {
        AudioController.Play("engine_dies_short");
        UIController.Instance.ShowHint(TextManager.Get("hint_shift_failed"), Tools.COLOR_RED, true);
    }

    private void HandleEventEmergencyStopDone()
    {

    }

    public override void Update()
    {
        if(isGamePause) {
            return;
        }

        // Input and animations read the pedal state first. base.Update then refreshes fuel and
        // speed, which the gauge and audio steps use.
        UpdateInput();
        UpdateAnimations();
        base.Update();
        UpdateFuelMask();
        UpdateAudio();
        UpdateBrakeLights ();

        // Jumps only move the vehicle while the game is running.
        if(GameController.Instance.State == GameState.Running)
        {
            UpdateJump();
        }
    }

    private void UpdateAnimations()
    {
        if(animator.enabled) {
            animator.SetBool("Throttle Down", ThrottleDown);
            // The bool parameters are set every frame, but the throttle clip is replayed only
            // during a run with fuel left.
            if(GameController.Instance.State == GameState.Running && HasFuel() && ThrottleDown) {
                animator.Play("throttle_down");
            }

            animator.SetBool("Brake Down", BrakeDown);
            if(BrakeDown) {
                animator.Play("brake_down");
            }
        }
    }

    private void UpdateAudio()
    {
        // The H key sets every engine loop to full volume and restarts it. The running branch
        // below reassigns volumes each frame.
        if(Input.GetKeyDown(KeyCode.H)) {
            foreach(AudioSource a in audioSourcesEngine) {
                a.volume = 1;
                a.Play();
            }
        }

        AudioSource asource = audioEngineFuelLow;
        if (GameController.Instance.State == GameState.Running)
        {
            // Only the loop whose index equals the current gear id follows rpm, and only above 20%
            // fuel. The others fade toward 0 volume and pitch at one unit per second. For example,
            // in gear 2 with 50 of 100 fuel, source 2 tracks rpm while sources 0, 1 and 3 fade.
            for(int i = 0; i < audioSourcesEngine.Count; i++) {
                asource = audioSourcesEngine[i];
                if (i == gearbox.CurrentGearId && FuelFactor > 0.2f)
                {
                    SetVolumeToRpm(asource);
                }
                else
                {
                    asource.volume = Mathf.MoveTowards(asource.volume, 0.0f, Time.deltaTime);
                    asource.pitch = Mathf.MoveTowards(asource.pitch, 0, Time.deltaTime);
                }
            }

            // idle engine sounds
            if (FuelFactor < 0.2f)
            {
                // out of fuel
                asource = audioEngineFuelLow;
                // Below 20% fuel the low-fuel loop takes over and the low-rpm loop fades.
                SetVolumeToRpm(asource);
                asource = audioEngineRpmLow;
                asource.volume = Mathf.MoveTowards(asource.volume, 0f, Time.deltaTime);
                asource.pitch = Mathf.MoveTowards(asource.pitch, 0f, Time.deltaTime);
            }
            else if (engine.Rpm < engine.RpmMin && engine.RpmFactor > 0)
            {
                // low rpm
                asource = audioEngineRpmLow;
                // The low-rpm loop plays when rpm is under the engine minimum while the rpm factor
                // is still positive; the low-fuel loop fades.
                SetVolumeToRpm(asource);
                asource = audioEngineFuelLow;
                asource.volume = Mathf.MoveTowards(asource.volume, 0f, Time.deltaTime);
                asource.pitch = Mathf.MoveTowards(asource.pitch, 0f, Time.deltaTime);
            }
            else
            {
                // optimal rpm
                asource = audioEngineRpmLow;
                // At optimal rpm both warning loops fade out.
                asource.volume = Mathf.MoveTowards(asource.volume, 0f, Time.deltaTime);
                asource.pitch = Mathf.MoveTowards(asource.pitch, 0f, Time.deltaTime);
                asource = audioEngineFuelLow;
                asource.volume = Mathf.MoveTowards(asource.volume, 0f, Time.deltaTime);
                asource.pitch = Mathf.MoveTowards(asource.pitch, 0f, Time.deltaTime);
            }
        }
        else
        {
            // idle
            ResetAudioSource(audioEngineRpmLow);
            // Outside a running game every loop is silenced at once rather than faded.
            ResetAudioSource(audioEngineFuelLow);
            for(int i = 0; i < audioSourcesEngine.Count; i++) {
                ResetAudioSource(audioSourcesEngine[i]);
            }
        }
    }

    /// <summary>
    /// Sources keep playing at zero volume and pitch, ready to be raised again.
    /// </summary>
    private void ResetAudioSource(AudioSource paudioSource)
    {
        paudioSource.volume = 0;
        paudioSource.pitch = 0;
    }

    /// <summary>
    /// While the engine runs, pitch is 0.5 plus the rpm factor, so a factor of 0.6 gives 1.1. A
    /// dead engine gives pitch 0, and other states keep the last pitch. Volume climbs toward 1 at
    /// one unit per second while there is fuel, and drops to 0 at once without fuel.
    /// </summary>
    private void SetVolumeToRpm(AudioSource paudioSource)
    {
        if (engine.State == VehicleEngineState.Running)
        {
            paudioSource.pitch = 0.5f + engine.RpmFactor;
        }
        if (engine.State == VehicleEngineState.Dead)
        {
            paudioSource.pitch = 0;
        }
        if (HasFuel())
        {
            paudioSource.volume = Mathf.MoveTowards(paudioSource.volume, 1, Time.deltaTime);
        }
        else
        {
            paudioSource.volume = 0f;
        }
    }

    private void UpdateFuelMask()
    {
        // Slides the gauge texture by half of the fuel used: a full tank gives 0, a half tank 0.25
        // and an empty tank 0.5.
        matFuelMask.mainTextureOffset = new Vector2(0, (1 - FuelFactor) * 0.5f);

        if (FuelFactor < 0.2f)
        {
            // Below 20% fuel the colour swings between default and red. PingPong over 0.3 s takes
            // k from 0 to 1 and back, a full cycle every 0.6 s.
            float period = 0.3f;
            float k = Mathf.PingPong(Time.time, period) / period;
            matFuelMask.SetColor(
                "_Color",
                Color.Lerp(fuelMaskColorDefault, fuelMaskColorReserve, k)
            );
        }
        else if (ThrottleDown && !engine.HasOptimalRpmForUI())
        {
            // Solid red while the throttle is held outside the optimal rpm shown in the UI.
            matFuelMask.SetColor("_Color", fuelMaskColorReserve);
        }
        else
        {
            matFuelMask.SetColor("_Color", fuelMaskColorDefault);
        }
    }

    public void ResetStats()
    {
        // base.Update overwrites this from the engine speed on every unpaused frame.
        TrackFollower.Speed = 0f;
    }

    private void SwitchLaneLeft() {
        // Lane changes are refused while airborne. The lane-switched event fires even in the
        // leftmost lane, but the move and animation happen only when the lane offset x is not
        // already -1.
        if(!vehiclePhysics.IsFlying) {
            EventManager.Call_EventLaneSwitched();
            if(trackFollower.GetLaneOffset().x != -1)
            {
                trackFollower.SetLaneLeft();
                animator.Play("left");
            }
        }
    }

    private void SwitchLaneRight() {
        if(!vehiclePhysics.IsFlying) {
            EventManager.Call_EventLaneSwitched();
            // Mirror of SwitchLaneLeft, with +1 as the right edge.
            if(trackFollower.GetLaneOffset().x != 1)
            {
                trackFollower.SetLaneRight();
                animator.Play("right");
            }
        }
    }

    private void HandleEventSpeedBoost(float power)
    {
        if (particleExhaust)
        {
            particleExhaust.startSize = 2;
            particleExhaust.Emit(1);
            particleExhaust.Play();
        }

    }

    private void HandleEventMultiplyCoins(int multiplier) {
    }

    private void HandleEventFillFuel(float amount) {
        // AddFuel clamps the result to between 0 and the tank maximum.
        AddFuel(amount);
    }

    /// <summary>
    /// Upward speed in units per second. A jump event sets it, and UpdateJump lowers it by 2 per
    /// second.
    /// </summary>
    private float jumpForce;
    /// <summary>
    /// Whether the vehicle was off the ground on the previous frame; UpdateJump uses it to detect
    /// landing.
    /// </summary>
    private bool isJumping;
    private bool isBoosting;

    private void HandleEventJump(float force)
    {
        // Jump requests made in the air are ignored.
        if(vehiclePhysics.OnGround) {
            jumpForce = force;
        }
    }

    private void UpdateJump()
    {
        // A force of 4 lifts the vehicle at 4 units per second and decays to 0 in 2 seconds. The
        // transform is moved directly, not through physics.
        if (jumpForce > 0)
        {
            transform.Translate(Vector3.up * Time.deltaTime * jumpForce);
            jumpForce -= Time.deltaTime * 2;

            // Ends the jump on landing. Because isJumping holds the previous frame's state, the
            // launch frame, which is still on the ground, does not cancel the jump.
            if (isJumping && vehiclePhysics.OnGround)
            {
                isJumping = false;
                jumpForce = 0;
            }
        }
        isJumping = !vehiclePhysics.OnGround;
    }

    /// <summary>
    /// Assigned in the inspector or found in Awake; the NoCollision debug setting disables it.
    /// </summary>
    public BoxCollider col;

    private void UpdateInput()
    {
        if(GameController.Instance.state == GameState.Running) {
            List<TouchInfo> touches = touchInfos;
            for (int i = 0; i < touches.Count; i++)
            {
                // Drops fingers that ended or already produced a swipe.
                if (touches[i].fingerId == -1)
                {
                    touchInfos.RemoveAt(i);
                }
            }

            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Began)
                {
                    // A new finger is recorded with its start point and the Undefined type.
                    touchInfos.Add(new TouchInfo(t.fingerId, t.position));
                }
                else
                {
                    foreach (TouchInfo ti in touchInfos)
                    {
                        if (t.fingerId == ti.fingerId)
                        {
                            // An ended finger is reset to id -1, so it is removed on the next
                            // frame. The rest of this pass sees the reset values.
                            if (t.phase == TouchPhase.Ended)
                            {
                                ti.Reset();
                            }

                            if (ti.type == TouchType.Undefined)
                            {
                                // Classification happens on the first phase after Began. Touches
                                // in the left 80% of the screen steer; those in the right 20% stay
                                // Undefined and are ignored here.
                                if (t.position.x < Screen.width * 0.8f)
                                {
                                    ti.type = TouchType.Steer;
                                }
                            }

                            if (ti.type == TouchType.Steer)
                            {
                                // The swipe threshold is 10% of screen width, so on a
                                // 1080-pixel-wide screen a move of more than 108 pixels from the
                                // start switches lanes. Resetting the entry means one swipe
                                // changes at most one lane.
                                float half = Screen.width * 0.1f;
                                if (t.phase == TouchPhase.Moved)
                                {
                                    if (ti.startPosition.x < t.position.x - half)
                                    {
                                        Debug.Log("right");
                                        SwitchLaneRight();
                                        ti.Reset();
                                    }
                                    else if (ti.startPosition.x > t.position.x + half)
                                    {
                                        Debug.Log("left");
                                        SwitchLaneLeft();
                                        ti.Reset();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private void UpdateBrakeLights()
    {
        foreach (Transform light in brakeLights)
        {
            // The lights are visible only while the brake is down.
            light.gameObject.SetActive(BrakeDown);
            // Spins each light about its local z at up to 120 degrees per second, scaled by the
            // speed factor.
            light.Rotate(new Vector3(0, 0, speedFactor * 120 * Time.deltaTime), Space.Self);
            // Takes x and y from a rotation facing away from the camera and keeps the spun z, so
            // the sprite faces the camera as it turns.
            Quaternion rot = Quaternion.LookRotation(light.position - Camera.main.transform.position);
            Vector3 vec = light.rotation.eulerAngles;
            vec.x = rot.eulerAngles.x;
            vec.y = rot.eulerAngles.y;
            light.rotation = Quaternion.Euler(vec);
        }
    }
}

/// <summary>
/// Per-finger record holding its id, start point and whether it steers. Reset sets fingerId to -1,
/// which UpdateInput treats as finished.
/// </summary>
public class TouchInfo : MonoBehaviour{
    /// <summary>
    /// Type of Touch
    /// </summary>
    public TouchType type;

    /// <summary>
    /// Touch's identification number, -1 is undefined
    /// </summary>
    public int fingerId = -1;

    /// <summary>
    /// Touch's start position
    /// </summary>
    public Vector2 startPosition = Vector2.zero;

    /// <summary>
    /// The type defaults to Undefined until UpdateInput classifies the touch.
    /// </summary>
    public TouchInfo(int pfingerId, Vector2 pstartPos, TouchType ptype = TouchType.Undefined) {
        fingerId = pfingerId;
        startPosition = pstartPos;
        type = ptype;
    }

    /// <summary>
    /// Reset instance variables to default values
    /// </summary>
    public void Reset() {
        fingerId = -1;
        type = TouchType.Undefined;
        startPosition = Vector2.zero;
    }
}
