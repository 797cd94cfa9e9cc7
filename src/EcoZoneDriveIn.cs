using UnityEngine;

public class EcoZoneDriveIn : EcoZone
{
	protected override void OnSetState ()
	{
		base.OnSetState();
		
		// On evaluation, lifting off the throttle succeeds. Otherwise the zone goes back to Active,
		// without announcing the zone again, and is evaluated again on the next Evaluate, so it never
		// fails here.
		if (state == EcoZoneState.Evaluate) {
			bool throttleDown = GameController.Instance.playerVehicle.ThrottleDown;
			
			if (!throttleDown) {
				SetState( EcoZoneState.Success );
			} else {
				state = EcoZoneState.Active;
			}
		}
	}
}
