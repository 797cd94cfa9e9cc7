/*
 * Crossing asset that runs the barrier and train cycle. OnSetActive chooses the next activation
 * through SetActive. OnSetActiveCoroutine then either blinks the lights, closes the barrier,
 * enables the obstacles and spawns a train, or stops spawning, opens the barrier, clears the
 * obstacles and turns off the lights. Spawned locomotive and wagon objects come from the pool, are
 * listed in trainElements, move forward each frame and go back to the pool after wagonLifespan.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RailroadCrossing : ChallengeAsset {

    public Transform barrier, spawnReference;
    public TrafficObstacle trafficObstacle;
    public PlayerObstacle playerObstacle;
    private Coroutine spawnTrainCoroutine = null;
    private float barrierSpeed = 4f;
    /// <summary>
    /// Open is -70 degrees around local z and closed is zero rotation; the target starts closed.
    /// </summary>
    private Vector3 barrierRotationOpen = new Vector3(0f, 0f, -70f);
    private Vector3 barrierRotationClosed = Vector3.zero;
    private Vector3 barrierTargetRotation = Vector3.zero;
    public List<GameObject> signalLights = new List<GameObject>();
    private List<GameObject> trainElements = new List<GameObject>();
    private float trainSpeed = 20f;
    /// <summary>
    /// Seconds a train element lives before it is pooled; at trainSpeed 20 it travels 20 × 2.5 = 50
    /// units.
    /// </summary>
    float wagonLifespan = 2.5f;

    /// <summary>
    /// Each light is flipped from its own state, and activation starts them opposite (light 0 on,
    /// light 1 off), so they keep alternating.
    /// </summary>
    private void SetSignalLightsBlinking() {
        signalLights[0].SetActive(!signalLights[0].activeInHierarchy);
        signalLights[1].SetActive(!signalLights[1].activeInHierarchy);
    }

    /// <summary>
    /// When active it calls SetActive(false, 5f), otherwise SetActive(true, 4f).
    /// </summary>
    protected override void OnSetActive() {
        base.OnSetActive();
        if (isActive) {
            SetActive(false, 5f);
        } else {
            SetActive(true, 4f);
        }
    }

    public override void OnPoolReturn() {
        base.OnPoolReturn();
        // Returns every train element still listed and empties the list, so a reused crossing
        // starts without a train.
        foreach (GameObject trainElement in trainElements) {
            ObjectPoolManager.Instance.Return(trainElement);
        }
        trainElements.Clear();
    }

    public override void SetSuccess() {
        base.SetSuccess();
        // Stops the blinking and turns both lights off at once, without the delays of the
        // deactivation sequence.
        CancelInvoke("SetSignalLightsBlinking");
        signalLights[0].SetActive(false);
        signalLights[1].SetActive(false);
    }

    protected override IEnumerator OnSetActiveCoroutine() {

        if (isActive) {
            signalLights[0].SetActive(true);
            signalLights[1].SetActive(false);
            InvokeRepeating("SetSignalLightsBlinking", 0, 0.3f);
            // The lights blink for one second before the barrier closes and the obstacles switch
            // on.
            yield return new WaitForSeconds(1f);
            barrierTargetRotation = barrierRotationClosed;
            trafficObstacle.SetActive(true);
            playerObstacle.SetActive(true);
            // StartCoroutine fails on an inactive GameObject, so spawning is skipped if the object
            // was disabled during the wait.
            if (gameObject.activeSelf) {
                spawnTrainCoroutine = StartCoroutine(SpawnTrain());
            }

        } else {

            // Stopping the spawner first lets the wagons already placed finish their lifespan. The
            // barrier opens 1.5 s later, and the lights go out 0.5 s after that.
            if (spawnTrainCoroutine != null) {
                StopCoroutine(spawnTrainCoroutine);
            }
            yield return new WaitForSeconds(1.5f);
            barrierTargetRotation = barrierRotationOpen;
            trafficObstacle.SetActive(false);
            playerObstacle.SetActive(false);
            yield return new WaitForSeconds(.5f);
            CancelInvoke("SetSignalLightsBlinking");
            signalLights[0].SetActive(false);
            signalLights[1].SetActive(false);
        }
    }

    IEnumerator SpawnTrain() {
        GameObject trainElement = null;

        if (ObjectPoolManager.Instance.Get("railroad_locomotive", out trainElement, spawnReference.position,
                spawnReference.rotation, transform)) {
            trainElements.Add(trainElement);
            StartCoroutine(DespawnTrainElement(trainElement));
        }

        // First wagon timing: 0.14 + 0.345 = 0.485 s after the locomotive, then one every 0.345 s,
        // which at speed 20 spaces them 6.9 units apart.
        yield return new WaitForSeconds(.14f);

        while (isEnabled && isActive) {
            yield return new WaitForSeconds(.345f);
            if (ObjectPoolManager.Instance.Get("railroad_wagon", out trainElement, spawnReference.position,
                    spawnReference.rotation, transform)) {
                trainElements.Add(trainElement);
                StartCoroutine(DespawnTrainElement(trainElement));
            }
        }
    }

    IEnumerator DespawnTrainElement(GameObject ptrainElement) {
        yield return new WaitForSeconds(wagonLifespan);

        // Removing the element here stops Update from moving an object that is already back in the
        // pool.
        ObjectPoolManager.Instance.Return(ptrainElement);
        trainElements.Remove(ptrainElement);
    }

    /// <summary>
    /// Lerp with a factor of barrierSpeed × deltaTime (about 0.067 at 60 fps) covers that fraction
    /// of the remaining angle each frame, so the barrier moves fast at first and slows as it nears
    /// its target.
    /// </summary>
    public override void Update() {
        base.Update();

        //translate train 
        foreach (GameObject trainElement in trainElements) {
            // Moves each element along its own forward axis, which it took from spawnReference's
            // rotation.
            trainElement.transform.Translate(Vector3.forward * trainSpeed * Time.deltaTime, Space.Self);
        }

        //set barrier rotation
        barrier.localRotation = Quaternion.Lerp(barrier.localRotation, Quaternion.Euler(barrierTargetRotation),
            barrierSpeed * Time.deltaTime);
    }
}
