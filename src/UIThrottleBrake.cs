/*
 * Turns one slider into a combined throttle and brake pedal for the player vehicle, and drives the
 * gear-shift buttons and hint sprites. While the game is running, each frame it scales the shift
 * buttons toward their start size or zero and picks hints from rpm and gear. It then maps slider
 * travel above or below a resting value onto throttle or brake, raising pedal events on
 * transitions. Press and release callbacks track whether the slider is held; when it is not held,
 * it eases back to rest and both pedals are zeroed.
 */
using UnityEngine;

public class UIThrottleBrake : MonoBehaviour 
{
		public UISlider slider;
		bool pedalDown;


		public UIButton buttonShiftUp;
		public UIButton buttonShiftDown;
		public UISprite spriteSliderHint;
		public UISprite spriteSliderThrottleHint;
		public UISprite spriteSliderBrakeHint;
		public UISprite spriteShiftUpHint;
		public UISprite spriteShiftDownHint;
		Vector3 buttonShiftUpScale;
		Vector3 buttonShiftDownScale;
		Vector3 startButtonShiftUpScale;
		Vector3 startButtonShiftDownScale;
		PlayerVehicle vehicle;

		float sliderValueLast;
		/// <summary>
		/// This is the resting slider value; within sliderDeadZone of it there is neither throttle
		/// nor brake, so throttle starts above 0.485 and brake below 0.325.
		/// </summary>
		float sliderDefaultValue = 0.405f;
		float sliderDeadZone = 0.08f;
		/// <summary>
		/// Marks that a pedal-down event should be raised the next frame the slider is past a
		/// threshold; it is cleared once raised, so the event fires once per press or change of
		/// side.
		/// </summary>
		bool callEvents = true;

		void Awake() 
		{
		}

		void Start()
		{
			vehicle = GameController.Instance.playerVehicle;
			// Start scales are kept so the buttons can be hidden by scaling to zero and later
			// restored.
			startButtonShiftUpScale = buttonShiftUp.transform.localScale;
			startButtonShiftDownScale = buttonShiftDown.transform.localScale;
			buttonShiftUpScale = startButtonShiftUpScale;
			buttonShiftDownScale = startButtonShiftDownScale;
		}

		public void OnPress()
		{
			pedalDown = true;
			callEvents = true;
		}

		public void OnRelease()
		{
			pedalDown = false;
			// Releasing always reports both pedals up.
			EventManager.Call_EventThrottleDown(false);
			EventManager.Call_EventBrakeDown(false);
		}

		public void _ShiftUp()
		{
			GameController.Instance.playerVehicle.Gearbox.ShiftUp(false);
		}

		public void _ShiftDown()
		{
			GameController.Instance.playerVehicle.Gearbox.ShiftDown(false);
		}

