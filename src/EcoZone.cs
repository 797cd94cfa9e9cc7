/*
 * Runs a zone's state machine and tints its material. SetState ignores a repeat of the current
 * state and any change once the zone is Inactive, then calls the overridable OnSetState, where
 * subclasses add their checks after calling the base. Success and Failure raise their events and
 * then move straight on to Inactive, so neither state lasts. Update eases the current color toward
 * targetColor every frame and writes it to the material.
 */
using UnityEngine;

public class EcoZone : MonoBehaviour
{
	protected EcoZoneMesh ecoZoneMesh;
	
	public bool autoInit = false;
	public bool leaveOnFailure = false;
	public EcoZoneState state;
	public Color color = Color.white;
	public Color targetColor = Color.white;
	protected Material mat;
	protected string matColorPropertyName = string.Empty;
	
	public EcoZoneState State {
		get { return state; }
		set {
			SetState( value );
		}
	}
		
	public void SetState (EcoZoneState pstate) {
		// Inactive is final: nothing moves the zone out of it.
		if (state == EcoZoneState.Inactive) {
			return;
		}
		
		if (state == pstate) {
			return;
		}
		
		state = pstate;
		
		OnSetState();
	}
	
	protected virtual void OnSetState () {
		if (state == EcoZoneState.Idle) {
			SetColor( Color.grey );
		}
		
		if (state == EcoZoneState.Active) {
			EventManager.Call_EventEcoZoneBegin();
		}
		
		if (state == EcoZoneState.Success) {
			SetColor( Color.white );
			// Both outcome targets have zero alpha, and Update moves the color from white toward
			// them.
			SetTargetColor( new Color32( 255, 255, 255, 0 ) );
			EventManager.Call_EventEcoZoneSuccess();
			SetState( EcoZoneState.Inactive );
		}
		
		if (state == EcoZoneState.Failure) {
			SetColor( Color.white );
			SetTargetColor( new Color32( 255, 0, 0, 0 ) );
			EventManager.Call_EventEcoZoneFailure();
			SetState( EcoZoneState.Inactive );
		}
	}
	
	/// <summary>
	/// With autoInit set, the parameterless Init runs in Awake, before Start sets Idle.
	/// </summary>
	public virtual void Awake () {
		if (autoInit) {
			Init ();
		}
	}
	
	public virtual void Start () {
		SetState( EcoZoneState.Idle );
	}
	
	public virtual void Init () {
		
	}
		
	public virtual void Init (Material pmaterial, string pmaterialColorPropertyName) {
		mat = pmaterial;
		matColorPropertyName = pmaterialColorPropertyName;
	}
		
	public virtual void OnDestroy () {
		
	}


	protected void SetColor (Color pcolor) {
		SetColor( matColorPropertyName, pcolor );
	}
	
	protected void SetColor (string pproperty, Color pcolor) {
		if (mat == null) {
			return;
		}
		
		// Each of these early returns leaves both the color field and the material unchanged.
		if (pproperty == string.Empty) {
			return;
		}
		
		if (!mat.HasProperty( pproperty )) {
			return;
		}
		
		color = pcolor;
		mat.SetColor( pproperty, pcolor );
		ecoZoneMesh.MeshRenderer.material = mat;
	}
	
	protected void SetTargetColor (Color pcolor) {
		targetColor = pcolor;
	}
	
	public virtual void Update () {
		// With a lerp factor of 12×deltaTime, at 60 frames per second each frame closes a fifth of
		// the remaining gap.
		color = Color.Lerp( color, targetColor, 12.0f*Time.deltaTime );
		SetColor( color );
	}
}
