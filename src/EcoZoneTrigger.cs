/*
 * Connects a trigger collider to an EcoZone and sets a fixed state on entry, while something stays
 * inside, or on exit. Entry and exit triggers destroy their GameObject after firing, so each fires
 * once; stay triggers fire every physics step and are kept.
 */
using UnityEngine;

public class EcoZoneTrigger : MonoBehaviour
{
	public EcoZoneTriggerType triggerType;
	public EcoZone ecoZone;
	public EcoZoneState setState;

	public virtual void Awake () {
		gameObject.layer = LayerMask.NameToLayer( "Eco Zone" );
	}
	
	public virtual void Start () {
		
	}
	
	public virtual void Init (EcoZone pecoZone, EcoZoneTriggerType ptriggerType, EcoZoneState psetState) {
		Collider col = GetComponent<Collider>();
		
		if (col == null) {
			Debug.LogError( "EcoZone Trigger needs a collider!" );
		}
		
		// A trigger collider reports overlaps without blocking movement.
		col.isTrigger = true;
		
		ecoZone = pecoZone;
		triggerType = ptriggerType;
		setState = psetState;
	}

	public virtual void Update () {
		
	}
	
	protected virtual void SetState (bool pdestroy) {
		ecoZone.SetState( setState );
		
		if (pdestroy) {
			// This destroys the whole GameObject that the trigger sits on.
			Destroy( gameObject );
		}
	}
	
	public void OnTriggerEnter (Collider pother) {
		if (triggerType == EcoZoneTriggerType.OnEnter) {
			SetState( true );
		}
	}

	public void OnTriggerStay (Collider pother) {
		if (triggerType == EcoZoneTriggerType.OnStay) {
			SetState( false );
		}
	}
	
	public void OnTriggerExit (Collider pother) {
		if (triggerType == EcoZoneTriggerType.OnExit) {
			SetState( true );
		}
	}
}
