using UnityEngine;

public class PickupCoin : Pickup
{
    #region outspec

    public Collider col;
    public ParticleSystem particleSys;
    #endregion

    #region variables
    private int coinValue = 1;
    private ParticleSystem.EmissionModule emitter;
    private PickupCoinModel model;
    private GameObject modelInstance;
    #endregion

    public int CoinValue
    {
        get { return coinValue; }
    }


    public override void Awake()
    {
        base.Awake();

        emitter = particleSys.emission;
        // The collider stays off until SetState(Idle), so a coin cannot be collected before it has
        // a model.
        col.enabled = false;

        EventManager.EventMultiplyCoins += HandleEventMultiplyCoins;
        GameController.EventResetGame += HandleEventResetGame;
    }

    void OnDestroy()
    {
        EventManager.EventMultiplyCoins -= HandleEventMultiplyCoins;
        GameController.EventResetGame -= HandleEventResetGame;
    }

    /// <summary>
    /// Idle takes a fresh model from the pool each time; a second Idle without a pool return would
    /// leave the first model attached. While every model is in use the coin stays without one and
    /// cannot be collected.
    /// </summary>
    public void SetState(CoinState pstate)
    {
        switch (pstate)
        {
            case CoinState.Undefined:
                col.enabled = false;
                break;
            case CoinState.Idle:
                GameObject _model = ObjectPoolManager.Instance.Get("pickup_coin_model", transform.position, Quaternion.Euler(Vector3.zero), transform);
                col.enabled = _model != null;
                if (_model == null)
                    break;
                model = _model.GetComponent<PickupCoinModel>();
                model.animator.Play("idle");
                break;
            default:
                break;
        }
    }

    public override void Update()
    {
        base.Update();
        // The coin turns to face the main camera every frame.
        transform.LookAt(Camera.main.transform);
    }

    /// <summary>
    /// The collider is turned off before the event and the pool return, so the same coin cannot be
    /// picked twice.
    /// </summary>
    public override void OnPickup()
    {
        base.OnPickup();

        SetState(CoinState.Undefined);
        EventManager.Call_EventPickupCoin(this);
        ObjectPoolManager.Instance.Return(gameObject);
    }

    #region Internal Events
    /// <summary>
    /// The particle effect is on only while the coin multiplier is above 1.
    /// </summary>
    public void HandleEventMultiplyCoins(int multiplier)
    {
        if (multiplier > 1)
        {
            emitter.enabled = true;
        }
        else
        {
            emitter.enabled = false;
        }
    }

    public void HandleEventResetGame()
    {
        emitter.enabled = false;
    }

    /// <summary>
    /// Detaches the model from SetState(Idle) first, if there is one, so it goes back to the pool
    /// on its own.
    /// </summary>
    public void OnPoolReturn()
    {
        if (model == null)
            return;
        model.transform.parent = null;
        ObjectPoolManager.Instance.Return(model.gameObject);
        model = null;
    }
    #endregion
}
