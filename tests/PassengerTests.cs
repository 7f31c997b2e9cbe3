/*
 * Drives scripted scenes through passenger boarding, station stops and a passenger's animation
 * flags, advancing simulated time with Engine.Run and checking state just before and just after
 * each timed step. Each level test builds a fresh level with TrainLevel.Build, runs one
 * Engine.Frame so components start, then calls HideO to dismiss the objective before acting. Stops
 * are triggered by sending OnTriggerStay and OnTriggerExit messages with the engine's BoxCollider,
 * first at a velocity that must not stop the train and then at a slower one that must.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PassengerTests : SceneTest
{
    [Fact]
    public void PassengersBoardThenTheDoorsCloseAndTheTrainControlsComeBack()
    {
        var level = TrainLevel.Build();
        var gp = level.gameplay;
        var pick = Add<PassengerPickHandler>("Boarding");
        // The boarding camera starts hidden so the first assertion shows that the first frame and
        // HideO leave it as the only camera on.
        pick.MyCamera.SetActive(false);
        var door = Add<Animator>("TrainDoor");
        pick.Door = new[] { door };
        var riders = new[] { level.prisoner, level.Prisoner("Prisoner2") };
        pick.Characters = riders.Select(r => r.gameObject).ToArray();
        // Seats sit at z = 3 for the first rider and z = 3 + 9 = 12 for the second, both at a yaw
        // of 90 degrees, which the later rotation check reads back.
        for (int i = 0; i < 2; i++)
        {
            riders[i].transform.SetParent(riders[i].ParentPassenger.transform);
            riders[i].DestinationPosition = new GameObject("Seat" + i).transform;
            riders[i].DestinationPosition.position = new Vector3(0, 0, 3 + 9 * i);
            riders[i].DestinationPosition.rotation = Quaternion.Euler(0, 90, 0);
        }
        Engine.Frame();
        gp.HideO();
        // Before boarding, the main camera, train controls and inner camera are off, and the door
        // Animator is still disabled.
        Assert.Equal(new[] { false, false, false, true, false }, new[] { gp.MainCam.activeSelf, gp.TrainControls.activeSelf, gp.InnerCamDB.activeSelf, pick.MyCamera.activeSelf, door.enabled });
        gp.OpenDoor();
        Assert.True(door.enabled && door.GetBool("DoorOpen") && !door.GetBool("DoorClose") && !pick.DoorBtn.activeSelf);
        // Times add up from OpenDoor: at 3.9 s the first rider's agent is off, at 5.5 s it sits
        // parented under the engine, at 8.0 s the door closes with both aboard, at 11.0 s the
        // blackout shows, and at 11.5 s the driving view returns.
        Engine.Run(3.9f);
        Assert.False(riders[0].GetComponent<NavMeshAgent>().enabled);
        Engine.Run(1.6f);
        Assert.Equal(level.engine.transform, riders[0].transform.parent);
        Assert.True(riders[0].GetComponent<Animator>().GetBool("Sit"));
        // The third argument is xUnit's precision in decimal places, so the yaw must round to
        // 90.000.
        Assert.Equal(90, riders[0].transform.eulerAngles.y, 3);
        // The door must still be open here, while the second rider has not yet reached the engine.
        Assert.False(door.GetBool("DoorClose"));
        Engine.Run(2.5f);
        Assert.True(door.GetBool("DoorClose") && riders[1].transform.parent == level.engine.transform);
        Engine.Run(3);
        Assert.True(gp.BlackOut.activeSelf && pick.MyCamera.activeSelf);
        Engine.Run(0.5f);
        Assert.All(riders, r => Assert.True(r.isPassengerDrop && !r.GetComponent<NavMeshAgent>().enabled));
        Assert.Equal(new[] { true, true, true, false, false }, new[] { gp.MainCam.activeSelf, gp.TrainControls.activeSelf, gp.InnerCamDB.activeSelf, pick.MyCamera.activeSelf, gp.BlackOut.activeSelf });
    }

    [Fact]
    public void StationStopsASlowTrainAndTheDropOffPaysOnceAndCompletesTheLevel()
    {
        var level = TrainLevel.Build();
        var station = level.station;
        var gp = level.gameplay;
        level.Prisoner("Prisoner2");
        var cabin = new GameObject("Cabin").AddComponent<Rigidbody>();
        station.TrainCabins = new[] { cabin.gameObject };
        // The cabin's marker sits at z = 30, where the stop is expected to place the cabin.
        station.cabinsPos = new[] { new GameObject("CabinPos") };
        station.cabinsPos[0].transform.position = new Vector3(0, 0, 30);
        station.MyCam.SetActive(false);
        Engine.Frame();
        gp.HideO();
        Engine.Run(0.25f);
        level.Boarded();
        level.movement.speedSlider.value = 0.6f;
        level.engine.isKinematic = false;
        // The engine starts at z = 38 so the later check shows the stop moving it to z = 40.
        level.engine.transform.position = new Vector3(0, 0, 38);
        var train = level.engine.GetComponent<BoxCollider>();
        // At 12 a full pass through the trigger, exit included, must leave the station untouched;
        // at 10 a single stay message stops it, so the stopping threshold lies between those
        // speeds.
        level.engine.velocity = new Vector3(0, 0, 12);
        station.SendMessage("OnTriggerStay", train);
        station.SendMessage("OnTriggerExit", train);
        Assert.False(station.Done || level.engine.isKinematic);
        level.engine.velocity = new Vector3(0, 0, 10);
        station.SendMessage("OnTriggerStay", train);
        Assert.True(station.Done && level.engine.isKinematic && cabin.isKinematic && gp.BlackOut.activeSelf);
        // Tuple equality checks four values at once: the station slider reset to 0, the engine at
        // z = 40, the cabin at its marker and the station's mesh hidden.
        Assert.Equal((0f, new Vector3(0, 0, 40), new Vector3(0, 0, 30), false), (station.slider.value, level.engine.transform.position, cabin.transform.position, station.GetComponent<MeshRenderer>().enabled));
        // After 0.85 s the station camera and its buttons replace the driving view, and the
        // blackout is gone.
        Engine.Run(0.85f);
        Assert.Equal(new[] { true, true, true, false, false, false }, new[] { station.MyCam.activeSelf, station.CloseDoorBtn.activeSelf, station.CoinsController.activeSelf, gp.MainCam.activeSelf, gp.TrainControls.activeSelf, gp.BlackOut.activeSelf });
        gp.DestinationDoorOpen();
        Assert.True(station.Doors[0].GetBool("DoorOpen") && !station.CloseDoorBtn.activeSelf);
        // After the door opens, the prisoner's agent is off at 1.9 s and back on by 2.1 s; by 5.9
        // s the coin total reads 700, every character is under destinationParent and the doors
        // close, and the complete menu appears within the next 3 s.
        Engine.Run(1.9f);
        Assert.False(level.prisoner.GetComponent<NavMeshAgent>().enabled);
        Engine.Run(0.2f);
        Assert.True(level.prisoner.GetComponent<NavMeshAgent>().enabled);
        Engine.Run(3.8f);
        Assert.Equal(700, PlayerPrefs.GetInt("TotalCoins"));
        Assert.All(station.characters, c => Assert.Equal(station.destinationParent.transform, c.transform.parent));
        Assert.True(station.Doors[0].GetBool("DoorClose") && !level.manager.levelCompleteMenu.activeSelf);
        Engine.Run(3);
        Assert.True(level.manager.levelCompleteMenu.activeSelf);
    }

    [Fact]
    public void DestinationManagerStopsASlowTrainFadesAndCompletesTheLevel()
    {
        var level = TrainLevel.Build();
        level.manager.CameraMain.AddComponent<DragMouseOrbit>();
        level.manager.CameraMain.AddComponent<PinchZoom>();
        var marker = new GameObject("Destination");
        marker.AddComponent<MeshRenderer>();
        var destination = TrainLevel.Add<DestinationManager>(marker);
        // One engine is both the body the destination watches and the one it stops.
        destination.engine = destination.StopEngine = level.engine;
        Engine.Frame();
        level.gameplay.HideO();
        Assert.False(destination.destinationPassengers.activeSelf);
        level.engine.isKinematic = false;
        level.engine.velocity = new Vector3(0, 0, 12);
        var train = level.engine.GetComponent<BoxCollider>();
        marker.SendMessage("OnTriggerStay", train);
        Assert.False(destination.IsLevelComplete);
        // At 9.5 the stay message stops the train where 12 did not; the stop also hides the
        // marker's mesh, and iTween.fade is expected to read 1.
        level.engine.velocity = new Vector3(0, 0, 9.5f);
        marker.SendMessage("OnTriggerStay", train);
        Assert.True(destination.IsLevelComplete && level.engine.isKinematic && !marker.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, iTween.fade);
        // The complete menu must appear between 0.05 s and 0.15 s after the stop.
        Engine.Run(0.05f);
        Assert.False(level.manager.levelCompleteMenu.activeSelf);
        Engine.Run(0.1f);
        Assert.True(level.manager.levelCompleteMenu.activeSelf);
    }

    [Fact]
    public void LevelOneStationCompletesFiveSecondsAfterASlowStop()
    {
        var level = TrainLevel.Build();
        var stop = Add<LevelOneDestination>("LevelOneStation");
        stop.engine = level.engine;
        Engine.Frame();
        level.gameplay.HideO();
        var train = level.engine.GetComponent<BoxCollider>();
        level.engine.velocity = new Vector3(0, 0, 12);
        stop.SendMessage("OnTriggerStay", train);
        Assert.False(stop.Done);
        // At 12 Done stays false, at 10 it is set, and the exit message sent afterwards does not
        // clear it.
        level.engine.velocity = new Vector3(0, 0, 10);
        stop.SendMessage("OnTriggerStay", train);
        stop.SendMessage("OnTriggerExit", train);
        Assert.True(stop.Done);
        // The menu must appear between 4.9 s and 5.1 s after the stop, so about five seconds.
        Engine.Run(4.9f);
        Assert.False(level.manager.levelCompleteMenu.activeSelf);
        Engine.Run(0.2f);
        Assert.True(level.manager.levelCompleteMenu.activeSelf);
    }

    [Fact]
    public void PassengerWalksOnBoardsAndSetsEachPhasesFlags()
    {
        var passenger = Add<Passenger>("Passenger");
        var anim = passenger.gameObject.AddComponent<Animator>();
        var boarding = passenger.gameObject.AddComponent<PassengerBoarding>();
        // PassengerBoarding moves the passenger by (0, 0, 10) over 2 s: at 1 s Turn is still off,
        // and by 2.1 s the passenger stands at z = 10 with Turn set.
        boarding.startMoveDirection = new Vector3(0, 0, 10);
        boarding.startMoveDuration = 2;
        Engine.Run(1);
        Assert.False(anim.GetBool("Turn"));
        Engine.Run(1.1f);
        Assert.Equal(new Vector3(0, 0, 10), passenger.transform.position);
        // Lists the set Animator bools in a fixed order, so each expected string shows exactly
        // which flags are on.
        string On() => string.Join(" ", new[] { "Walking", "Walk", "Turn", "Board", "Sit", "Drop", "DTOW" }.Where(anim.GetBool));
        Assert.Equal("Turn", On());
        // Walk clears Turn, Turn clears Walk, Board clears Walking, Sit clears Board, and Drop
        // adds to Turn and Sit with root motion on. DropToWalk replaces Drop with DTOW and turns
        // root motion off again.
        passenger.DOWalk();
        Assert.Equal("Walking Walk", On());
        passenger.DOTurn();
        Assert.Equal("Walking Turn", On());
        passenger.DOBoard();
        Assert.Equal("Turn Board", On());
        passenger.DOSit();
        Assert.Equal("Turn Sit", On());
        passenger.DODrop();
        Assert.Equal(("Turn Sit Drop", true), (On(), anim.applyRootMotion));
        passenger.DODropToWalk();
        Assert.Equal(("Turn Sit DTOW", false), (On(), anim.applyRootMotion));
    }
}
