/*
 * Shows tutorial hints on first runs and any hint requested through EventShowHint. Gameplay events
 * raise stepCount when the player does what a hint asked. Update compares stepCount with
 * actualStep, the last hint shown, and with the current distance to choose the next hint. Each
 * hint stays visible five seconds, then fades out through coroutines. After the sixth hint,
 * reaching 375 m stores "hints_played" as true in CryptoPlayerPrefs; a game reset reloads that
 * flag and zeroes both counters.
 */
using UnityEngine;
using System.Collections;

public class HintController : MonoBehaviour {

	/// <summary>
	/// Filled lazily by the Instance getter on first access.
	/// </summary>
	static HintController instance;

	public GameObject hintGroup;
	public UILabel labelHintText;
	public bool beginnerHintsPlayed;
	public UISprite spriteHintBackground;

	bool isShowHint = false;
	/// <summary>
	/// stepCount counts confirmed player actions, while actualStep holds the number of the last
	/// beginner hint shown; Update advances only when the two agree.
	/// </summary>
	int stepCount;
	int actualStep;


	private float timer;
	private float secVisible = 5f;

	public static HintController Instance{
		get{
			if(instance == null){
				instance = FindObjectOfType<HintController>();
			}

			return instance;
		}
	}

	public void Awake(){
		// bool.Parse throws if the stored string is not "true" or "false", ignoring case.
		beginnerHintsPlayed = bool.Parse(CryptoPlayerPrefs.GetString("hints_played", "false"));
		EventManager.EventGearShiftUp += HandleEventGearShiftUp;
		EventManager.EventPickupCoin += HandleEventPickupCoin;
		EventManager.EventLaneSwitched += HandleEventLaneSwitched;
		EventManager.EventEcoZoneSuccess += HandleEventEcoZoneSuccess;
		EventManager.EventShowHint += HandleEventShowHint;
		GameController.EventResetGame += HandleEventResetGame;
		GameController.EventStartGame += HandleEventStartGame;
	}

	void OnDestroy(){
		EventManager.EventGearShiftUp -= HandleEventGearShiftUp;
		EventManager.EventPickupCoin -= HandleEventPickupCoin;
		EventManager.EventLaneSwitched -= HandleEventLaneSwitched;
		EventManager.EventEcoZoneSuccess -= HandleEventEcoZoneSuccess;
		EventManager.EventShowHint -= HandleEventShowHint;
		GameController.EventResetGame -= HandleEventResetGame;
		GameController.EventStartGame -= HandleEventStartGame;
	}

	void HideHint(){
		isShowHint = false;
		StartCoroutine(FadeTo(0.0f, 1.0f));
	}

	/// <summary>
	/// Colors are reset first and isShowHint is set, so a FadeTo still running breaks out instead
	/// of hiding the new hint.
	/// </summary>
	void HandleEventShowHint(string hintKey){
		resetHintGroup();
		isShowHint = true;
		hintGroup.SetActive(true);
		labelHintText.text = TextManager.Get(hintKey);
		StartCoroutine(LerpTo(new Color32(0,0,0,200), 1.0f));
		timer = secVisible;
		AudioController.Play("ui_ok");
	}

	void HandleEventStartGame(){
		hintGroup.SetActive(!beginnerHintsPlayed);
	}

	void HandleEventEcoZoneSuccess ()
	{
		if(stepCount==4){
			stepCount ++;
		}
	}

	void HandleEventLaneSwitched ()
	{
		// A lane switch counts only once the player has gone at least 150 m.
		if(stepCount==3 && PlayerProfile.Instance.DistanceCurrent>=150){
			stepCount ++;
		}
	}

	void HandleEventPickupCoin (PickupCoin pcoin)
	{
		if(stepCount == 1){
			stepCount++;
		}
	}

	void HandleEventResetGame (){
		stepCount = 0;
		actualStep = 0;
		beginnerHintsPlayed = bool.Parse(CryptoPlayerPrefs.GetString("hints_played", "false"));
	}

	void HandleEventGearShiftUp (VehicleGearboxGear pgear)
	{
		if(stepCount==0){
			stepCount ++;
		}
	}

	public void Update(){
		if(isShowHint){
			timer -= Time.deltaTime;
			// HideHint clears isShowHint, so the countdown stops and fires only once per hint.
			if(timer <= 0){
				HideHint();
			}
		}
		if(!beginnerHintsPlayed && GameController.Instance.State == GameState.Running){
			if (stepCount == 0 && actualStep == 0) {
				HandleEventShowHint("hint_1");
				actualStep = 1;
			} else if(stepCount == 1 && actualStep == 1){
				HandleEventShowHint("hint_2");
				actualStep = 2;
			} else if((PlayerProfile.Instance.DistanceCurrent == 70 && actualStep < 3) || (stepCount == 2 && actualStep == 2)){
				HandleEventShowHint("hint_3");
				actualStep = 3;
				stepCount = 3;
			}

			// Setting stepCount to 3 here lets the lane-switch handler raise it to 4, which then
			// opens hint_5.
			if(PlayerProfile.Instance.DistanceCurrent == 150 && actualStep == 3){
				HandleEventShowHint("hint_4");
				actualStep = 4;
				stepCount = 3;

			} else if((PlayerProfile.Instance.DistanceCurrent == 215 && actualStep < 5) || (stepCount == 4 && actualStep == 4)){
				HandleEventShowHint("hint_5");
				actualStep = 5;
			}

			if(PlayerProfile.Instance.DistanceCurrent == 300 && actualStep == 5){
				HandleEventShowHint("hint_6");
				stepCount = 6;
				actualStep = 6;
			}

			// Completion needs hint_6 to have set stepCount to 6 and the distance to equal exactly
			// 375.
			if( stepCount == 6 && PlayerProfile.Instance.DistanceCurrent == 375){
				beginnerHintsPlayed = true;
				HideHint();
				CryptoPlayerPrefs.SetString("hints_played", "true");
				AudioController.Play("ui_start");
			}
		}
	}

	/// <summary>
	/// Moves the background color toward the target by a Time.deltaTime fraction each frame for
	/// aTime seconds, so it eases in and may stop short of the exact color.
	/// </summary>
	IEnumerator LerpTo(Color32 color, float aTime){
		float t = 0.0f;
		while(t < 1.0f){
			spriteHintBackground.color = Color.Lerp(spriteHintBackground.color, color, Time.deltaTime);
			yield return null;
			t += Time.deltaTime /aTime;
		}
	}

	/// <summary>
	/// Fades background and label alpha from the current value to aValue over aTime seconds, in
	/// white. A new hint shown meanwhile stops the fade and restores full alpha; otherwise the
	/// group is deactivated at the end.
	/// </summary>
	IEnumerator FadeTo(float aValue, float aTime){
		float alpha = spriteHintBackground.alpha;
		float t = 0.0f;
		while(t < 1.0f){
			Color newColor = new Color(1.0f, 1.0f, 1.0f, Mathf.Lerp(alpha, aValue, t));
			spriteHintBackground.color = newColor;
			labelHintText.color = newColor;
			if(isShowHint){
				break;
			}
			yield return null;
			t += Time.deltaTime /aTime;
		}
		if(isShowHint){
			resetHintGroup();
		}else{
			hintGroup.SetActive(false);
		}
	}

	private void resetHintGroup(){
		spriteHintBackground.alpha = 1f;
		labelHintText.alpha = 1f;
		spriteHintBackground.color = Tools.COLOR_GREEN;
	}
}
