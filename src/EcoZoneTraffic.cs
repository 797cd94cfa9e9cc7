/*
 * Drive-in zone whose parameterless Init tints the Tint property of _mat and re-evaluates the zone
 * while a collider stays inside.
 */
using UnityEngine;

public class EcoZoneTraffic : EcoZoneDriveIn
{
	public Material _mat;
	
	public override void Awake ()
	{
		base.Awake();
	}
	
	public override void Init ()
	{
		base.Init( _mat, "Tint" );
	
		gameObject.AddComponent<EcoZoneTrigger>().Init( this, EcoZoneTriggerType.OnStay, EcoZoneState.Evaluate );
		
	}
}
