/*
 * Trigger whose box collider is refitted every frame to span the mesh's current start and end
 * curve times, so it follows a strip whose start moves with speed.
 */
using UnityEngine;

public class EcoZoneTriggerDynamicMesh : EcoZoneTrigger
{
	private EcoZoneMesh mesh;
	private BoxCollider col;
	
	public override void Awake () {
		base.Awake();
		
		// AddComponent runs Awake at once, so this collider already exists when the base Init
		// looks it up.
		col = gameObject.AddComponent<BoxCollider>();
		col.isTrigger = true;
	}
	
	public void Init (EcoZone pecoZone, EcoZoneMesh pmesh, EcoZoneTriggerType ptriggerType, EcoZoneState psetState) {
		base.Init( pecoZone, ptriggerType, psetState );
		
		mesh = pmesh;
	}
	
	public override void Update () {
		base.Update();
		
		Vector3 posStart = BezierUtils.GetPoint( mesh.StartTime, mesh.Bezier );
		Vector3 posEnd = BezierUtils.GetPoint( mesh.EndTime, mesh.Bezier );
		Vector3 posCenter = BezierUtils.GetPoint( mesh.StartTime + ((mesh.EndTime - mesh.StartTime)/2.0f), mesh.Bezier );
		
		Vector3 direction = posStart - posEnd;
		
		// LookRotation needs a nonzero vector, so when the ends coincide the box keeps its last
		// fit.
		if (direction == Vector3.zero) {
			return;
		}
		
		transform.position = posCenter;
		transform.rotation = Quaternion.LookRotation( direction );
		
		col.size = new Vector3( 20.0f, 20.0f, Vector3.Distance( posStart, posEnd ) );
	}
}
