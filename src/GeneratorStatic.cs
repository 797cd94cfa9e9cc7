using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the track piece by piece from the pools: a street, its terrain and its content. Stages are
/// runs of pieces in one scenery that open and close with transition terrains; the track is kept a
/// few pieces long around the player.
/// </summary>
public class GeneratorStatic : MonoBehaviour
{
    #region Singleton
    private static GeneratorStatic instance;
    public static GeneratorStatic Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<GeneratorStatic>();
            }
            return instance;
        }
    }
    #endregion

    // pieces kept behind the player's piece, and pieces from the player's piece on
    private const int PIECES_BEHIND = 1;
    private const int PIECES_AHEAD = 6;
    // pieces at the start of a fresh track that get no content
    private const int PIECES_FREE = 3;
    // every fourth stage is a gas station
    private const int GAS_STATION_STAGES = 4;

    private List<StreetElement> streetElements = new List<StreetElement>();
    // the stage of each street element
    private List<int> stages = new List<int>();

    private int stage;
    private int planStage;
    private SceneryType planScenery;
    private List<StreetType> planStreets = new List<StreetType>();
    private List<TerrainType> planTerrains = new List<TerrainType>();
    // heading of the planned road in degrees from +z: -90, 0 or 90, so the road never turns back
    private int heading;
    private int piecesLaid;
    private Vector3 endPosition;
    private Quaternion endRotation;

    public List<StreetElement> StreetElements {
        get { return streetElements; }
    }

    /// <summary>
    /// The stage of the player's piece.
    /// </summary>
    public int Stage {
        get { return stage; }
    }

    #region Unity Event Methods
    void Awake()
    {
        GameController.EventResetGame += HandleEventResetGame;
        GameController.EventStartGame += HandleEventStartGame;
    }

    void OnDestroy()
    {
        GameController.EventResetGame -= HandleEventResetGame;
        GameController.EventStartGame -= HandleEventStartGame;
    }
    #endregion

    #region Event Handlers
    private void HandleEventResetGame()
    {
        while (streetElements.Count > 0)
        {
            RemoveFirstStreetElement();
        }

        planStreets.Clear();
        planTerrains.Clear();
        planStage = -1;
        stage = 0;
        heading = 0;
        piecesLaid = 0;
        endPosition = Vector3.zero;
        endRotation = Quaternion.identity;

        ExtendTrack(false, true);
    }

    private void HandleEventStartGame()
    {
        GameController.Instance.playerVehicle.TrackFollower.Init(streetElements[0]);
    }
    #endregion

    #region Track
    public StreetElement GetNextStreetElement(StreetElement pstreet)
    {
        int index = streetElements.IndexOf(pstreet);

        if (index < 0 || index + 1 >= streetElements.Count)
            return null;

        return streetElements[index + 1];
    }

    /// <summary>
    /// premovePassed gives back the pieces behind the player's piece; pcontent puts coins, zones and
    /// challenges on the new pieces.
    /// </summary>
    public void ExtendTrack(bool premovePassed, bool pcontent)
    {
        int index = streetElements.IndexOf(GameController.Instance.playerVehicle.TrackFollower.CurrentStreetElement);

        if (premovePassed)
        {
            while (index > PIECES_BEHIND)
            {
                RemoveFirstStreetElement();
                index--;
            }
        }

        if (index >= 0)
            stage = stages[index];

        while (streetElements.Count - Mathf.Max(index, 0) < PIECES_AHEAD)
        {
            AddStreetElement(pcontent);
        }
    }

    /// <summary>
    /// The challenge goes back first, while its asset is still active and gets its pool message.
    /// </summary>
    private void RemoveFirstStreetElement()
    {
        TrackElementStatic track = streetElements[0].TrackElement;

        if (track.challenge != null)
        {
            track.challenge.ReturnToPool();
            Destroy(track.challenge.gameObject);
            track.challenge = null;
        }

        track.RemoveFromScene();

        streetElements.RemoveAt(0);
        stages.RemoveAt(0);
    }

    private void AddStreetElement(bool pcontent)
    {
        if (planStreets.Count == 0)
            PlanStage();

        StreetType streetType = planStreets[0];
        TerrainType terrainType = planTerrains[0];
        planStreets.RemoveAt(0);
        planTerrains.RemoveAt(0);

        StreetElementStatic street = ObjectPoolManager.Instance.Get("street" + GetStreetKey(streetType), endPosition, endRotation, transform).GetComponent<StreetElementStatic>();
        TerrainElementStatic terrain = ObjectPoolManager.Instance.Get(GetTerrainKey(streetType, terrainType), endPosition, endRotation, transform).GetComponent<TerrainElementStatic>();

        terrain.Select();
        foreach (Renderer ren in street.GetComponentsInChildren<Renderer>(true))
        {
            ren.enabled = !terrain.hideStreetElement;
        }

        TrackElementStatic track = street.TrackElement;
        track.scenery = planScenery;
        track.streetElement = street;
        track.streetElementStatic = street;
        track.terrainElementStatic = terrain;
        track.streetType = streetType;
        track.terrainType = terrainType;

        streetElements.Add(street);
        stages.Add(planStage);

        endPosition = street.GetBezierPoint(1);
        endRotation = GetRotation(street, 1);

        if (pcontent && piecesLaid >= PIECES_FREE)
            AddContent(street, track);

        piecesLaid++;
    }

    private string GetStreetKey(StreetType pstreet)
    {
        // _10_Slope_Up -> _2x10_slope_up
        return "_2x" + pstreet.ToString().Substring(1).ToLower();
    }

    private string GetTerrainKey(StreetType pstreet, TerrainType pterrain)
    {
        string key = "terrain_" + planScenery.ToString().ToLower() + GetStreetKey(pstreet);

        if (pterrain != TerrainType.Undefined)
            key += "_" + pterrain.ToString().ToLower();

        return key;
    }

    private bool HasTerrain(StreetType pstreet, TerrainType pterrain)
    {
        return ObjectPoolManager.Instance.objectPools.ContainsKey(GetTerrainKey(pstreet, pterrain));
    }

    private Quaternion GetRotation(StreetElement pstreet, float pt)
    {
        Vector3 direction = pstreet.Bezier.GetDirection(pt);
        direction.y = 0;
        return Quaternion.LookRotation(direction);
    }

    private Vector3 GetLanePoint(StreetElement pstreet, float pt, float plane)
    {
        return pstreet.GetBezierPoint(pt) + GetRotation(pstreet, pt) * Vector3.right * plane;
    }
    #endregion

    #region Planning
    private void PlanStage()
    {
        // the bridge pools hold two of each piece, so a bridge stage never follows another
        bool afterBridge = planScenery == SceneryType.Bridge;
        planStage++;
        SceneController.Instance.SetRandomScenery(planStage);
        planScenery = SceneController.Instance.Scenery;

        if (planStage % GAS_STATION_STAGES == GAS_STATION_STAGES - 1)
        {
            planScenery = SceneryType.GasStation;
        }
        else if (planStage > 0 && Random.Range(0, 5) == 0 && !afterBridge)
        {
            planScenery = SceneryType.Bridge;
        }

        StreetType transition = planScenery == SceneryType.Bridge ? StreetType._40 : StreetType._20;

        Plan(transition, TerrainType.Transition_In);

        if (planScenery == SceneryType.GasStation || planScenery == SceneryType.Bridge)
        {
            Plan(StreetType._40, TerrainType.Undefined);
        }
        else
        {
            // the start is a plain road
            if (planStage == 0)
            {
                Plan(StreetType._40, TerrainType.Undefined);
                Plan(StreetType._20, TerrainType.Undefined);
            }

            for (int i = Random.Range(3, 6); i > 0; i--)
            {
                PlanBlock();
            }
        }

        Plan(transition, TerrainType.Transition_Out);
    }

    /// <summary>
    /// A turn, a hill, an intersection, a railway or a straight; a kind with no terrain in the
    /// scenery becomes a straight.
    /// </summary>
    private void PlanBlock()
    {
        int block = Random.Range(0, 8);

        if (block == 0)
        {
            bool left = heading > 0 || (heading == 0 && Random.Range(0, 2) == 0);
            StreetType turn;
            if (Random.Range(0, 2) == 0)
                turn = left ? StreetType._20_90_Left : StreetType._20_90_Right;
            else
                turn = left ? StreetType._30_90_Left : StreetType._30_90_Right;

            if (HasTerrain(turn, TerrainType.Undefined))
            {
                Plan(turn, TerrainType.Undefined);
                heading += left ? -90 : 90;
                return;
            }
        }
        else if (block == 1)
        {
            StreetType[] hill = { StreetType._10_Slope_Up_Transition, StreetType._10_Slope_Up, StreetType._10_Slope_Down, StreetType._10_Slope_Down_Transition };

            if (System.Array.TrueForAll(hill, s => HasTerrain(s, TerrainType.Undefined)))
            {
                foreach (StreetType s in hill)
                {
                    Plan(s, TerrainType.Undefined);
                }
                return;
            }
        }
        else if (block == 2 && HasTerrain(StreetType._40, TerrainType.Intersection))
        {
            Plan(StreetType._40, TerrainType.Intersection);
            return;
        }
        else if (block == 3 && HasTerrain(StreetType._10, TerrainType.Railway))
        {
            Plan(StreetType._10, TerrainType.Railway);
            return;
        }

        Plan(block == 4 ? StreetType._10 : (block == 5 ? StreetType._20 : StreetType._40), TerrainType.Undefined);
    }

    private void Plan(StreetType pstreet, TerrainType pterrain)
    {
        planStreets.Add(pstreet);
        planTerrains.Add(pterrain);
    }
    #endregion

    #region Content
    private void AddContent(StreetElementStatic pstreet, TrackElementStatic ptrack)
    {
        if (ptrack.terrainType == TerrainType.Intersection)
        {
            ptrack.challenge = ChallengeController.CreateChallenge(ChallengeType.Intersection, pstreet);
        }
        else if (ptrack.terrainType == TerrainType.Railway)
        {
            ptrack.challenge = ChallengeController.CreateChallenge(ChallengeType.RailroadCrossing, pstreet);
        }
        else if (ptrack.scenery == SceneryType.GasStation && ptrack.terrainType == TerrainType.Undefined)
        {
            CreateEcoZoneStatic(pstreet, 0.2f, 0.8f, "eco_zone_static_gas_station");
        }
        else if (ptrack.streetType == StreetType._10_Slope_Up)
        {
            ptrack.ecoZone = CreateEcoZoneMesh(pstreet, 0.0f, 1.0f, true);
        }
        else
        {
            bool plain = ptrack.terrainType == TerrainType.Undefined && (ptrack.streetType == StreetType._20 || ptrack.streetType == StreetType._40);
            int content = Random.Range(0, 6);

            // 32 m, longer than the 0.3 s of throttle a static zone allows at top speed
            if (plain && content == 0 && ptrack.streetType == StreetType._40)
                CreateEcoZoneStatic(pstreet, 0.1f, 0.9f, "eco_zone_static");
            else if (plain && content == 1)
                ptrack.ecoZone = CreateEcoZoneMesh(pstreet, 0.4f, 0.9f, false);
            else if (content < 4)
                AddCoins(pstreet, ptrack);
        }
    }

    /// <summary>
    /// A row of five coins in one lane, and now and then a power-up in the other.
    /// </summary>
    private void AddCoins(StreetElement pstreet, TrackElementStatic ptrack)
    {
        float lane = Random.Range(0, 2) == 0 ? -1f : 1f;

        for (int i = 0; i < 5; i++)
        {
            PickupCoin coin = ObjectPoolManager.Instance.Get("pickup_coin", GetLanePoint(pstreet, 0.2f + 0.15f * i, lane), Quaternion.identity, transform).GetComponent<PickupCoin>();
            coin.SetState(CoinState.Idle);
            ptrack.AddCoin(coin);
        }

        if (Random.Range(0, 5) == 0)
        {
            ptrack.AddPowerUp(ObjectPoolManager.Instance.Get("power_up", GetLanePoint(pstreet, 0.5f, -lane), Quaternion.identity, pstreet.transform));
        }
    }

    /// <summary>
    /// A drive-through zone drawn on the street; on a plain street its start follows the car's speed.
    /// </summary>
    private EcoZone CreateEcoZoneMesh(StreetElement pstreet, float pstartTime, float pendTime, bool pslope)
    {
        EcoZoneMesh mesh = Tools.NewGameObject("EcoZone Mesh", pstreet.transform).AddComponent<EcoZoneMesh>();
        mesh.Init(pstreet, pstartTime, pendTime, !pslope);
        mesh.Generate();

        if (pslope)
        {
            EcoZoneDriveThroughSlope slope = mesh.gameObject.AddComponent<EcoZoneDriveThroughSlope>();
            slope.Init(mesh);
            return slope;
        }

        EcoZoneDriveThroughGeneric generic = mesh.gameObject.AddComponent<EcoZoneDriveThroughGeneric>();
        generic.Init(mesh);
        return generic;
    }

    /// <summary>
    /// The zone from the pool that pprefabKey names, with an entrance marker at the curve point
    /// pstartTime and an exit marker at pendTime as its children; the street's track element holds
    /// it.
    /// </summary>
    public EcoZoneStatic CreateEcoZoneStatic(StreetElement pstreet, float pstartTime, float pendTime, string pprefabKey)
    {
        Vector3 start = pstreet.GetBezierPoint(pstartTime);
        Quaternion startRotation = GetRotation(pstreet, pstartTime);

        EcoZoneStatic ecoZone = ObjectPoolManager.Instance.Get(pprefabKey, start, startRotation, transform).GetComponent<EcoZoneStatic>();

        ObjectPoolManager.Instance.Get("eco_zone_entrance", start, startRotation, ecoZone.transform).GetComponent<EcoZoneStaticEntrance>().Init(ecoZone);
        ObjectPoolManager.Instance.Get("eco_zone_exit", pstreet.GetBezierPoint(pendTime), GetRotation(pstreet, pendTime), ecoZone.transform).GetComponent<EcoZoneStaticExit>().Init(ecoZone);

        pstreet.TrackElement.ecoZoneStatic = ecoZone;
        return ecoZone;
    }
    #endregion
}
