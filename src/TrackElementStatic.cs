/*
 * Records what was placed on a pooled track piece, so that RemoveFromScene can send all of it back
 * to the object pools. Coins and a power-up are attached as they are spawned, and OnPoolGet clears
 * those references when the piece is reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackElementStatic : MonoBehaviour
{
    #region Inspector Null
    public SceneryType scenery;
    public StreetElement streetElement;
    public StreetType streetType;
    public TerrainType terrainType;
    #endregion
    #region Static Elements
    public StreetElementStatic streetElementStatic;
    public TerrainElementStatic terrainElementStatic;
    public EcoZone ecoZone;
    public Challenge challenge;
    public EcoZoneStatic ecoZoneStatic;
    #endregion

    private bool hasCoins;
    private List<PickupCoin> coins = new List<PickupCoin>();
    private GameObject objPowerUp;

    /// <summary>
    /// hasCoins lets pieces that never got a coin skip the list work on each pickup event.
    /// </summary>
    public void AddCoin(PickupCoin pcoin)
    {
        hasCoins = true;
        coins.Add(pcoin);
    }

    public void AddPowerUp(GameObject pPowerUp)
    {
        objPowerUp = pPowerUp;
    }

    public void RemoveFromScene()
    {
        ObjectPoolManager.Instance.Return(streetElementStatic.gameObject);
        ObjectPoolManager.Instance.Return(terrainElementStatic.gameObject);

        if (ecoZoneStatic != null) ecoZoneStatic.ReturnToPool();
        if (challenge != null) challenge.ReturnToPool();

        foreach (PickupCoin coin in coins)
        {
            ObjectPoolManager.Instance.Return(coin.gameObject);
        }

        // A power-up picked up went back to its pool and may belong to another piece by now.
        if (objPowerUp && objPowerUp.transform.parent == transform)
        {
            ObjectPoolManager.Instance.Return(objPowerUp);
        }
    }

    #region Lifecycle
    void Awake()
    {
        EventManager.EventPickupCoin += HandleEventPickupCoin;
    }

    void OnDestroy()
    {
        EventManager.EventPickupCoin -= HandleEventPickupCoin;
    }

    /// <summary>
    /// Clears state left from the last use of this pooled piece.
    /// </summary>
    void OnPoolGet()
    {
        // The street and terrain element fields are not cleared here.
        ecoZone = null;
        challenge = null;
        ecoZoneStatic = null;
        objPowerUp = null;

        hasCoins = false;
        coins.Clear();
    }
    #endregion

    #region Internal Events
    /// <summary>
    /// Every piece receives every pickup event. Removing the coin keeps RemoveFromScene from
    /// returning a coin that OnPickup has already returned, and removing a coin that is not in the
    /// list does nothing.
    /// </summary>
    void HandleEventPickupCoin(PickupCoin pcoin)
    {
        if (hasCoins)
        {
            coins.Remove(pcoin);
        }
    }
    #endregion
}
