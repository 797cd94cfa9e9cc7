/*
 * Car selection screen cycling through GameController.aryVehicles. Next slides the current car out
 * to endPos. When that tween ends, curVehicle advances with wraparound, only that car is
 * activated, its lock is checked, and it slides in from startPos. Combi is always unlocked;
 * Porsche needs enough coins picked up in total, Truck a one-lane distance record. Select stores
 * the choice and returns to the main UI.
 */
using UnityEngine;

public class UICarSelection : UIBase {

	TweenPosition tweenPos;
	public AnimationCurve easeInOut;
	public UISprite imgLock;
	public UILabel labelHeader;
	public UILabel labelIUnlockInstruction;
	public UIButton buttonSelect;
	public UIButton buttonNext;

	public UILabel labelRecordHeader;
	public UILabel labelRecord;
	public GameObject record;

	public float tweenTime = 0.5f;

	/// <summary>
	/// Cars move along z: they enter from −15, rest at 0 and leave toward +15.
	/// </summary>
	Vector3 centerPos = new Vector3(1, 0, 0);
	Vector3 endPos = new Vector3(1, 0, 15);
	Vector3 startPos = new Vector3(1, 0, -15);

	public override void Awake() {
		base.Awake ();
		type = UIType.CarSelection;
	}

	public override void Start (){
		base.Start ();
		GameController.Instance.aryVehicles[GameController.Instance.curVehicle].transform.position = centerPos;
		CheckLock();
		ShowCurVehicle();
	}

	protected override void OnShow () {
		base.OnShow();
		labelRecordHeader.text = TextManager.Get("your_record").ToUpper();
		ShowCurVehicle();
	}

	public void OnButtonSelect(){
		// The choice is saved and the switch event raised only when the car changes; the camera
		// and main UI change happen either way.
		if(GameController.Instance.playerVehicle != GameController.Instance.aryVehicles[GameController.Instance.curVehicle].GetComponent<PlayerVehicle>()){
			GameController.Instance.playerVehicle = GameController.Instance.aryVehicles[GameController.Instance.curVehicle].GetComponent<PlayerVehicle>();
			CryptoPlayerPrefs.SetInt("current_car", GameController.Instance.curVehicle);
			EventManager.Call_EventVehicleSwitched();
		}
		CameraController.Instance.ReverseSelection();
		UIController.Instance.ShowUI(UIType.Main, 0.0f);
	}

	public void OnButtonNext(){
		// Next stays disabled until TweenFinished, so two slide tweens cannot overlap.
		buttonNext.isEnabled = false;
		tweenPos = TweenPosition.Begin(GameController.Instance.aryVehicles[GameController.Instance.curVehicle], tweenTime, endPos);
		tweenPos.animationCurve = easeInOut;
		tweenPos.AddOnFinished(TweenFinished);
	}

	private void ShowCurVehicle(){
		foreach(GameObject _car in GameController.Instance.aryVehicles){
			_car.SetActive(false);
		}
		GameController.Instance.aryVehicles[GameController.Instance.curVehicle].SetActive(true);
		// The record key depends on the car name; a name not listed leaves the previous record
		// text.
		if(GameController.Instance.aryVehicles[GameController.Instance.curVehicle].name == "Combi"){
			labelRecord.text = CryptoPlayerPrefs.GetInt("distance_record", 0).ToString()+" m";
		}
		if(GameController.Instance.aryVehicles[GameController.Instance.curVehicle].name == "Porsche"){
			labelRecord.text = CryptoPlayerPrefs.GetInt("distance_record_porsche", 0).ToString()+" m";
		}
		if(GameController.Instance.aryVehicles[GameController.Instance.curVehicle].name == "Truck"){
			labelRecord.text = CryptoPlayerPrefs.GetInt("distance_record_truck", 0).ToString()+" m";
		}
	}

	private void TweenFinished(){
		tweenPos.RemoveOnFinished(new EventDelegate(TweenFinished));
		buttonNext.isEnabled = true;
		// Wraps around, e.g. with three cars index 2 becomes 3 and then resets to 0.
		GameController.Instance.curVehicle++;
		if(GameController.Instance.curVehicle >= GameController.Instance.aryVehicles.Length){
			GameController.Instance.curVehicle = 0;
		}
		ShowCurVehicle();
		CheckLock();
		// The car is placed at startPos before tweening, so it slides from z −15 to the center.
		GameController.Instance.aryVehicles[GameController.Instance.curVehicle].transform.position = startPos;
		tweenPos = TweenPosition.Begin(GameController.Instance.aryVehicles[GameController.Instance.curVehicle], tweenTime, centerPos);
		tweenPos.animationCurve = easeInOut;
	}

	private void CheckLock(){
		int _coinsPickedUp = UnlockController.Instance.coinPickedUpTotal;
		int _distanceRecord = UnlockController.Instance.distanceOneLaneRecord;
		int _coins = UnlockController.Instance.requiredCoins;
		int _distance = UnlockController.Instance.requiredDistance;
		labelHeader.text = TextManager.Get("vehicle_selection_header");
		switch (GameController.Instance.aryVehicles[GameController.Instance.curVehicle].name) {
		case "Combi":
			Unlock();
			break;
		case "Porsche":
			if(_coinsPickedUp < _coins){
				// Builds the text from three localized parts around the required coin count and
				// the current total.
				labelIUnlockInstruction.text = TextManager.Get("porsche_unlock_instruction_pt1")+_coins+TextManager.Get("porsche_unlock_instruction_pt2")+_coinsPickedUp+TextManager.Get("porsche_unlock_instruction_pt3");
				Lock();
			}else{
				Unlock();
			}
			break;
		case "Truck":
			if(_distanceRecord < _distance){
				labelIUnlockInstruction.text = TextManager.Get("truck_unlock_instruction_pt1")+_distance+"m"+TextManager.Get("truck_unlock_instruction_pt2")+_distanceRecord+"m";
				Lock();
			}else{
				Unlock();
			}
			break;
		}
	}

	private void Lock(){
		buttonSelect.isEnabled = false;
		imgLock.enabled = true;
		labelHeader.enabled = true;
		labelIUnlockInstruction.enabled = true;
		record.SetActive(false);
		// A locked car dims the background to 70% black; Unlock clears it.
		UIController.Instance.backgroundTargetColor = new Color(0f, 0f, 0f, 0.7f);
	}

	private void Unlock(){
		buttonSelect.isEnabled = true;
		imgLock.enabled = false;
		labelHeader.enabled = false;
		labelIUnlockInstruction.enabled = false;
		record.SetActive(true);
		UIController.Instance.backgroundTargetColor = Color.clear;
	}

	public override void Update(){
		base.Update ();
	}
}
