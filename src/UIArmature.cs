/*
 * In-game dashboard that trails a target transform and shows an rpm needle, coins, distance, gear
 * and fuel consumption. The vehicle values come from the PlayerVehicle on the root object. The
 * panel is visible only while the Game UI is shown, and is hidden on game over.
 */
using UnityEngine;

public class UIArmature : MonoBehaviour {

	Transform t;

	public Transform target;
	public UIPanel panel;
	public UISprite spriteIndex;
	public GameObject distanceGroup;
	public GameObject coinsGroup;
	public UILabel labelDistance;
	public UILabel labelCoins;
	public UILabel labelGear;
	public UILabel labelFuelcons;

	Transform indexTransform;
	Vector3 indexStartRotationEuler;
	PlayerVehicle playerVehicle;

	void Awake(){
		GameController.EventSetGameState += HandleEventSetGameState;
		UIController.EventShowUI += HandleEventShowUI;
		EventManager.EventPickupCoin += HandleEventPickupCoin;
		EventManager.EventCoinLost += HandleEventCoinLost;
	}

	void OnDestroy(){
		GameController.EventSetGameState -= HandleEventSetGameState;
		UIController.EventShowUI -= HandleEventShowUI;
		EventManager.EventPickupCoin -= HandleEventPickupCoin;
		EventManager.EventCoinLost -= HandleEventCoinLost;
	}

	void Start(){
		t = transform;
		panel.alpha = 0;
		indexTransform = spriteIndex.transform;
		indexStartRotationEuler = indexTransform.localRotation.eulerAngles;
		// The PlayerVehicle is taken from the hierarchy root, so this object must sit under the
		// player vehicle for Update to work.
		playerVehicle = transform.root.GetComponent<PlayerVehicle>();
	}

	void HandleEventSetGameState (GameState pstate)
	{
		if(pstate == GameState.GameOver){
			panel.alpha = 0.0f;
		}
	}

	void HandleEventShowUI (UIType ptype)
	{
		if(ptype == UIType.Game){
			panel.alpha = 1.0f;
		}else{
			panel.alpha = 0.0f;
		}
	}

	void HandleEventPickupCoin (PickupCoin pcoin)
	{
	}

	void HandleEventCoinLost ()
	{
	}

	void Update () {
		// While paused nothing updates, so the panel freezes in place.
		if(GameController.Instance.State == GameState.Pause){
			return;
		}
		labelFuelcons.text = playerVehicle.FuelConsumption.ToString();
		// Moves a fraction of 10×Time.deltaTime toward the target each frame, a smoothed follow
		// that lags slightly behind.
		t.position = Vector3.Lerp(t.position, target.position, 10.0f*Time.deltaTime);
		t.rotation = Quaternion.Lerp(t.rotation, target.rotation, 10.0f*Time.deltaTime);

		Vector3 _eulerRot = indexStartRotationEuler;
		// Needle angle is start z × (1 − 2×RpmFactor). With a start of 90, RpmFactor 0 gives 90,
		// 0.5 gives 0 and 1 gives −90.
		_eulerRot.z = indexStartRotationEuler.z - indexStartRotationEuler.z * 2.0f * playerVehicle.Engine.RpmFactor;

		float _speedFactor = 10.0f;
		// With the throttle released the needle settles more slowly, at 4 instead of 10.
		if(!playerVehicle.ThrottleDown){
			_speedFactor = 4.0f;
		}
		indexTransform.localRotation = Quaternion.Lerp(indexTransform.localRotation, Quaternion.Euler(_eulerRot), _speedFactor*Time.deltaTime);

		labelCoins.text = PlayerProfile.Instance.Coins.ToString();

		labelDistance.text = PlayerProfile.Instance.DistanceCurrent.ToString()+"m";

		// Gear ids are zero-based, so gear 0 shows as 1.
		labelGear.text = (playerVehicle.Gearbox.CurrentGearId + 1).ToString();
	}
}
