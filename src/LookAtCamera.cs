using UnityEngine;

public class LookAtCamera : MonoBehaviour
{

    // Transform to rotate
    private Transform t;

    // Transform from the camera to rotate towards
    private Transform target;
    
    /// <summary>
    /// Use this for initialization
    /// </summary>
	void Start ()
    {

        // Set transform variables
        t = transform;
        // Needs CameraController to exist before this Start runs.
        target = CameraController.Instance.cam.transform;
        
	}
	
	/// <summary>
    /// Update is called once per frame
    /// </summary>
	void Update ()
    {
        
        // Faces away from the camera along the camera-to-object direction, so forward points away
        // from the viewer.
        transform.rotation = Quaternion.LookRotation(t.position - target.position);

    }
}
