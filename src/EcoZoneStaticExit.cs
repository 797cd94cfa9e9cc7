/*
 * Element that sets its zone to Success when something enters its trigger.
 */
using UnityEngine;

public class EcoZoneStaticExit : EcoZoneStaticElement
{	
	public override void OnTriggerEnter (Collider pother) {
		base.OnTriggerEnter( pother );
		
		
		ecoZone.SetState( EcoZoneState.Success );
	}
}
