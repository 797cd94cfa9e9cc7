using UnityEngine;

public class CameraController : MonoBehaviour {

    #region Singleton
    private static CameraController instance;

    public static CameraController Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<CameraController>();
            }
            return instance;
        }
    }
    #endregion

    public Camera cam;

    // behind and above the car, in the car's heading
    public Vector3 offset = new Vector3(0f, 3f, -7f);

    private Transform target;

    void Awake() {
        if (cam == null) {
            cam = Camera.main;
        }
    }

    void Start() {
        ReverseSelection();
    }

    // back to the player vehicle, which the car selection may have changed
    public void ReverseSelection() {
        target = GameController.Instance.playerVehicle.transform;
    }

    void LateUpdate() {
        Quaternion heading = Quaternion.Euler(0f, target.rotation.eulerAngles.y, 0f);
        cam.transform.position = target.position + heading * offset;
        cam.transform.LookAt(target.position + Vector3.up);
    }
}
