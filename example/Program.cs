// The start: builds train level 0 as its scene holds it, then does the engine's part: runs frames,
// gives the player's input and sends the station's trigger message, until the level-complete menu shows.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The objects of train level 0: a route with one crossing, the train, one prisoner aboard and the
/// station ahead, with the game's controllers wired as the scene wires them.
/// </summary>
public class TrainLevel
{
    public GameplayController gameplay;
    public GameManager manager;
    public RouteController routes;
    public CrossingInfo crossing;
    public Movement movement;
    public Rigidbody engine;
    public DestinationHandler station;
    public MoveCharacter prisoner;
    public SoundController sounds;

    /// <summary>
    /// Adds the component and runs Engine.Fill on it, so its null public fields of engine types get
    /// blank placeholder objects and its array fields get empty arrays; Build then overwrites the
    /// references that must point at objects of this scene.
    /// </summary>
    public static T Add<T>(GameObject owner) where T : Component
    {
        var component = owner.AddComponent<T>();
        Engine.Fill(component);
        return component;
    }

    public static TrainLevel Build(int level = 0)
    {
        var scene = new TrainLevel();
        // Set before the first frame, so any component that reads the selected level in Awake or
        // Start sees this value, because Awake and Start only run once Main calls Engine.Frame.
        PlayerPrefs.SetInt("SelectedLevel", level);
        scene.sounds = Add<SoundController>(new GameObject("Sounds"));

        var train = new GameObject("TrainEngine") { tag = "train" };
        scene.engine = train.AddComponent<Rigidbody>();
        scene.engine.mass = 20000;
        // Kinematic, so the stub's physics step leaves the position alone; the train moves only
        // where a script sets its transform.
        scene.engine.isKinematic = true;
        scene.movement = Add<Movement>(train);
        scene.movement.engineNcarts = new[] { scene.engine };
        // Default size of one; RunUntil passes this collider as the argument of the station's
        // OnTriggerStay.
        train.AddComponent<BoxCollider>();

        var route = new GameObject("Route" + level);
        scene.crossing = Crossing("Crossing");
        scene.crossing.CenterTrack = true;
        Add<RouteHandler>(route).ActiveCrossingInfo = new[] { scene.crossing };
        // Routes holds level + 1 entries, with the real route at index level and blank routes
        // before it: level 0 gives just Route0 with the crossing, while level 2 gives blank Route0
        // and Route1, then Route2.
        var routes = new GameObject[level + 1];
        for (int i = 0; i < routes.Length; i++) routes[i] = i == level ? route : new GameObject("Route" + i);
        scene.routes = Add<RouteController>(new GameObject("Routes"));
        scene.routes.Routes = routes;

        scene.gameplay = Add<GameplayController>(new GameObject("GameplayController"));
        scene.gameplay.routesCrontroller = scene.routes;
        scene.gameplay.TrainEngine = train;
        scene.gameplay.Train = train;
        scene.gameplay.soundController = scene.sounds;
        scene.manager = Add<GameManager>(new GameObject("GameManager"));
        scene.manager.soundController = scene.sounds;

        var stationObject = new GameObject("Station");
        // With the station centred at z = 40 and a box of 10 by 10 by 10, RunUntil counts the
        // train as inside while |x| < 5 and z lies between 35 and 45.
        stationObject.transform.position = new Vector3(0, 0, 40);
        stationObject.AddComponent<MeshRenderer>();
        stationObject.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
        scene.station = Add<DestinationHandler>(stationObject);
        scene.station.StopEngine = scene.station.engine = scene.engine;
        scene.station.Engine = train;
        // The station gets the movement's own slider object, which Main later sets to 0.5.
        scene.station.slider = scene.movement.speedSlider;
        scene.station.EnginePos.transform.position = scene.station.TrainPos.transform.position = stationObject.transform.position;
        scene.station.coin1.AddComponent<Animator>();
        scene.station.coin2.AddComponent<Animator>();
        scene.station.Doors = new[] { Add<Animator>(new GameObject("Door")) };
        // Ten exits in a line beside the station at x = 6, from Exit0 at z = 36 to Exit9 at z =
        // 45.
        scene.station.BusOutPositions = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            scene.station.BusOutPositions[i] = new GameObject("Exit" + i);
            scene.station.BusOutPositions[i].transform.position = new Vector3(6, 0, 36 + i);
        }

