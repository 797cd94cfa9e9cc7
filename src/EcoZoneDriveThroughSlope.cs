/*
 * Drive-through zone on an EcoZoneMesh that, unlike EcoZoneDriveThrough, only penalises throttle
 * while the engine reports no optimal rpm. Init wires an entry trigger to Active and an exit
 * trigger to Evaluate. While the zone is Active, Update runs a 0.3 s grace timer, and if the timer
 * never runs out, the exit evaluation decides the outcome.
 */
using UnityEngine;

public class EcoZoneDriveThroughSlope : EcoZone
{
	private float t_critical = 0.3f;
	
	public void Init (EcoZoneMesh pmesh) {
		base.Init( pmesh.Mat, "_Color" );
		
		ecoZoneMesh = pmesh;
		
		Tools.NewGameObject( "Trigger", pmesh.transform ).AddComponent<EcoZoneTriggerDynamicMesh>().Init( this, pmesh, EcoZoneTriggerType.OnEnter, EcoZoneState.Active );
		Tools.NewGameObject( "Trigger", pmesh.transform ).AddComponent<EcoZoneTriggerDynamicMesh>().Init( this, pmesh, EcoZoneTriggerType.OnExit, EcoZoneState.Evaluate );
	}
	
	protected override void OnSetState ()
	{
		base.OnSetState();
		
		if (state == EcoZoneState.Active) {
			ecoZoneMesh.DynamicLength = false;
		}
		
		if (state == EcoZoneState.Evaluate) {
			bool throttleDown = GameController.Instance.playerVehicle.ThrottleDown;
			bool optimalRpm = GameController.Instance.playerVehicle.Engine.HasOptimalRpm();
			
			// Throttle at optimal rpm counts as success, and so does no throttle at all.
			if (throttleDown && !optimalRpm) {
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
			bool optimalRpm = GameController.Instance.playerVehicle.Engine.HasOptimalRpm();
			
			if (throttleDown && !optimalRpm) {
				t_critical = Mathf.MoveTowards( t_critical, 0.0f, 1.0f*Time.deltaTime );
				SetTargetColor( Color.red );
				if (t_critical == 0.0f) {
					SetState( EcoZoneState.Failure );
				}
			} else {
				// Any frame without the failing condition restores the full 0.3 s, so only
				// unbroken stretches count.
				t_critical = 0.3f;
				SetTargetColor( Color.green );
			}
		}
	}
}
