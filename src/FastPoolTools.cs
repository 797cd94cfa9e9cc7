/*
 * Sets up object pools at startup and offers helpers that load a prefab and register a pool for it
 * under an integer ID. The instance is found in the scene on first access and then cached. Start
 * preloads 20 of each of the five traffic vehicles and 20 hint labels.
 */
using UnityEngine;

public class FastPoolTools : MonoBehaviour
{
	private static FastPoolTools instance;
	public static FastPoolTools Instance {
		get {
			// Unity's null check also treats a destroyed instance as null, so the instance is
			// looked up again.
			if (instance == null) {
				instance = GameObject.FindObjectOfType<FastPoolTools>();
			}
			return instance;
		}
	}
	
	public static int ID_TRAFFIC_VEHICLE_SMART		= 5000;
	public static int ID_TRAFFIC_VEHICLE_VAN		= 5001;
	public static int ID_TRAFFIC_VEHICLE_SPORTSCAR	= 5002;
	public static int ID_TRAFFIC_VEHICLE_TRACTOR	= 5003;
	public static int ID_TRAFFIC_VEHICLE_WAGON		= 5004;
	
	public static int ID_UI_HINT_LABEL				= 9028;
	
	
	void Start ()
	{
		int preloadCount = 0;
		
		preloadCount = 20;
		
		CreateFastPool( ID_TRAFFIC_VEHICLE_SMART, "Traffic Vehicles/Smart", preloadCount );
		CreateFastPool( ID_TRAFFIC_VEHICLE_VAN, "Traffic Vehicles/Van", preloadCount );
		CreateFastPool( ID_TRAFFIC_VEHICLE_SPORTSCAR, "Traffic Vehicles/Sportscar", preloadCount );
		CreateFastPool( ID_TRAFFIC_VEHICLE_TRACTOR, "Traffic Vehicles/Tractor", preloadCount );
		CreateFastPool( ID_TRAFFIC_VEHICLE_WAGON, "Traffic Vehicles/Wagon", preloadCount );

		CreateFastPool( ID_UI_HINT_LABEL, "UI/UIHintLabel", 20, 0 );
	}

	public void CreateFastPool (int pid, string ppath, int ppreloadCount = 0, int pcapacity = 0) {
		GameObject prefab = (GameObject)Resources.Load( ppath, typeof(GameObject) );
		
		// A missing resource path logs an error and creates no pool for that ID.
		if (prefab == null) {
			Debug.LogError( "Cannot create pool, because loaded prefab is null [" + pid + "][" + ppath + "]" );
			return;
		}
		
		CreateFastPool( pid, prefab, ppreloadCount, pcapacity );
	}

	public void CreateFastPool (int pid, GameObject pprefab, int ppreloadCount = 0, int pcapacity = 0) {
		FastPool pool = FastPoolManager.CreatePool( pid, pprefab, true, ppreloadCount, pcapacity, true );
		// Pool notifications are delivered with Unity's SendMessage, which calls matching methods
		// by name.
		pool.NotificationType = PoolItemNotificationType.SendMessage;
	}
}
