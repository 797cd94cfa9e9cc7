/*
 * Base for collectible objects: puts them on the Pickup layer at Awake and offers empty
 * overridable hooks.
 */
using UnityEngine;

public class Pickup : MonoBehaviour 
{

	// Use this for initialization
	public virtual void Awake () 
	{
        gameObject.layer = LayerMask.NameToLayer("Pickup");
	}

    public virtual void Start()
    {
    }
	public virtual void OnPickup()
    {
    }
    public virtual void Update()
    {
    }
}
