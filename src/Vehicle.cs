/*
 * Base vehicle that gets its pedal, engine, gearbox, track-following and physics components from
 * the same GameObject in Awake and exposes their state through properties. Each unpaused frame,
 * Update burns fuel based on throttle, gear and rpm, then copies the engine speed into the track
 * follower; exhaust particles are updated even while paused. Game-state, reset and start events
 * from GameController are subscribed in Awake and removed in OnDestroy. The virtual hooks are
 * overridden by subclasses that call these base versions.
 */
using UnityEngine;
using System;

public class Vehicle : MonoBehaviour{
    protected TrackFollower trackFollower;

    public Transform model;

    #region Particles
    public ParticleSystem particleExhaust;
    public ParticleSystem particlePowerUpBurst;
    public ParticleSystem particlePowerUpTail;

    /// <summary>
    /// A reused curve: only constantMax is changed, then the curve is assigned back as the exhaust
    /// emission rate.
    /// </summary>
    private ParticleSystem.MinMaxCurve emissionRate;
    public Material matExhaustParticle;
    #endregion

    protected VehiclePedals pedals;
    protected VehicleEngine engine;
    protected VehicleGearbox gearbox;
    protected VehiclePhysics vehiclePhysics;

    public TrackFollower TrackFollower{ get { return trackFollower; }}
    public VehiclePedals Pedals{ get { return pedals; }}
    public VehicleEngine Engine{ get { return engine; }}
    public VehicleGearbox Gearbox{ get { return gearbox; }}

    // pedal
    public float ThrottlePosition { get { return pedals.ThrottlePosition; } set { pedals.ThrottlePosition = value; }}
    public bool ThrottleDown { get { return pedals.ThrottleDown; }}

    public float BrakePosition { get { return pedals.BrakePosition; } set { pedals.BrakePosition = value; }}
    public bool BrakeDown { get { return pedals.BrakeDown; }}
    public bool ClutchDown { get { return pedals.ClutchDown; }}

    /// <summary>
    /// Throttle is forced to 0 in the air and clamped to 0..1 on the ground, so 1.4 becomes 1.
    /// </summary>
    public void Accelerate(float pstrength)
    {
        if(!vehiclePhysics.OnGround) {
            pstrength = 0;
        }
        pedals.ThrottlePosition = Mathf.Clamp(pstrength, 0f, 1f);
    }

    /// <summary>
    /// On the ground the strength is clamped to 0..1. In the air no brake position is written.
    /// </summary>
    public void Brake(float pstrength)
    {
        if(!vehiclePhysics.OnGround) {
            pstrength = 0;
        }

        if(vehiclePhysics.OnGround) {
            pedals.BrakePosition = Mathf.Clamp(pstrength, 0f, 1f);
        }
    }

    // characteristcs
    private float brakeForce = 2f;
    public float BrakeForce { get { return brakeForce; } }
    public VehiclePhysics VehiclePhysics { get { return vehiclePhysics; }}

    protected float speed;                 // current speed 
    protected float speedMax;              // maximum speed at current frame
    protected float speedFactor;           // 0 - 1 = speed / speedMax

    // fuel
    private float fuelMax = 100;
    /// <summary>
    /// Tank level on the same scale as fuelMax. FuelFactor, which is fuel divided by 100, drives
    /// the gauge, the sounds and the 20% thresholds.
    /// </summary>
    private float fuel = 100;
    private float fuelConsumption;
    private float fuelConsumptionPrecise;
    private float fuelConsumptionMultiplier = 4f;
    /// <summary>
    /// Seconds left after the throttle is released before consumption is zeroed, so the last rate
    /// keeps burning for about 0.25 s.
    /// </summary>
    float t_fuelCutoff = 0.25f;

    // other
    public float Speed {get { return speed; }}
    public float SpeedMax {get { return speedMax; }}
    public float SpeedFactor {get { return speed / speedMax; }}
    public float Fuel { get { return fuel; } set { fuel = value;}}
    /// <summary>
    /// Clamped to the tank, so 90 plus 30 gives 100.
    /// </summary>
    public void AddFuel(float pamount){ fuel = Mathf.Clamp(fuel + pamount, 0, fuelMax);}
    public bool FuelFull(){ return fuel == fuelMax;}
    public bool HasFuel(){ return fuel > 0;}
    public float FuelFactor { get { return fuel / fuelMax; }}
    /// <summary>
    /// Rounded to one decimal for display.
    /// </summary>
    public float FuelConsumption { get { return (float)System.Math.Round(fuelConsumption, 1); }}
    public float FuelConsumptionPrecise { get { return (float)System.Math.Round(fuelConsumptionPrecise, 1); }}
    public float FuelConsumptionMultiplier { get { return fuelConsumptionMultiplier; }}

    public virtual void Awake()
    {
        pedals = GetComponent<VehiclePedals>();
        engine = GetComponent<VehicleEngine>();
        gearbox = GetComponent<VehicleGearbox>();

        // Engine and gearbox get a back reference to this vehicle.
        engine.Init(this);
        gearbox.Init(this);

        trackFollower = GetComponent<TrackFollower>();
        vehiclePhysics = GetComponent<VehiclePhysics>();

        {
            ParticleSystem.EmissionModule emission = particleExhaust.emission;
            emissionRate = new ParticleSystem.MinMaxCurve();
        }

        // events
        GameController.EventSetGameState += HandleEventSetGameState;
        GameController.EventResetGame += HandleEventResetGame;
        GameController.EventStartGame += HandleEventStartGame;
        engine.EventSetVehicleEngineState += HandleEventSetVehicleEngineState;
    }

    public virtual void Start() {}

