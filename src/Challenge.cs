/*
 * Base component for a track challenge. Init stores the type, the street element and the eco zone,
 * subscribes to that zone's state changes, then calls OnInit. Subclasses place their assets in
 * OnInit and react to zone results in the handler override.
 */
using UnityEngine;

public class Challenge : MonoBehaviour  {

	// the type for this challenge
	protected ChallengeType type;

	// the street element where the challenge belongs to
	protected StreetElement streetElement;

	// the EcoZone on this challenge (if any)
	protected EcoZoneStatic ecoZone;

    public virtual void ReturnToPool() {}
  
    #region Unity Event Methods

	public virtual void Awake() {
        
	}

    #endregion

    #region Event Handlers

    protected virtual void HandleEventSetEcoZoneState(EcoZoneStatic pecoZone, EcoZoneState pecoZoneState) {}

    #endregion

    #region Init

    public virtual void Init(ChallengeType ptype, StreetElement pstreet, EcoZoneStatic pecoZone) {
		type = ptype;
		streetElement = pstreet;
		ecoZone = pecoZone;

		// Every later state change of this zone reaches the subclass's handler override; ecoZone
		// is dereferenced here, so a null zone throws before OnInit runs.
		ecoZone.EventSetEcoZoneState += HandleEventSetEcoZoneState;

		OnInit ();
	}

	// called only from the base init
	protected virtual void OnInit() {
        
	}

    #endregion
}
