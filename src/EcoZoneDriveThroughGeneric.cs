/*
 * Drive-through zone laid on an EcoZoneMesh, with one trigger that activates it on entry and one
 * that evaluates it on exit.
 */
using UnityEngine;

public class EcoZoneDriveThroughGeneric : EcoZoneDriveThrough
{	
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
			// Once the zone is entered, the mesh stops rescaling its start with speed.
			ecoZoneMesh.DynamicLength = false;
		}
	}
}