    public virtual void OnDestroy()
    {
        GameController.EventSetGameState -= HandleEventSetGameState;
        GameController.EventResetGame -= HandleEventResetGame;
        GameController.EventStartGame -= HandleEventStartGame;
        engine.EventSetVehicleEngineState -= HandleEventSetVehicleEngineState;
    }

    public virtual void Reset()
    {
        // Places the vehicle at x = 1 and puts the track follower in the right lane.
        transform.position = new Vector3(1, 0, 0);
        transform.rotation = Quaternion.identity;
        speed = 0;
        speedFactor = 0;
        fuel = fuelMax;

        trackFollower.enabled = true;
        trackFollower.SetLaneRight();

        vehiclePhysics.enabled = true;

        // Clears live particles before stopping, so nothing from the last run stays on screen.
        particleExhaust.Clear();
        particlePowerUpBurst.Clear();
        particlePowerUpTail.Clear();

        particleExhaust.Stop();

        particlePowerUpBurst.Stop();
        particlePowerUpTail.Stop();

        // Engine, gearbox and pedals reset their own state last.
        engine.Reset();
        gearbox.Reset();
        pedals.Reset();
    }

    protected virtual void HandleEventSetGameState(GameState pstate)
    {
        // Idle turns off exhaust emission and clears existing particles.
        if (pstate == GameState.Idle)
        {
            emissionRate.constantMax = 0;
            ParticleSystem.EmissionModule emission = particleExhaust.emission;
            emission.rate = emissionRate;
            particleExhaust.Clear();
        }

        if(pstate == GameState.Pause) {
            particleExhaust.Pause();
            if(particlePowerUpBurst.isPlaying) {
                particlePowerUpBurst.Pause();
            }
            if (particlePowerUpTail.isPlaying)
            {
                particlePowerUpTail.Pause();
            }
        } else {
            // Any non-pause state resumes. The power-up systems resume only if they were paused,
            // so ones that had stopped stay stopped.
            matExhaustParticle.color = Color.white;
            particleExhaust.Play();
            if(particlePowerUpBurst.isPaused) {
                particlePowerUpBurst.Play();
            }
            if (particlePowerUpTail.isPaused)
            {
                particlePowerUpTail.Play();
            }
        }
    }

    protected virtual void HandleEventResetGame()
    {
        Reset();
    }

    protected virtual void HandleEventStartGame() {}

    protected virtual void HandleEventSetVehicleEngineState(VehicleEngineState pstate)
    {
        if (pstate == VehicleEngineState.Dead) {
        }
    }

    public virtual void Update()
    {
        // Particles are updated before the pause check, so the emission rate is still set while
        // paused.
        UpdateParticles();

        if(GameController.Instance.State == GameState.Pause) {
            return;
        }
        UpdateFuel();

        speed = engine.Speed;
        speedMax = engine.SpeedMax;
        // The factor is speed over the engine's current maximum.
        speedFactor = speed / speedMax;

        trackFollower.Speed = speed;
    }

    private void UpdateFuel()
    {
        // This debug setting freezes the tank level.
        if(DebugSettings.Instance.NoFuelConsumption) {
            return;
        }

        // With an empty tank the rate drops to 0 and nothing more is burned.
        if(!HasFuel()) {
            fuelConsumption = 0;
            return;
        }

        if (pedals.ThrottleDown)
        {
            t_fuelCutoff = 0.25f;
            // The rate interpolates between the gear's minimum and maximum by rpm factor, so min
            // 2, max 6 and factor 0.5 give 4. Off the optimal rpm it is multiplied by the gear's
            // multiplier, so 1.5 makes it 6. The precise value excludes that multiplier.
            float cons = gearbox.CurrentGear.FuelConsMin + (gearbox.CurrentGear.FuelConsMax - gearbox.CurrentGear.FuelConsMin) * engine.RpmFactor;
            fuelConsumptionPrecise = cons;
            if (!engine.HasOptimalRpm())
            {
                cons *= gearbox.CurrentGear.FuelConsMultiplier;
            }
            fuelConsumption = Mathf.Lerp(fuelConsumption, cons, Time.deltaTime);
            fuelConsumption = cons;
        }
        else
        {
            // Consumption is zeroed only after the cutoff timer has reached 0 on an earlier frame.
            if (t_fuelCutoff == 0)
            {
                fuelConsumption = 0f;
            }
            t_fuelCutoff = Mathf.MoveTowards(t_fuelCutoff, 0, Time.deltaTime);
        }

        // Fuel drains at a fifth of the rate per second. A rate of 4 burns 0.8 per second, so a
        // full tank of 100 lasts 125 s, and MoveTowards stops at 0.
        fuel = Mathf.MoveTowards(fuel, 0, fuelConsumption * 0.2f * Time.deltaTime);
    }

    private void UpdateParticles()
    {
        if (ThrottleDown && HasFuel())
        {
            // Emission scales with the speed factor up to 40, with at least 1 while throttling
            // with fuel.
            emissionRate.constantMax = Mathf.Max(1, 40 * speedFactor);
            matExhaustParticle.color = Color.white;
            ParticleSystem.EmissionModule emission = particleExhaust.emission;
            emission.rate = emissionRate;
        }
        else
        {
            emissionRate.constantMax = 0;
            ParticleSystem.EmissionModule emission = particleExhaust.emission;
            emission.rate = emissionRate;
        }

        // The exhaust puffs are larger when the engine is off its optimal rpm.
        if (engine.HasOptimalRpm())
        {
            particleExhaust.startSize = 1f;
        }
        else
        {
            particleExhaust.startSize = 1.3f;
        }
    }
}
