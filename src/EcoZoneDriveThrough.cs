/*
 * Zone that fails if the throttle is held while passing through it and succeeds if the throttle is
 * released when the zone is evaluated.
 */
using UnityEngine;

public class EcoZoneDriveThrough : EcoZone
{
	/// <summary>
	/// Grace time in seconds, drained at 1 per second while the throttle is held, so 0.3 s of
	/// unbroken throttle fails the zone.
	/// </summary>
	private float t_critical = 0.3f;
	
	protected override void OnSetState ()
	{
		base.OnSetState();
		
		if (state == EcoZoneState.Evaluate) {
			bool throttleDown = GameController.Instance.playerVehicle.ThrottleDown;
			
			if (throttleDown) {
				SetState( EcoZoneState.Failure );
			} else {
				SetState( EcoZoneState.Success );
			}
		}
	}
	
	public override void Update ()
	{
		base.Update();
		
		if (state == EcoZoneState.Active) {
			bool throttleDown = GameController.Instance.playerVehicle.ThrottleDown;
			
			if (throttleDown) {
				t_critical = Mathf.MoveTowards( t_critical, 0.0f, 1.0f*Time.deltaTime );
				SetTargetColor( Color.red );
				// MoveTowards lands exactly on 0, so this equality test is reached.
				if (t_critical == 0.0f) {
					SetState( EcoZoneState.Failure );
				}
			} else {
				t_critical = 0.3f;
				SetTargetColor( Color.green );
			}
		}
	}
}
