/*
 * Spawns traffic vehicles from the fast pool on a timer while the game runs and keeps them in
 * trafficVehicles. When t_spawn reaches zero, Update refills it with spawnTime and calls
 * SpawnVehicle. SpawnVehicle picks a vehicle kind for the current scenery, drops inactive entries,
 * and places the new vehicle on the second-to-last street element. It skips the spawn if another
 * tracked vehicle is within 10 units. A game reset returns every tracked vehicle to the pool and
 * empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrafficController : MonoBehaviour
{

    #region Singleton
    private static TrafficController instance;

    public static TrafficController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<TrafficController>();
            }
            return instance;
        }
    }
    #endregion

    // ----------------------------------------------------------------

    public List<TrafficVehicle> trafficVehicles = new List<TrafficVehicle>();

    public Color[] vehicleColorsBright;
    public Color[] vehicleColorsDark;

    /// <summary>
    /// Seconds until the next spawn attempt; it starts at 0, so the first running frame spawns at
    /// once.
    /// </summary>
    private float t_spawn;
    
    /// <summary>
    /// Delay between spawn attempts; only the reset handler writes it, setting it back to 2.
    /// </summary>
    private float spawnTime = 2;

    /// <summary>
    /// Range(0, 3) yields 0, 1 or 2, so one pick in three uses the bright array; the chosen array
    /// needs at least one entry.
    /// </summary>
    public Color GetRandomVehicleColor()
    {
        // 1/3 es «bright»
        if (UnityEngine.Random.Range(0, 3) == 0)
        {
            return vehicleColorsBright[UnityEngine.Random.Range(0, vehicleColorsBright.Length)];
        }

        // 2/3 es «dark»
        return vehicleColorsDark[UnityEngine.Random.Range(0, vehicleColorsDark.Length)];
    }
    
    private void Awake()
    {
        GameController.EventResetGame += HandleEventResetGame;
    }

    private void OnDestroy()
    {
        GameController.EventResetGame -= HandleEventResetGame;
    }

    private void HandleEventResetGame() {

        // Each vehicle is returned under the pool ID stored on it and then switched off through
        // OnFastDestroy.
        foreach (TrafficVehicle trafficVehicle in trafficVehicles)
        {
            FastPoolManager.FastDestroy(trafficVehicle.FastPoolID, trafficVehicle.gameObject);
            trafficVehicle.OnFastDestroy();
        }

        trafficVehicles.Clear();

        spawnTime = 2;

    }
    
    void Update()
    {

        if (GameController.Instance.State == GameState.Running) {

            // The exact comparison works because MoveTowards stops at exactly 0 rather than
            // passing it.
            if (t_spawn == 0)
            {
                t_spawn = spawnTime;
                SpawnVehicle();
            }

            t_spawn = Mathf.MoveTowards(t_spawn, 0, Time.deltaTime);

        }

    }

    private void SpawnVehicle()
    {

        if (DebugSettings.Instance.NoTraffic)
            return;
        
        int[] vehicleTypes = new int[0];

        switch (SceneController.Instance.Scenery) {

            case SceneryType.Country:
            case SceneryType.Forest:
                vehicleTypes = new int[]{
                    FastPoolTools.ID_TRAFFIC_VEHICLE_SMART,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_SPORTSCAR,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_TRACTOR,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_VAN,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_WAGON
                };
                break;

            case SceneryType.GasStation:
            case SceneryType.City:
            case SceneryType.Village:
            case SceneryType.Bridge:
                //ID_TRAFFIC_VEHICLE_TRACTOR no más en ciudad
                vehicleTypes = new int[]{ 
                    FastPoolTools.ID_TRAFFIC_VEHICLE_SMART,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_SPORTSCAR,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_VAN,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_WAGON
                };
                break;

            // Any scenery not listed above gets the same five kinds as Country and Forest.
            default:

                // Esto solo lo ve el jugador durante el primer segmento
                vehicleTypes = new int[]{
                    FastPoolTools.ID_TRAFFIC_VEHICLE_SMART,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_SPORTSCAR,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_TRACTOR,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_VAN,
                    FastPoolTools.ID_TRAFFIC_VEHICLE_WAGON
                };
                break;
        }


        // Walks backwards so RemoveAt never shifts entries still to be visited; inactive vehicles
        // leave the list before the distance check.
        for (int i = (trafficVehicles.Count - 1); i >= 0; i--) {

            if (!trafficVehicles[i].gameObject.activeSelf) {

                trafficVehicles.RemoveAt(i);

            }
        
        }


        
        if (vehicleTypes.Length == 0) {
            return;
        }

        int randomIndex = UnityEngine.Random.Range(0, vehicleTypes.Length);

        

        int vehiclePoolId = vehicleTypes[randomIndex];

        // Needs at least two street elements; the spawn spot is the first Bezier point of the
        // second-to-last one.
        StreetElement track = GeneratorStatic.Instance.StreetElements[GeneratorStatic.Instance.StreetElements.Count-2];
        Vector3 spawnPosition = track.GetBezierPoint(0);

        foreach (TrafficVehicle vehicle in trafficVehicles) {


            // A tracked vehicle 8 units from the spawn point cancels this attempt. The timer is
            // already refilled, so the next try comes spawnTime seconds later.
            if (Vector3.Distance(spawnPosition, vehicle.transform.position) < 10)
             {
                return;
            }

        }

        GameObject vehicleObject = FastPoolManager.FastInstantiate(vehiclePoolId, Vector3.zero, Quaternion.identity, null);

        if (vehicleObject != null)
        {

            // A pooled object whose follower is still initialized is neither tracked nor placed.
            if (vehicleObject.GetComponent<TrackFollowerTraffic>().initialized)
            {
                return;
            }

            TrafficVehicle vehicle = vehicleObject.GetComponent<TrafficVehicle>();
            trafficVehicles.Add(vehicle);

            TrackFollowerTraffic trackFollower = vehicleObject.GetComponent<TrackFollowerTraffic>();

            trackFollower.Init(track);
			// Tractors always take the right lane; every other kind picks a lane at random.
			if (vehiclePoolId == FastPoolTools.ID_TRAFFIC_VEHICLE_TRACTOR)
			{
				trackFollower.SetLaneRight();
			}
			else
			{
				trackFollower.SelectRandomLane();
			}


		}
		else {

            Debug.LogError("No instance of a vehicle in FastPoolManager with Key: " + vehiclePoolId);

        }

    }
}
