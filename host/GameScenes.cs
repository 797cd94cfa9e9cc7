// Part of the start: what the engine's scene and prefab files would hold. Scene 0 holds LoadLevelOne,
// scene 1 the game; the prefab templates sit under the Resources paths the game loads. Art is a
// blank placeholder. What the editor's Reset callbacks set up is done by calling them here.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Everything is reached through Register: the helpers build GameObjects in code, and each prefab
/// is a factory lambda handed to Engine.CreatePrefab under the path the game loads. Scene 1's
/// objects are created only when BuildGame runs.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// Each name is used twice: as a folder and, lowercased, inside the file name. "Forest" gives
    /// paths such as "Terrains/Forest/terrain_forest_2x10".
    /// </summary>
    private static readonly string[] sceneries = { "Forest", "Country", "Village" };

    public static void Register()
    {
        // Collision layers are set before anything is registered. Scenes are registered last, so
        // both scenes can rely on the layer matrix and on every prefab path.
        SetUpLayers();
        RegisterPrefabs();
        // Scene 0 is a single object carrying LoadLevelOne. Scene 1 is built by BuildGame.
        Engine.RegisterScene(0, () => new GameObject("LoadLevelOne").AddComponent<LoadLevelOne>());
        Engine.RegisterScene(1, BuildGame);
    }

    #region Helpers

    /// <summary>
    /// LayerMask.NameToLayer returns -1 when no layer has that name, so every layer named in this
    /// class must exist in the project's layer settings.
    /// </summary>
    private static int Layer(string pname) { return LayerMask.NameToLayer(pname); }

    private static Material Art(string ppath) { return Resources.Load<Material>(ppath); }

    private static GameObject Obj(string pname, Transform pparent, Vector3 plocalPosition)
    {
        GameObject go = new GameObject(pname);
        go.transform.parent = pparent;
        go.transform.localPosition = plocalPosition;
        return go;
    }

    /// <summary>
    /// Same as the three-argument overload, with the object placed at its parent's origin.
    /// </summary>
    private static GameObject Obj(string pname, Transform pparent) { return Obj(pname, pparent, Vector3.zero); }

    private static BoxCollider Box(GameObject pgo, Vector3 pcenter, Vector3 psize, bool ptrigger)
    {
        // Reuses the object's BoxCollider if it has one, otherwise adds one. Center, size and
        // trigger flag are then overwritten either way, so a second call reconfigures the collider
        // instead of adding another.
        BoxCollider box = pgo.GetComponent<BoxCollider>() ?? pgo.AddComponent<BoxCollider>();
        box.center = pcenter;
        box.size = psize;
        box.isTrigger = ptrigger;
        return box;
    }

    private static MeshRenderer Model(GameObject pgo, params Material[] pmaterials)
    {
        MeshRenderer renderer = pgo.AddComponent<MeshRenderer>();
        // Material order matters. For a chassis, the paint comes first and the glass second, so
        // each material slot lines up with the mesh's submeshes.
        renderer.sharedMaterials = pmaterials;
        return renderer;
    }

    private static UILabel Label(string pname, Transform pparent, string ptext)
    {
        UILabel label = Obj(pname, pparent).AddComponent<UILabel>();
        label.text = ptext;
        return label;
    }

    private static UILabel Translated(string pname, Transform pparent, string pkey)
    {
        // The label starts with empty text. What it shows is left to the translate component and
        // its key.
        UILabel label = Label(pname, pparent, string.Empty);
        UILabelTranslate translate = label.gameObject.AddComponent<UILabelTranslate>();
        translate.key = pkey;
        // The key is assigned before Reset is broadcast, so every component's Reset on this object
        // already sees it. SendMessage reaches all components on the object, the UILabel included.
        label.gameObject.SendMessage("Reset");
        return label;
    }

    private static UISprite Sprite(string pname, Transform pparent)
    {
        UISprite sprite = Obj(pname, pparent).AddComponent<UISprite>();
        // The sprite name is the object name. Every button's child is called "Sprite", so all
        // buttons share the sprite name "Sprite".
        sprite.spriteName = pname;
        return sprite;
    }

    private static UIButton Button(string pname, Transform pparent, EventDelegate.Callback ponClick)
    {
        UIButton button = Obj(pname, pparent).AddComponent<UIButton>();
        Sprite("Sprite", button.transform);
        // A null callback is allowed. Such buttons get their click behaviour attached afterwards
        // by the caller, as the language buttons and the tutorial close button do.
        if (ponClick != null)
            button.onClick.Add(new EventDelegate(ponClick));
        return button;
    }

    private static T UIScreen<T>(string pname, Transform pparent) where T : UIBase
    {
        GameObject go = Obj(pname, pparent);
        T ui = go.AddComponent<T>();
        // The panel sits on the same object as the screen component, and its reference is stored
        // on the component itself.
        ui.panel = go.AddComponent<UIPanel>();
        return ui;
    }

    #endregion

    #region Physics settings

    private static void SetUpLayers()
    {
        // The first loop switches off collisions between every pair of these seven layers,
        // including each layer with itself. The following lines then re-enable only the wanted
        // pairs. Swapping the order would leave everything ignored.
        string[] layers = { "Default", "Ground", "Player", "Player Obstacle", "Pickup", "Traffic", "Eco Zone" };
        foreach (string a in layers)
        {
            foreach (string b in layers)
                Physics.IgnoreLayerCollision(Layer(a), Layer(b), true);
        }
        // After this, Player collides with obstacles, pickups, traffic and eco zones, and Traffic
        // collides with Traffic. Default and Ground collide with none of the seven layers.
        foreach (string other in new[] { "Player Obstacle", "Pickup", "Traffic", "Eco Zone" })
            Physics.IgnoreLayerCollision(Layer("Player"), Layer(other), false);
        Physics.IgnoreLayerCollision(Layer("Traffic"), Layer("Traffic"), false);
    }

    #endregion

    #region Prefabs

    private static void RegisterPrefabs()
    {
        // The three shared materials are registered under their own resource paths.
        foreach (string path in new[] { "EcoZone", "Street", "Ground" })
            Engine.RegisterResource(path, Art(path));
        // Runs from 1 to 9 inclusive, giving nine image/key texture pairs. This matches the nine
        // tutorial step sprites built in BuildUI.
        for (int i = 1; i <= 9; i++)
        {
            Engine.RegisterResource("Tutorial/Bild" + i, Resources.Load<Texture2D>("Tutorial/Bild" + i));
            Engine.RegisterResource("Tutorial/BildKey" + i, Resources.Load<Texture2D>("Tutorial/BildKey" + i));
        }

        // The arguments are turn radius, length and rise. Straight pieces use a radius of 0. Slope
        // pieces climb 1 or 2 units over 10 (transition and full slope), or fall by the same
        // amounts when the rise is negative.
        Street("street_2x10", 0f, 10f, 0f);
        Street("street_2x20", 0f, 20f, 0f);
        Street("street_2x40", 0f, 40f, 0f);
        Street("street_2x10_slope_up_transition", 0f, 10f, 1f);
        Street("street_2x10_slope_up", 0f, 10f, 2f);
        Street("street_2x10_slope_down_transition", 0f, 10f, -1f);
        Street("street_2x10_slope_down", 0f, 10f, -2f);
        // Curves pass their radius as both turn and length, so a quarter turn ends at (±radius, 0,
        // radius).
        Street("street_2x20_90_left", -20f, 20f, 0f);
        Street("street_2x20_90_right", 20f, 20f, 0f);
        Street("street_2x30_90_left", -30f, 30f, 0f);
        Street("street_2x30_90_right", 30f, 30f, 0f);

        // There are 13 kinds per scenery. Forest gets only these 13. Country and Village each get
        // two more below, for 15 each.
        List<string> kinds = new List<string> { "2x10", "2x20", "2x40", "2x30_90_left", "2x30_90_right", "2x20_transition_in", "2x20_transition_out",
            "2x40_intersection", "2x10_railway", "2x10_slope_up_transition", "2x10_slope_down_transition", "2x10_slope_up", "2x10_slope_down" };
        foreach (string scenery in sceneries)
        {
            foreach (string kind in kinds)
                Terrain("Terrains/" + scenery + "/terrain_" + scenery.ToLower() + "_" + kind, false);
            // Only the non-Forest sceneries get the 2x20 quarter-turn terrains. No Forest terrain
            // is registered for those two street pieces.
            if (scenery != "Forest")
            {
                Terrain("Terrains/" + scenery + "/terrain_" + scenery.ToLower() + "_2x20_90_left", false);
                Terrain("Terrains/" + scenery + "/terrain_" + scenery.ToLower() + "_2x20_90_right", false);
            }
        }
        // The gas-station and bridge terrains pass true, so they hide the street element and are
        // never rotated at random. Scenery terrains do the opposite.
        foreach (string path in new[] { "terrain_gas_station_2x20_transition_in_coop", "terrain_gas_station_2x20_transition_out_coop", "terrain_gas_station_2x40_coop" })
            Terrain("Terrains/Gas Station/" + path, true);
        foreach (string path in new[] { "Terrain Bridge 2x40", "Terrain Bridge 2x40 Transition In", "Terrain Bridge 2x40 Transition Out" })
            Terrain("Terrains/Bridge/" + path, true);

        EcoZonePrefabs();
        ChallengePrefabs();
        PickupPrefabs();
        // Each name produces its own prefab path under "Traffic Vehicles/". The name also picks
        // the vehicle's top speed and paint.
        foreach (string name in new[] { "Smart", "Van", "Sportscar", "Tractor", "Wagon" })
            TrafficVehicle(name);
        Engine.CreatePrefab("UI/UIHintLabel", () =>
        {
            // A null parent leaves the label at the scene root. The UIHintLabel added next points
            // back at this same label.
            UILabel label = Label("UIHintLabel", null, string.Empty);
            label.gameObject.AddComponent<UIHintLabel>().label = label;
            return label.gameObject;
        });
    }

    /// <summary>
    /// A street piece: its curve starts at the origin heading +z; pturn is the radius of a quarter
    /// turn (negative to the left), prise the height it climbs over its length.
    /// </summary>
    private static void Street(string pname, float pturn, float plength, float prise)
    {
        // The lambda captures the arguments, so each registered path builds its own piece whenever
        // the factory is invoked. Nothing is built at registration time.
        Engine.CreatePrefab("Streets/" + pname, () =>
        {
            GameObject go = new GameObject(pname);
            go.AddComponent<StreetElementStatic>();
            BezierCurve curve = go.AddComponent<BezierCurve>();
            go.AddComponent<TrackElementStatic>();
            GameObject ground = Obj("Ground", go.transform);
            // Only the Ground child goes on the Ground layer. The root and the model keep the
            // default layer.
            ground.layer = Layer("Ground");
            if (pturn != 0f)
            {
                // For a turn, the inner handles are pulled k units along the entry and exit
                // directions. For pturn = -20 and plength = 20: k = 11.046, and the points are
                // (0,0,0), (0,0,11.046), (-8.954,0,20) and (-20,0,20). Turns ignore prise.
                float k = 0.5523f * Mathf.Abs(pturn);
                curve.points = new[] { Vector3.zero, new Vector3(0f, 0f, k), new Vector3(pturn - Mathf.Sign(pturn) * k, 0f, plength), new Vector3(pturn, 0f, plength) };
                // The ground box covers the turn's bounding square with 7 units of margin on each
                // side. For radius -20 it is centred at (-10,-0.5,10) and measures 34×1×34. Its
                // top face sits at y = 0.
                Box(ground, new Vector3(pturn / 2f, -0.5f, plength / 2f), new Vector3(Mathf.Abs(pturn) + 14f, 1f, plength + 14f), false);
            }
            else
            {
                // For a straight or sloped piece, the rise happens between the middle handles, so
                // the ends are flat. For plength 10 and prise 2 the points are (0,0,0),
                // (0,0,3.33), (0,2,6.67) and (0,2,10).
                curve.points = new[] { Vector3.zero, new Vector3(0f, 0f, plength / 3f), new Vector3(0f, prise, plength * 2f / 3f), new Vector3(0f, prise, plength) };
                // The ground is moved to the midpoint of the slope and pitched so its forward axis
                // follows the climb. For rise 2 over 10 the angle is -atan2(2,10), about -11.3°,
                // and a negative x rotation tilts +z upward.
                ground.transform.localPosition = new Vector3(0f, prise / 2f, plength / 2f);
                ground.transform.localRotation = Quaternion.Euler(-Mathf.Atan2(prise, plength) * Mathf.Rad2Deg, 0f, 0f);
                // The box length is the slope length plus 0.5. For rise 2 over 10 that is √104 +
                // 0.5 ≈ 10.70. With rise 0 it is simply plength + 0.5, and the width is 14 in
                // every case.
                Box(ground, new Vector3(0f, -0.5f, 0f), new Vector3(14f, 1f, new Vector2(plength, prise).magnitude + 0.5f), false);
            }
            Model(Obj("Model", go.transform), Art("Street"));
            return go;
        });
    }

    private static void Terrain(string ppath, bool phideStreet)
    {
        Engine.CreatePrefab(ppath, () =>
        {
            // The object is named after the last path segment. A path with no '/' gives
            // LastIndexOf = -1, so Substring(0) keeps the whole string.
            GameObject go = new GameObject(ppath.Substring(ppath.LastIndexOf('/') + 1));
            TerrainElementStatic terrain = go.AddComponent<TerrainElementStatic>();
            terrain.hideStreetElement = phideStreet;
            // Random 180° rotation is always the opposite of hiding the street, so the two flags
            // are never both true.
            terrain.randomRotation180 = !phideStreet;
            Transform models = Obj("Models", go.transform).transform;
            Model(Obj("Model A", models), Art("Ground"));
            Model(Obj("Model B", models), Art("Ground"));
            // Reset runs only after the Models group and both models exist, so it sees the
            // finished hierarchy.
            terrain.Reset();
            return go;
        });
    }

    /// <summary>
    /// The two static eco-zone prefabs are bare objects carrying only their component. The entrance
    /// and exit markers share one builder.
    /// </summary>
    private static void EcoZonePrefabs()
    {
        Engine.CreatePrefab("EcoZone/EcoZone Static", () => { GameObject go = new GameObject("EcoZone Static"); go.AddComponent<EcoZoneStatic>(); return go; });
        Engine.CreatePrefab("EcoZone/EcoZone Static Gas Station", () => { GameObject go = new GameObject("EcoZone Static Gas Station"); go.AddComponent<EcoZoneStaticGasStation>(); return go; });
        Marker<EcoZoneStaticEntrance>("EcoZone Entrance");
        Marker<EcoZoneStaticExit>("EcoZone Exit");
        Engine.CreatePrefab("EcoZone/EcoZone Arrow", () => { GameObject go = new GameObject("EcoZone Arrow"); Model(go, Art("EcoZone/Arrow")); return go; });
    }

    /// <summary>
    /// Any EcoZoneStaticElement subtype can be built here. The subtype decides whether it is an
    /// entrance or an exit.
    /// </summary>
    private static void Marker<T>(string pname) where T : EcoZoneStaticElement
    {
        Engine.CreatePrefab("EcoZone/" + pname, () =>
        {
            GameObject go = new GameObject(pname);
            go.layer = Layer("Eco Zone");
            T marker = go.AddComponent<T>();
            marker.model = Obj("Model", go.transform);
            // The renderer and the mat field both come from the same marker material path.
            marker.ren = Model(marker.model, Art("EcoZone/Marker"));
            marker.mat = Art("EcoZone/Marker");
            // The 6×2×1 trigger is raised by 1, so it spans y 0 to 2 and sits on the road surface.
            // It is on the Eco Zone layer, which collides with Player.
            marker.col = Box(go, new Vector3(0f, 1f, 0f), new Vector3(6f, 2f, 1f), true);
            return go;
        });
    }

    private static void ChallengePrefabs()
    {
        foreach (string name in new[] { "Intersection 1L", "Intersection 2L", "Intersection 4L" })
        {
            // A C# foreach variable is fresh on each iteration, so each lambda keeps its own name
            // rather than the last one in the list.
            Engine.CreatePrefab("Challenges/Intersection/" + name, () =>
            {
                GameObject go = new GameObject(name);
                go.AddComponent<ChallengeAsset>();
                Model(Obj("Model", go.transform), Art("Challenges/Intersection"));
                return go;
            });
        }
        Engine.CreatePrefab("Challenges/Railroad/RailroadCrossing", () =>
        {
            GameObject go = new GameObject("RailroadCrossing");
            RailroadCrossing crossing = go.AddComponent<RailroadCrossing>();
            // The barrier starts rotated -70° about z, 3.5 units to the left of the road centre
            // and 4 units back.
            crossing.barrier = Obj("Barrier", go.transform, new Vector3(-3.5f, 1f, -4f)).transform;
            crossing.barrier.localRotation = Quaternion.Euler(0f, 0f, -70f);
            Model(crossing.barrier.gameObject, Art("Challenges/Barrier"));
            // The spawn point is 40 units to the left and turned 90° about y, so its forward axis
            // points along +x, across the road.
            crossing.spawnReference = Obj("SpawnPoint", go.transform, new Vector3(-40f, 0f, 0f)).transform;
            crossing.spawnReference.localRotation = Quaternion.Euler(0f, 90f, 0f);
            GameObject traffic = Obj("TrafficObstacle", go.transform, new Vector3(0f, 1f, -4f));
            crossing.trafficObstacle = traffic.AddComponent<TrafficObstacle>();
            // The challenge flag is set before Reset, so Reset sees it.
            crossing.trafficObstacle.isChallengeObstacle = true;
            Box(traffic, Vector3.zero, new Vector3(6f, 2f, 1f), true);
            // Both obstacles are reset while still active and only then hidden. They share the
            // same position and 6×2×1 trigger size, and they differ only in the component they
            // carry.
            crossing.trafficObstacle.Reset();
            crossing.trafficObstacle.SetActive(false);
            GameObject player = Obj("PlayerObstacle", go.transform, new Vector3(0f, 1f, -4f));
            crossing.playerObstacle = player.AddComponent<PlayerObstacle>();
            Box(player, Vector3.zero, new Vector3(6f, 2f, 1f), true);
            crossing.playerObstacle.Reset();
            crossing.playerObstacle.SetActive(false);
            foreach (string side in new[] { "Signal L", "Signal R" })
            {
                // The left signal sits at x = -4 and the right at x = +4. Both start inactive and
                // are collected in left, right order.
                GameObject light = Obj(side, go.transform, new Vector3(side == "Signal L" ? -4f : 4f, 3f, -4f));
                Model(light, Art("Challenges/Signal"));
                light.SetActive(false);
                crossing.signalLights.Add(light);
            }
            return go;
        });
        foreach (string name in new[] { "RailroadLocomotive", "RailroadWagon" })
        {
            Engine.CreatePrefab("Challenges/Railroad/" + name, () =>
            {
                GameObject go = new GameObject(name);
                Model(go, Art("Challenges/" + name));
                PlayerObstacle obstacle = go.AddComponent<PlayerObstacle>();
                // The trigger is centred at y 1.5 and is 3 high, so it spans y 0 to 3 over a 3×7
                // footprint.
                Box(go, new Vector3(0f, 1.5f, 0f), new Vector3(3f, 3f, 7f), true);
                obstacle.Reset();
                return go;
            });
        }
    }

    private static void PickupPrefabs()
    {
        Engine.CreatePrefab("Pickups/PickupCoin", () =>
        {
            GameObject go = new GameObject("PickupCoin");
            PickupCoin coin = go.AddComponent<PickupCoin>();
            // The collider reference is stored on the coin. The sparkle particle system lives on a
            // child object.
            coin.col = Box(go, new Vector3(0f, 1f, 0f), new Vector3(1.5f, 2f, 1.5f), true);
            coin.particleSys = Obj("Sparkle", go.transform).AddComponent<ParticleSystem>();
            return go;
        });
        Engine.CreatePrefab("Models/Coin", () =>
        {
            GameObject go = new GameObject("Coin");
            // The Animator is added on the same object and handed straight to the coin model
            // component.
            go.AddComponent<PickupCoinModel>().animator = go.AddComponent<Animator>();
            Model(go, Art("Models/Coin"));
            return go;
        });
        Engine.CreatePrefab("Pickups/PowerUp", () =>
        {
            GameObject go = new GameObject("PowerUp");
            // Setting a tag that is not defined in the project's tag list throws. This prefab
            // carries no script, only a tag, the Pickup layer, a model and a 2×2×2 trigger.
            go.tag = "PowerUp";
            go.layer = Layer("Pickup");
            Model(go, Art("Pickups/PowerUp"));
            Box(go, new Vector3(0f, 1f, 0f), new Vector3(2f, 2f, 2f), true);
            return go;
        });
    }

    private static void TrafficVehicle(string pname)
    {
        Engine.CreatePrefab("Traffic Vehicles/" + pname, () =>
        {
            GameObject go = new GameObject(pname);
            TrafficVehicle vehicle = go.AddComponent<TrafficVehicle>();
            TrackFollowerTraffic follower = go.AddComponent<TrackFollowerTraffic>();
            // Top speed follows the name: Tractor 6, Sportscar 14, Van 9. Every other name,
            // meaning Smart and Wagon here, gets 11.
            follower.topSpeed = pname == "Tractor" ? 6f : pname == "Sportscar" ? 14f : pname == "Van" ? 9f : 11f;
            go.AddComponent<VehiclePhysics>();
            // Only the tractor never changes lane.
            vehicle.changesLane = pname != "Tractor";
            vehicle.wheelSpeed = 100f;
            // The front sensor spans z 2.0 to 4.5, just ahead of the 3.8-long body, which ends at
            // z 1.9. The side sensors sit at x ±2, clear of the 1.6-wide body, and each runs 6
            // units long.
            Sensor(go, "Front", TrafficVehicleColliderType.Front, new Vector3(0f, 0.75f, 3.25f), new Vector3(1.2f, 1f, 2.5f));
            Sensor(go, "Left", TrafficVehicleColliderType.Left, new Vector3(-2f, 0.75f, 0f), new Vector3(1f, 1f, 6f));
            Sensor(go, "Right", TrafficVehicleColliderType.Right, new Vector3(2f, 0.75f, 0f), new Vector3(1f, 1f, 6f));
            // Two triggers of identical size share one position: one for traffic, one for the
            // player. Each is a separate child so it can carry its own component.
            GameObject obstacle = Obj("Obstacle", go.transform, new Vector3(0f, 0.75f, 0f));
            Box(obstacle, Vector3.zero, new Vector3(1.6f, 1.4f, 3.8f), true);
            obstacle.AddComponent<TrafficObstacle>().Reset();
            GameObject playerObstacle = Obj("PlayerObstacle", go.transform, new Vector3(0f, 0.75f, 0f));
            Box(playerObstacle, Vector3.zero, new Vector3(1.6f, 1.4f, 3.8f), true);
            playerObstacle.AddComponent<PlayerObstacle>().Reset();
            // The blinkers sit at the rear corners (z = -1.9, x = ±0.8).
            vehicle.blinkerLeft = Obj("Blinker L", go.transform, new Vector3(-0.8f, 0.8f, -1.9f));
            vehicle.blinkerRight = Obj("Blinker R", go.transform, new Vector3(0.8f, 0.8f, -1.9f));
            vehicle.vehicleColorMat = Art("Traffic/" + pname + " Paint");
            vehicle.vehicleChassis = Model(Obj("Chassis", go.transform), vehicle.vehicleColorMat, Art("Traffic/Glass"));
            // i % 2 picks the side and i < 2 picks the axle. Index 0 is front-left (-0.8, 0.3,
            // 1.3), 1 front-right, 2 rear-left, and 3 rear-right (0.8, 0.3, -1.3).
            for (int i = 0; i < 4; i++)
                vehicle.wheels.Add(Obj("Wheel " + i, go.transform, new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f)).transform);
            GameObject zone = Obj("EcoZone", go.transform);
            // The eco-zone trigger is centred 7 behind the vehicle and is 8 long, so it covers z
            // -11 to -3, trailing behind the rear bumper at -1.9.
            Box(zone, new Vector3(0f, 1f, -7f), new Vector3(2f, 2f, 8f), true);
            EcoZoneTraffic ecoZone = zone.AddComponent<EcoZoneTraffic>();
            ecoZone.autoInit = true;
            ecoZone._mat = Art("Traffic/EcoZone");
            return go;
        });
    }

    private static void Sensor(GameObject pvehicle, string pname, TrafficVehicleColliderType ptype, Vector3 pposition, Vector3 psize)
    {
        // The sensor is a trigger child of the vehicle. Its type is set before Reset so Reset sees
        // it.
        GameObject go = Obj(pname, pvehicle.transform, pposition);
        Box(go, Vector3.zero, psize, true);
        TrafficVehicleCollider sensor = go.AddComponent<TrafficVehicleCollider>();
        sensor.type = ptype;
        sensor.Reset();
    }

    #endregion

    #region Scene 1

    private static void BuildGame()
    {
        // The player cars are built first and passed to GameController. Array order is Combi,
        // Porsche, Truck, the same order as the showroom entries. The Porsche has six gears, the
        // others five.
        GameObject[] cars = {
            PlayerCar("Combi", 40f, new[] { 0.25f, 1.8f, 1.6f, 1.45f, 1.35f }, 1f, 4f, 2f),
            PlayerCar("Porsche", 60f, new[] { 0.2f, 2f, 1.7f, 1.5f, 1.4f, 1.3f }, 1.5f, 6f, 2.5f),
            PlayerCar("Truck", 30f, new[] { 0.3f, 1.7f, 1.5f, 1.4f, 1.3f }, 2f, 6f, 1.5f)
        };

        new GameObject("TextManager").AddComponent<TextManager>();
        GameObject settings = new GameObject("Settings");
        settings.AddComponent<GameSettings>();
        settings.AddComponent<DebugSettings>();
        new GameObject("ObjectPoolManager").AddComponent<ObjectPoolManager>();
        new GameObject("PrefabManager").AddComponent<PrefabManager>();
        new GameObject("FastPoolTools").AddComponent<FastPoolTools>();
        SceneController scene = new GameObject("SceneController").AddComponent<SceneController>();
        // The sun light is a child of the scene controller.
        scene.sunLight = Obj("Sun", scene.transform).AddComponent<Light>();
        // One settings child per scenery, added to sceneSettingsList in Forest, Country, Village
        // order.
        AddSceneSettings(scene, SceneryType.Forest, new Color(0.55f, 0.7f, 0.55f), 0.8f);
        AddSceneSettings(scene, SceneryType.Country, new Color(0.75f, 0.8f, 0.6f), 0.9f);
        AddSceneSettings(scene, SceneryType.Village, new Color(0.8f, 0.75f, 0.7f), 1f);
        new GameObject("GameController").AddComponent<GameController>().aryVehicles = cars;
        new GameObject("GeneratorStatic").AddComponent<GeneratorStatic>();

        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        // The camera controller lives on its own object and holds a reference to the camera on
        // "Main Camera". That object is tagged MainCamera.
        new GameObject("CameraController").AddComponent<CameraController>().cam = mainCamera.AddComponent<Camera>();

        TrafficController traffic = new GameObject("TrafficController").AddComponent<TrafficController>();
        // Bright and dark colour lists each hold three entries.
        traffic.vehicleColorsBright = new[] { new Color(1f, 0.8f, 0.1f), new Color(0.2f, 0.7f, 1f), new Color(1f, 0.4f, 0.6f) };
        traffic.vehicleColorsDark = new[] { new Color(0.2f, 0.2f, 0.25f), new Color(0.35f, 0.1f, 0.1f), new Color(0.1f, 0.25f, 0.15f) };

        new GameObject("PlayerProfile").AddComponent<PlayerProfile>();
        UnlockController unlock = new GameObject("UnlockController").AddComponent<UnlockController>();
        // Both thresholds are set on the scene object itself.
        unlock.requiredCoins = 30;
        unlock.requiredDistance = 500;
        new GameObject("PowerUpController").AddComponent<PowerUpController>();
        new GameObject("AchievementController").AddComponent<AchievementController>();
        new GameObject("GameCenterController").AddComponent<GameCenterController>();
        new GameObject("SocialController").AddComponent<SocialController>();
        new GameObject("GoogleAnalyticsController").AddComponent<GoogleAnalyticsController>();
        // The achievement list is built in memory and registered under the settings type's own
        // resource path, so loading from that path returns this instance.
        Engine.RegisterResource(UltimateMobileSettings.RESOURCE_PATH, AchievementList());

        BuildUI();
        // The billboard sits at the scene root, 30 ahead and 3 up.
        Obj("Billboard", null, new Vector3(0f, 3f, 30f)).AddComponent<LookAtCamera>();
    }

    private static void AddSceneSettings(SceneController pscene, SceneryType pscenery, Color pambient, float pintensity)
    {
        SceneSettings settings = Obj(pscenery.ToString(), pscene.transform).AddComponent<SceneSettings>();
        settings.scenery = pscenery;
        settings.ambientSkyColor = pambient;
        // Color times a float scales all four channels, alpha included. Forest (0.55, 0.7, 0.55,
        // 1) gives an equator of (0.44, 0.56, 0.44, 0.8) and a ground of (0.275, 0.35, 0.275,
        // 0.5).
        settings.ambientEquatorColor = pambient * 0.8f;
        settings.ambientGroundColor = pambient * 0.5f;
        settings.ambientIntensity = pintensity;
        pscene.sceneSettingsList.Add(settings);
    }

    private static UltimateMobileSettings AchievementList()
    {
        // The settings object is created in memory and is not saved as an asset.
        UltimateMobileSettings list = ScriptableObject.CreateInstance<UltimateMobileSettings>();
        string[] ids = {
            AchievementController.ACHIEVEMENT_FAST_SHIFTER, AchievementController.ACHIEVEMENT_PERFECT_SHIFT_5, AchievementController.ACHIEVEMENT_PERFECT_SHIFT_50,
            AchievementController.ACHIEVEMENT_PERFECT_SHIFT_250, AchievementController.ACHIEVEMENT_PICKUP_COIN_500, AchievementController.ACHIEVEMENT_PICKUP_COIN_2500,
            AchievementController.ACHIEVEMENT_PICKUP_COIN_10000, AchievementController.ACHIEVEMENT_DISTANCE_DRIVEN_3, AchievementController.ACHIEVEMENT_DISTANCE_DRIVEN_ALL_VEHICLE_3,
            AchievementController.ACHIEVEMENT_DISTANCE_DRIVEN_OPTIMAL_1, AchievementController.ACHIEVEMENT_DISTANCE_DRIVEN_OPTIMAL_2,
            AchievementController.ACHIEVEMENT_ECO_ZONE_SUCCESS_25, AchievementController.ACHIEVEMENT_ECO_ZONE_SUCCESS_50 };
        foreach (string id in ids)
        {
            UM_Achievement achievement = new UM_Achievement();
            // The same id is used for the generic, Android and iOS ids.
            achievement.Id = id;
            achievement.AndroidId = id;
            achievement.IOSId = id;
            // For ids with these prefixes, the step count is the number after the last underscore.
            // An id like "pickup_coin_500" would get 500. A non-numeric suffix makes int.Parse
            // throw and stops the whole list.
            if (id.StartsWith("perfect_shift") || id.StartsWith("pickup_coin") || id.StartsWith("eco_zone_success"))
                achievement.Steps = int.Parse(id.Substring(id.LastIndexOf('_') + 1));
            list.Achievements.Add(achievement);
        }
        return list;
    }

    /// <summary>
    /// A player vehicle at its reset pose, with a gearbox whose ratios compound from the multipliers.
    /// </summary>
    private static GameObject PlayerCar(string pname, float pspeedMax, float[] pgearMultipliers, float pfuelMin, float pfuelMax, float pfuelMultiplier)
    {
        // The car starts at the scene root, one unit to the right of the origin.
        GameObject go = Obj(pname, null, new Vector3(1f, 0f, 0f));
        go.layer = Layer("Player");
        PlayerVehicle car = go.AddComponent<PlayerVehicle>();
        go.AddComponent<VehiclePedals>();
        go.AddComponent<VehicleEngine>().speedMax = pspeedMax;
        VehicleGearbox gearbox = go.AddComponent<VehicleGearbox>();
        // A new list replaces any default. Every gear shares the car's fuel minimum, maximum and
        // multiplier, and only the ratio multiplier differs per gear.
        gearbox.gears = new List<VehicleGearboxGear>();
        foreach (float multiplier in pgearMultipliers)
        {
            VehicleGearboxGear gear = new VehicleGearboxGear();
            gear.gearRatioMultiplier = multiplier;
            gear.fuelConsMin = pfuelMin;
            gear.fuelConsMax = pfuelMax;
            gear.fuelConsMultiplier = pfuelMultiplier;
            gearbox.gears.Add(gear);
        }
        go.AddComponent<TrackFollowerPlayer>();
        VehiclePhysics physics = go.AddComponent<VehiclePhysics>();
        // A solid box on the root (Player layer) plus an identical trigger child. car.col refers
        // to the trigger, not the solid box.
        Box(go, new Vector3(0f, 0.75f, 0f), new Vector3(1.6f, 1.4f, 3.8f), false);

        GameObject sensor = Obj("PlayerCollider", go.transform);
        Box(sensor, new Vector3(0f, 0.75f, 0f), new Vector3(1.6f, 1.4f, 3.8f), true);
        sensor.AddComponent<PlayerCollider>().Reset();
        car.col = sensor.GetComponent<BoxCollider>();
        car.coinFlipper = Obj("CoinFlipper", go.transform, new Vector3(0f, 2f, 0f)).AddComponent<CoinFlipper>();

        GameObject crash = Obj("CrashModel", go.transform);
        car.crashModel = crash.AddComponent<PlayerVehicleCrashModel>();
        for (int i = 0; i < 4; i++)
        {
            // Four crash parts at the corners: i % 2 picks the side (±0.5) and i < 2 picks the
            // front (z = 1) or the back (z = -1). They start kinematic, so physics leaves them in
            // place.
            GameObject part = Obj("Part " + i, crash.transform, new Vector3(i % 2 == 0 ? -0.5f : 0.5f, 0.5f, i < 2 ? 1f : -1f));
            Model(part, Art("Cars/" + pname));
            part.AddComponent<Rigidbody>().isKinematic = true;
            car.crashModel.carParts.Add(part.transform);
        }
        car.crashModel.particleSystem = Obj("Smoke", crash.transform).AddComponent<ParticleSystem>();

        GameObject model = Obj("Model", go.transform);
        // The same Model transform is assigned to three fields, two on the car and one on the
        // physics component.
        car.vehicleModel = model.transform;
        car.model = model.transform;
        physics.posModel = model.transform;
        // The body carries two materials, the car's own and its FuelMask. The FuelMask is loaded
        // again for matFuelMask.
        Model(Obj("Body", model.transform), Art("Cars/" + pname), Art("Cars/" + pname + " FuelMask"));
        foreach (string side in new[] { "BrakeLight L", "BrakeLight R" })
        {
            // The brake lights sit at the rear (z = -1.9), at x -0.6 and 0.6, under the Model
            // object so they move with it.
            GameObject light = Obj(side, model.transform, new Vector3(side == "BrakeLight L" ? -0.6f : 0.6f, 0.8f, -1.9f));
            Model(light, Art("Cars/" + pname + " Lights"));
            car.brakeLights.Add(light.transform);
        }
        car.matFuelMask = Art("Cars/" + pname + " FuelMask");
        car.matLights = Art("Cars/" + pname + " Lights");
        car.matExhaustParticle = Art("Cars/" + pname + " Exhaust");
        car.particleExhaust = Obj("Exhaust", go.transform, new Vector3(0.5f, 0.3f, -2f)).AddComponent<ParticleSystem>();
        car.particlePowerUpBurst = Obj("PowerUpBurst", go.transform).AddComponent<ParticleSystem>();
        car.particlePowerUpTail = Obj("PowerUpTail", go.transform).AddComponent<ParticleSystem>();
        car.animator = go.AddComponent<Animator>();
        car.shadowProjector = Obj("Shadow", go.transform, new Vector3(0f, 5f, 0f)).AddComponent<Projector>();

        GameObject audio = Obj("Audio", go.transform);
        // One engine audio source per gear, so a five-gear car gets five. The four special sources
        // are added after them on the same object.
        for (int i = 0; i < pgearMultipliers.Length; i++)
            car.audioSourcesEngine.Add(audio.AddComponent<AudioSource>());
        car.audioEngineFuelLow = audio.AddComponent<AudioSource>();
        car.audioEngineRpmLow = audio.AddComponent<AudioSource>();
        car.audioShiftUp = audio.AddComponent<AudioSource>();
        car.audioShiftDown = audio.AddComponent<AudioSource>();

        GameObject dashboard = Obj("Dashboard", go.transform, new Vector3(0f, 2f, -2f));
        UIArmature armature = dashboard.AddComponent<UIArmature>();
        // The dashboard and its target are separate children at the same local offset (0, 2, -2).
        armature.target = Obj("DashboardTarget", go.transform, new Vector3(0f, 2f, -2f)).transform;
        armature.panel = dashboard.AddComponent<UIPanel>();
        armature.spriteIndex = Sprite("Needle", dashboard.transform);
        // The needle starts rotated 120° about z.
        armature.spriteIndex.transform.localRotation = Quaternion.Euler(0f, 0f, 120f);
        armature.distanceGroup = Obj("DistanceGroup", dashboard.transform);
        armature.coinsGroup = Obj("CoinsGroup", dashboard.transform);
        armature.labelDistance = Label("Distance", armature.distanceGroup.transform, "0m");
        armature.labelCoins = Label("Coins", armature.coinsGroup.transform, "0");
        armature.labelGear = Label("Gear", dashboard.transform, "1");
        armature.labelFuelcons = Label("FuelUse", dashboard.transform, "0");
        return go;
    }

    private static void BuildUI()
    {
        GameObject root = new GameObject("UI Root");
        // The UI is laid out against a fixed height of 1280.
        root.AddComponent<UIRoot>().manualHeight = 1280;
        root.AddComponent<UIPanel>();
        UIController ui = root.AddComponent<UIController>();
        GameObject uiCamera = Obj("UI Camera", root.transform);
        Camera cam = uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<UICamera>();
        ui.spriteBackground = Sprite("Background", root.transform);

        Transform main = Obj("Main", root.transform).transform;
        // The button is built first, and its transform becomes the parent of the translated label.
        Translated("StartLabel", Button("StartButton", main, () => GameController.Instance._OnButtonStartGame()).transform, "button_start_game");
        // These entries get only their UIButtonShowUI component, with no UIButton or sprite. Each
        // sets one mode: a screen type, sharing, or returning to the last screen.
        Obj("CarSelectionButton", main).AddComponent<UIButtonShowUI>().type = UIType.CarSelection;
        Obj("TutorialButton", main).AddComponent<UIButtonShowUI>().type = UIType.Tutorial;
        Obj("ShareButton", main).AddComponent<UIButtonShowUI>().isSharing = true;
        Obj("BackButton", main).AddComponent<UIButtonShowUI>().showLast = true;
        Obj("WebsiteButton", main).AddComponent<UIButtonOpenURL>().url = "https://example.com/imprint";
        Button("FacebookButton", main, () => SocialController.Instance.OpenFacebookDradelix());
        Button("TwitterButton", main, () => SocialController.Instance.OpenTwitterDradelix());
        Button("AchievementsButton", main, () => GameCenterController.Instance.ShowAchievements());
        Button("LeaderboardButton", main, () => GameCenterController.Instance.ShowLeaderBoard());
        foreach (LangCode lang in new[] { LangCode.EN, LangCode.DE, LangCode.FR, LangCode.IT })
        {
            // Built with no click callback, then wired to the listener's LangChange once the
            // listener knows its language code.
            UIButton button = Button("Lang" + lang, main, null);
            UIButtonListener listener = button.gameObject.AddComponent<UIButtonListener>();
            listener.langCode = lang;
            button.onClick.Add(new EventDelegate(listener.LangChange));
        }
        Translated("LanguageLabel", main, "menu_settings_language");
        Translated("SaveBatteryLabel", main, "menu_settings_save_battery");
        UIToggleSwitch toggle = Obj("SaveBatteryToggle", main).AddComponent<UIToggleSwitch>();
        toggle.spriteBackground = Sprite("ToggleBackground", toggle.transform);
        toggle.spriteToggle = Sprite("Toggle", toggle.transform);
        // The toggle knob is offset +20 when on and -20 when off.
        toggle.toggleOffsetOn = 20f;
        toggle.toggleOffsetOff = -20f;
        // The lambda captures the toggle and copies its current value into the battery setting on
        // each click.
        toggle.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => GameSettings.Instance.SaveBattery = toggle.value));

        Transform game = Obj("Game", root.transform).transform;
        GameObject throttle = Obj("Throttle", game);
        UIThrottleBrake pedals = throttle.AddComponent<UIThrottleBrake>();
        pedals.slider = throttle.AddComponent<UISlider>();
        // The throttle slider starts at 0.405.
        pedals.slider.value = 0.405f;
        pedals.buttonShiftUp = Button("ShiftUp", game, () => pedals._ShiftUp());
        pedals.buttonShiftDown = Button("ShiftDown", game, () => pedals._ShiftDown());
        pedals.spriteSliderHint = Sprite("SliderHint", throttle.transform);
        pedals.spriteSliderThrottleHint = Sprite("SliderThrottleHint", throttle.transform);
        pedals.spriteSliderBrakeHint = Sprite("SliderBrakeHint", throttle.transform);
        pedals.spriteShiftUpHint = Sprite("ShiftUpHint", pedals.buttonShiftUp.transform);
        pedals.spriteShiftDownHint = Sprite("ShiftDownHint", pedals.buttonShiftDown.transform);
        UIButton powerUp = Button("PowerUpButton", game, () => PowerUpController.Instance._OnButtonUsePowerUp());
        Button("PauseButton", game, () => GameController.Instance._OnButtonPauseGame());
        // Only the two shift buttons and the power-up button are handed to the scaler.
        root.AddComponent<ButtonScaler>().lstButtons = new[] { pedals.buttonShiftUp.transform, pedals.buttonShiftDown.transform, powerUp.transform };

        Transform pause = Obj("Pause", root.transform).transform;
        Translated("ResumeLabel", Button("ResumeButton", pause, () => GameController.Instance._OnButtonResumeGame()).transform, "button_resume");
        Translated("RestartLabel", Button("RestartButton", pause, () => GameController.Instance._OnButtonRestartGame()).transform, "button_restart");
        Translated("MenuLabel", Button("MenuButton", pause, () => GameController.Instance._OnButtonResetGame()).transform, "button_menu");

        HintController hints = Obj("Hints", root.transform).AddComponent<HintController>();
        hints.hintGroup = Obj("HintGroup", hints.transform);
        hints.spriteHintBackground = Sprite("HintBackground", hints.hintGroup.transform);
        hints.labelHintText = Label("HintText", hints.hintGroup.transform, string.Empty);
        // The hint group is filled and then hidden, so hints start invisible.
        hints.hintGroup.SetActive(false);

        UICarSelection selection = UIScreen<UICarSelection>("CarSelection", root.transform);
        selection.easeInOut = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
        selection.imgLock = Sprite("Lock", selection.transform);
        selection.labelHeader = Label("SelectionHeader", selection.transform, string.Empty);
        selection.labelIUnlockInstruction = Label("UnlockInstruction", selection.transform, string.Empty);
        // These lambdas capture the selection screen being built, so each click is routed back to
        // that instance.
        selection.buttonSelect = Button("SelectButton", selection.transform, () => selection.OnButtonSelect());
        selection.buttonNext = Button("NextButton", selection.transform, () => selection.OnButtonNext());
        selection.record = Obj("RecordGroup", selection.transform);
        selection.labelRecordHeader = Label("RecordHeader", selection.record.transform, string.Empty);
        selection.labelRecord = Label("Record", selection.record.transform, string.Empty);

        UITutorial tutorial = UIScreen<UITutorial>("Tutorial", root.transform);
        tutorial.title = Label("TutorialTitle", tutorial.transform, string.Empty);
        tutorial.instructions = Label("TutorialText", tutorial.transform, string.Empty);
        tutorial.startGame = Button("TutorialStartButton", tutorial.transform, () => GameController.Instance._OnButtonStartGame());
        tutorial.startGameText = Label("TutorialStartLabel", tutorial.startGame.transform, string.Empty);
        // Close has no direct callback. The UIButtonShowUI added next, set to show the last
        // screen, gives it its behaviour.
        tutorial.close = Button("TutorialClose", tutorial.transform, null);
        tutorial.close.gameObject.AddComponent<UIButtonShowUI>().showLast = true;
        tutorial.arrowRight = Button("ArrowRight", tutorial.transform, () => tutorial.OnClickRight());
        tutorial.arrowLeft = Button("ArrowLeft", tutorial.transform, () => tutorial.OnClickLeft());
        tutorial.objTutorialImage = Obj("TutorialImage", tutorial.transform);
        tutorial.objTutorialImage.AddComponent<UITexture>().width = 600;
        // Four title/text label pairs, named 1 to 4, are created in index order.
        tutorial.aryLabelPowerUp = new UILabel[4];
        tutorial.aryLabelPowerUpTitle = new UILabel[4];
        for (int i = 0; i < 4; i++)
        {
            tutorial.aryLabelPowerUpTitle[i] = Label("PowerUpTitle" + (i + 1), tutorial.transform, string.Empty);
            tutorial.aryLabelPowerUp[i] = Label("PowerUpText" + (i + 1), tutorial.transform, string.Empty);
        }
        tutorial.steps = new List<UISprite>();
        // Nine step sprites, Step1 to Step9, matching the nine tutorial texture pairs registered
        // earlier.
        for (int i = 1; i <= 9; i++)
            tutorial.steps.Add(Sprite("Step" + i, tutorial.transform));
        tutorial.easeInCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
        // The tutorial gets the UI camera, not the main camera.
        tutorial.cam = cam;
        tutorial.uiRoot = root.GetComponent<UIRoot>();

        Transform gameOver = Obj("GameOver", root.transform).transform;
        Translated("GameOverRestartLabel", Button("GameOverRestartButton", gameOver, () => GameController.Instance._OnButtonRestartGame()).transform, "button_restart");
        Translated("GameOverMenuLabel", Button("GameOverMenuButton", gameOver, () => GameController.Instance._OnButtonResetGame()).transform, "button_menu");

        GameObject showroom = Obj("Showroom", root.transform);
        foreach (string name in new[] { "ShowroomCombi", "ShowroomPorsche", "ShowroomTruck" })
        {
            // Each showroom entry's label shows the object name itself, such as "ShowroomCombi".
            GameObject car = Obj(name, showroom.transform);
            car.AddComponent<StoreCarSelector>().label = car.AddComponent<UILabel>();
            car.GetComponent<UILabel>().text = name;
        }
        // The store holds the showroom group, which is built just above with its three selectors.
        new GameObject("Store").AddComponent<StoreController>()._showroom = showroom;
    }

    #endregion
}
