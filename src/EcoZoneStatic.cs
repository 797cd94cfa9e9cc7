using UnityEngine;

/// <summary>
/// A pooled zone between an entrance and an exit marker (its children). While it is Active,
/// holding the throttle for 0.3 s fails it.
/// </summary>
public class EcoZoneStatic : EcoZone
{
	public delegate void EhdlEcoZoneState (EcoZoneStatic pecoZone, EcoZoneState pecoZoneState);
	public event EhdlEcoZoneState EventSetEcoZoneState;

	public Color colorGreen = Color.green;
	public Color colorRed = Color.red;
	public Color colorWhite = Color.white;
	public Color colorBlack = Color.black;

	private float t_critical = 0.3f;

	/// <summary>
	/// Raised before the base turns Success and Failure into Inactive, so listeners get each state
	/// in order.
	/// </summary>
	protected override void OnSetState ()
	{
		if (EventSetEcoZoneState != null) {
			EventSetEcoZoneState( this, state );
		}

		base.OnSetState();
	}

	public override void Update ()
	{
		base.Update();

		if (state == EcoZoneState.Active) {
			if (GameController.Instance.playerVehicle.ThrottleDown) {
				t_critical = Mathf.MoveTowards( t_critical, 0.0f, 1.0f*Time.deltaTime );
				if (t_critical == 0.0f) {
					SetState( EcoZoneState.Failure );
				}
			} else {
				t_critical = 0.3f;
			}
		}
	}

	/// <summary>
	/// Gives the markers and the zone back and leaves it Idle with no listeners. A gas station
	/// given back while refuelling ends the refuelling through SetState.
	/// </summary>
	public void ReturnToPool () {
		foreach (EcoZoneStaticElement element in GetComponentsInChildren<EcoZoneStaticElement>( true )) {
			ObjectPoolManager.Instance.Return( element.gameObject );
		}

		EventSetEcoZoneState = null;
		SetState( EcoZoneState.Idle );
		state = EcoZoneState.Idle;
		t_critical = 0.3f;

		ObjectPoolManager.Instance.Return( gameObject );
	}
}