		void Update () 
		{
		
				if(GameController.Instance.State == GameState.Running)
				{

						// A stopped vehicle hides both shift buttons.
						if(GameController.Instance.playerVehicle.Speed == 0)
						{
								buttonShiftUpScale = Vector3.zero;
								buttonShiftDownScale = Vector3.zero;
						}
						else
						{

								if(GameController.Instance.playerVehicle.Gearbox.IsGearMax() == false)
								{
										buttonShiftUpScale = startButtonShiftUpScale;
								}
								else
								{
										buttonShiftUpScale = Vector3.zero;
								}

								if(GameController.Instance.playerVehicle.Gearbox.IsGearMin() == false)
								{
										buttonShiftDownScale = startButtonShiftDownScale;
								}
								else
								{
										buttonShiftDownScale = Vector3.zero;
								}
						}

						// The scale eases rather than jumps; 10 times deltaTime closes about a
						// sixth of the gap per frame at 60 fps.
						buttonShiftUp.transform.localScale = Vector3.Lerp(buttonShiftUp.transform.localScale, buttonShiftUpScale, 10f * Time.deltaTime);
						buttonShiftDown.transform.localScale = Vector3.Lerp(buttonShiftDown.transform.localScale, buttonShiftDownScale, 10f * Time.deltaTime);

						NGUITools.SetActiveSelf(spriteSliderBrakeHint.gameObject, false);
						// Green means rpm is in the optimal range to shift up; the next branch
						// shows red when rpm is above that range and a higher gear exists.
						if(GameController.Instance.playerVehicle.Engine.HasOptimalRpm() && GameController.Instance.playerVehicle.Gearbox.IsGearMax() == false)
						{
								spriteShiftUpHint.color = Tools.COLOR_GREEN;
								NGUITools.SetActiveSelf(spriteShiftUpHint.gameObject, true);
						}
						else
						if(GameController.Instance.playerVehicle.Engine.RpmFactor > GameController.Instance.playerVehicle.Engine.RpmFactorOptimalMax && 
							GameController.Instance.playerVehicle.Gearbox.IsGearMax() == false)
						{
								spriteShiftUpHint.color = Tools.COLOR_RED;
								NGUITools.SetActiveSelf(spriteShiftUpHint.gameObject, true);
						}
						else
						{
								NGUITools.SetActiveSelf(spriteShiftUpHint.gameObject, false);
						}
						
						//shift down hint
						if(GameController.Instance.playerVehicle.Engine.RpmFactor < GameController.Instance.playerVehicle.Engine.RpmFactorOptimalMin && 
							GameController.Instance.playerVehicle.Gearbox.IsGearMin() == false)
						{
								spriteShiftDownHint.color = Tools.COLOR_GREEN;
								NGUITools.SetActiveSelf(spriteShiftDownHint.gameObject, true);
						}
						else
						{
								NGUITools.SetActiveSelf(spriteShiftDownHint.gameObject, false);
						}

						//sliderHint, standing with running engine asks to drag the slider to accelerate
						if(GameController.Instance.playerVehicle.Engine.State == VehicleEngineState.Running && 
							GameController.Instance.playerVehicle.Speed == 0)
						{
								spriteSliderThrottleHint.color = Tools.COLOR_GREEN;
								NGUITools.SetActiveSelf(spriteSliderThrottleHint.gameObject, true);
								NGUITools.SetActiveSelf(spriteSliderBrakeHint.gameObject, false);
								NGUITools.SetActiveSelf(spriteSliderHint.gameObject, false);
						}
						else
						//sliderHint, getting too fast max Gear
						if(GameController.Instance.playerVehicle.Engine.State == VehicleEngineState.Running && 
							GameController.Instance.playerVehicle.Pedals.ThrottleDown &&
							GameController.Instance.playerVehicle.Gearbox.IsGearMax() && 
							GameController.Instance.playerVehicle.Engine.RpmFactor > GameController.Instance.playerVehicle.Engine.RpmFactorOptimalMax)
						{
								// Red warns that throttle is held in top gear with rpm above the
								// optimal range.
								spriteSliderHint.color = Tools.COLOR_RED;
								NGUITools.SetActiveSelf(spriteSliderHint.gameObject, true);
						}
						else
						{
								NGUITools.SetActiveSelf(spriteSliderThrottleHint.gameObject, false);
								NGUITools.SetActiveSelf(spriteSliderBrakeHint.gameObject, false);
								NGUITools.SetActiveSelf(spriteSliderHint.gameObject, false);
						}
		
						if(slider.value > sliderDefaultValue+sliderDeadZone)
						{
								// Maps the range above rest onto 0 to 1: slider 1 gives 1 / 0.595
								// * 0.595 = 1, and 0.6 gives about 0.33.
								GameController.Instance.playerVehicle.ThrottlePosition = 1f/(1f-sliderDefaultValue) * (slider.value-sliderDefaultValue);
								GameController.Instance.playerVehicle.BrakePosition = 0;

								/// change to throttle down
								if(sliderValueLast<sliderDefaultValue)
										callEvents = true;

								// The throttle event fires on the first frame past the threshold
								// after a press, or after coming over from the brake side.
								if(callEvents)
								{
										callEvents = false;
										EventManager.Call_EventThrottleDown(true);
										EventManager.Call_EventBrakeDown(false);
								}
						}
						else
						{
								// Called every frame that is not past the throttle threshold,
								// including inside the dead zone, where the throttle is let go.
								GameController.Instance.playerVehicle.ThrottlePosition = 0f;
								EventManager.Call_EventThrottleDown(false);
						}

						if(slider.value < sliderDefaultValue-sliderDeadZone)
						{
								GameController.Instance.playerVehicle.ThrottlePosition = 0f;
								// Maps the range below rest onto 0 to 1: slider 0 gives 1 / 0.405
								// * 0.405 = 1, and 0.2 gives about 0.51.
								GameController.Instance.playerVehicle.BrakePosition = 1f/sliderDefaultValue * (slider.value-sliderDefaultValue) * -1;

								/// change to brake down
								if(sliderValueLast>sliderDefaultValue)
										callEvents = true;

								if(callEvents)
								{
										callEvents = false;
										EventManager.Call_EventBrakeDown(true);
								}
						}
						else
						{
								GameController.Instance.playerVehicle.BrakePosition = 0f;
						}

						// Recorded before the release easing below moves the slider.
						sliderValueLast = slider.value;

						/// reset if not Pressed
						if(pedalDown == false)
						{
								// When the slider is not held, these zeros override the mapping
								// above, and the slider slides back toward rest.
								GameController.Instance.playerVehicle.ThrottlePosition = 0;
								GameController.Instance.playerVehicle.BrakePosition = 0;
								slider.value = Mathf.Lerp(slider.value, sliderDefaultValue, 10f * Time.deltaTime);
						}
				}
		}

}
