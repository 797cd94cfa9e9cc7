/*
 * Pooled marker piece of an EcoZoneStatic whose model sinks 0.35 units and whose color follows the
 * throttle and the zone's state. Init subscribes it to the zone's state event, and OnPoolReturn
 * resets it and unsubscribes. Because of this, Init has to be called after each take from the pool
 * and before Update, which reads the zone. A trigger entry presses the piece once by disabling its
 * collider.
 */
using UnityEngine;

public class EcoZoneStaticElement : MonoBehaviour, IFastPoolItemExt
{
	protected EcoZoneStatic ecoZone;
	
	public GameObject model;
	protected Transform modelTransform;
	public Renderer ren;
	public Material mat;
	public Collider col;
	protected bool pressed;
	
	protected Vector3 modelStartPosition = Vector3.zero;
	protected Vector3 modelTargetPosition = Vector3.zero;

    public int FastPoolID { get; set; }
	
	public bool Pressed
	{
		get { return pressed; }
	}
	
	protected void SetPressed (bool ppressed) {
		pressed = ppressed;
	}
	
	public virtual void Awake () {
		modelTransform = model.transform;
		modelStartPosition = model.transform.localPosition;
		// Each element gets its own copy of the material, so color changes stay on this element.
		mat = new Material( mat );
		ren.material = mat;
	}  
	
	public virtual void Start () {
		
	}
	
	public void Init (EcoZoneStatic pecoZone) {
		ecoZone = pecoZone;
		ecoZone.EventSetEcoZoneState += HandleEventSetEcoZoneState;
	}
    
    public virtual void OnPoolGet()
    {
    }

    public virtual void OnPoolReturn()
    {
		pressed = false;
		mat.color = Color.green;
		modelTargetPosition = modelStartPosition;
		col.enabled = true;
		ecoZone.EventSetEcoZoneState -= HandleEventSetEcoZoneState;
		ecoZone = null;
	    
    }

	/// <summary>
	/// Active raises and unpresses the piece; Success and Failure press it, lower it and turn off
	/// its collider, and differ only in color.
	/// </summary>
	protected virtual void HandleEventSetEcoZoneState (EcoZoneStatic pecoZone, EcoZoneState pecoZoneState)
	{
		if (pecoZoneState == EcoZoneState.Active) {
			pressed = false;
			modelTargetPosition = modelStartPosition;
			mat.color = ecoZone.colorGreen;
		}
		if (pecoZoneState == EcoZoneState.Success) {
			pressed = true;
			modelTargetPosition = modelStartPosition + new Vector3(0.0f, -0.35f, 0.0f);
			mat.color = ecoZone.colorWhite;
			col.enabled = false;
		}
		if (pecoZoneState == EcoZoneState.Failure) {
			pressed = true;
			modelTargetPosition = modelStartPosition + new Vector3(0.0f, -0.35f, 0.0f);
			mat.color = ecoZone.colorBlack;
			col.enabled = false;
		}
	}
	
	public virtual void Update () {
		if (!pressed) {
			if (GameController.Instance.playerVehicle.ThrottleDown) {
				mat.color = ecoZone.colorRed;
				modelTargetPosition = modelStartPosition;
			} else {
				mat.color = ecoZone.colorGreen;
				// Releasing the throttle lowers the piece only while the zone is still Idle.
				if (ecoZone.State == EcoZoneState.Idle) {
					modelTargetPosition = modelStartPosition + new Vector3(0.0f, -0.35f, 0.0f);
				}
			}
		}
		// At 10×deltaTime and 60 frames per second, each frame covers a sixth of the remaining
		// distance.
		model.transform.localPosition = Vector3.Lerp(model.transform.localPosition, modelTargetPosition, 10.0f*Time.deltaTime);
	}
	
	public virtual void OnTriggerEnter (Collider pother) {
		col.enabled = false;
		pressed = true;
		mat.color = Color.white;
		modelTargetPosition = modelStartPosition + new Vector3(0.0f, -0.35f, 0.0f);
	}
}