        // Must come last: Prisoner reads engine, station.destinationParent and station.characters,
        // which would still be null before this point.
        scene.prisoner = scene.Prisoner("Prisoner");
        return scene;
    }

    /// <summary>A crossing with its signals, objects, start position and a CrossingHandler over three tracks.</summary>
    public static CrossingInfo Crossing(string name)
    {
        var crossing = new CrossingInfo();
        // Every public GameObject field gets its own named object, so "Crossing" gives
        // CrossingLeftGreenSignal, CrossingRightGreenSignal, CrossingEndObject and
        // CrossingCrossingObject; StartPosition is a Transform and is set on its own below.
        foreach (var field in typeof(CrossingInfo).GetFields())
            if (field.FieldType == typeof(GameObject)) field.SetValue(crossing, new GameObject(name + field.Name));
        Engine.Fill(crossing.CrossingObject.AddComponent<CrossingHandler>());
        crossing.StartPosition = new GameObject(name + "Start").transform;
        return crossing;
    }

    /// <summary>A prisoner seated on the train, who gets off at the station's exits.</summary>
    public MoveCharacter Prisoner(string name)
    {
        // Parented to the engine's transform so the prisoner rides along with the train.
        var passenger = new GameObject(name);
        passenger.AddComponent<Animator>();
        passenger.AddComponent<NavMeshAgent>();
        var prisoner = passenger.AddComponent<MoveCharacter>();
        prisoner.Passenger = passenger;
        prisoner.ParentTrain = engine.gameObject;
        prisoner.ParentPassenger = station.destinationParent;
        prisoner.speed = 3.5f;
        passenger.transform.SetParent(engine.transform);
        // Appending builds a new array, because the array from Fill starts empty and has a fixed
        // size; each call adds one character.
        station.characters = station.characters.Append(passenger).ToArray();
        return prisoner;
    }

    /// <summary>The prisoners sit aboard, as boarding at the first station leaves them.</summary>
    public void Boarded()
    {
        // Each entry needs a MoveCharacter component; Prisoner guarantees this for the characters
        // it adds.
        foreach (var passenger in station.characters)
        {
            passenger.GetComponent<MoveCharacter>().isPassengerPick = false;
            passenger.GetComponent<MoveCharacter>().isPassengerDrop = true;
        }
    }

    /// <summary>Runs frames, sending the station OnTriggerStay while the train is inside it, until done or timed out.</summary>
    public bool RunUntil(Func<bool> done, float seconds)
    {
        var box = station.GetComponent<BoxCollider>();
        // done is checked before every frame, so a condition that is already true runs no frames;
        // 60 seconds comes to about 3600 frames of 1/60 s.
        for (float t = 0; t < seconds && !done(); t += 1f / 60)
        {
            var offset = engine.transform.position - station.transform.position;
            // Only the train's position on x and z is tested against the half sizes, with y, the
            // box centre and the train's own size all ignored; the message goes out before the
            // frame runs.
            if (Mathf.Abs(offset.x) < box.size.x / 2 && Mathf.Abs(offset.z) < box.size.z / 2)
                station.SendMessage("OnTriggerStay", engine.GetComponent<BoxCollider>());
            Engine.Frame();
        }
        // Checked again after the loop, so a condition met on the last frame still counts as
        // success.
        return done();
    }
}

static class Program
{
    static int Main()
    {
        // Must come before Build: Reset clears PlayerPrefs and the object lists, and starts
        // building mode, in which Awake and OnEnable wait for the first frame.
        Engine.Reset();
        var level = TrainLevel.Build();
        // The first frame activates the scene and runs Start, so the objective text can be read
        // after it.
        Engine.Frame();
        Console.WriteLine("Objective: " + level.gameplay.ObjectiveText.text);
        level.gameplay.HideO();
        level.Boarded();
        level.movement.speedSlider.value = 0.5f;
        if (!level.RunUntil(() => level.station.Done, 60)) return Fail("the train never stopped at the station");
        Console.WriteLine("Stopped at the station, " + level.movement.DistanceText.text + " m from its centre");
        // The result is ignored: this waits up to 2 seconds for the close-door button and goes on
        // either way.
        level.RunUntil(() => level.station.CloseDoorBtn.activeSelf, 2);
        level.gameplay.DestinationDoorOpen();
        // The return values 0 and 1 become the process exit code.
        if (!level.RunUntil(() => level.manager.levelCompleteMenu.activeSelf, 30)) return Fail("the level never completed");
        Console.WriteLine("Level complete. Coins: " + PlayerPrefs.GetInt("TotalCoins"));
        return 0;
    }

    static int Fail(string why)
    {
        Console.WriteLine("Example failed: " + why);
        return 1;
    }
}
