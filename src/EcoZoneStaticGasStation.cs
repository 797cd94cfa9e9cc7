/*
 * Static zone that starts refueling when it becomes Active and moves to Success when refueling
 * ends while it is still Active; every other state change raises refuel done.
 */
using UnityEngine;

public class EcoZoneStaticGasStation : EcoZoneStatic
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
