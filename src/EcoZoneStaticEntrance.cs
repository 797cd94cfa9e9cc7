/*
 * Element that sets its zone Active when something enters its trigger.
 */
using UnityEngine;

public class EcoZoneStaticEntrance : EcoZoneStaticElement
{	
	public override void OnTriggerEnter (Collider pother) {
		base.OnTriggerEnter( pother );
		
		
		ecoZone.SetState( EcoZoneState.Active );
	}
}
