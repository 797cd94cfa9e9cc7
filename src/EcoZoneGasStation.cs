/*
 * Drive-through zone that starts refueling when it is entered and succeeds when refueling ends.
 * Every state other than Active raises refuel done, and the handler only acts on an Active zone.
 */
using UnityEngine;

public class EcoZoneGasStation : EcoZoneDriveThroughGeneric
{
	public override void Awake ()
	{
		base.Awake();
		
		EventManager.EventRefuelDone += HandleEventRefuelDone;
	}
	
	public override void OnDestroy ()
	{
		base.OnDestroy();
		
		EventManager.EventRefuelDone -= HandleEventRefuelDone;
	}
	
	private void HandleEventRefuelDone ()
	{
		if (state == EcoZoneState.Active) {
			SetState( EcoZoneState.Success );
		}
	}
	
	protected override void OnSetState ()
	{
		base.OnSetState();
		
		if (state == EcoZoneState.Active) {
			EventManager.Call_EventRefuel();
		} else {
			EventManager.Call_EventRefuelDone();
		}
	}

}
