/*
 * Checks level setup and the train-level controls by building scenes with TrainLevel.Build,
 * adjusting what the scene starts with, running frames and comparing active flags, texts and
 * physics state. The level number passed to Build chooses the route, the driver and whether
 * on-foot or train controls appear. Simulated time from Engine.Run drives speed, brakes, timed
 * screens and refuelling, while Time.timeScale is read to see pausing. Some tests set timeScale or
 * PlayerPrefs themselves first, so the assertions show the change made by the call under test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrainLevelTests : SceneTest
{
    /// <summary>
    /// Reads each object's own active flag, so an inactive parent does not affect the result; the
    /// tests compare these arrays against expected patterns.
    /// </summary>
    static bool[] Shown(params GameObject[] objects) => objects.Select(o => o.activeSelf).ToArray();

    [Fact]
    public void LevelSetupKeepsOnlyItsRouteAndSetsItsCrossingsTrainAndObjective()
    {
        // Vehicle 1 is chosen before the build, so the level is expected to show Trains[1] and put
        // the Train1 textures into each cabin material.
        PlayerPrefs.SetInt("SelectedVehicle", 1);
        // Build(2) selects route 2: the assertions expect routes 0 and 1 destroyed and route 2
        // switched on.
        var level = TrainLevel.Build(2);
        var gp = level.gameplay;
        var last = TrainLevel.Crossing("Last");
        last.isSignalLeft = last.LeftTrack = last.RightTrack = true;
        last.StartPosition.position = new Vector3(5, 0, 9);
        // Route 2's handler lists two crossings; the train is expected at the last one's
        // StartPosition, (5, 0, 9).
        gp.routesCrontroller.Routes[2].GetComponent<RouteHandler>().ActiveCrossingInfo = new[] { level.crossing, last };
        level.routes.CrossingJunctions = new[] { new GameObject("Junction") };
        gp.Trains = new[] { new GameObject("Local"), new GameObject("Bullet"), new GameObject("Steam") };
        var routes = level.routes.Routes;
        // The scene holds what the level turns on switched off.
        foreach (var o in new[] { gp.Trains[1], gp.TrainControls, gp.InnerCamDB, gp.Objective, gp.BlackOut, routes[2], level.crossing.RightGreenSignal, last.LeftGreenSignal })
            o.SetActive(false);
        foreach (var c in new[] { level.crossing, last })
        {
            c.EndObject.SetActive(false);
            c.CrossingObject.SetActive(false);
        }
        gp.CabinMat = new[] { new Material(), new Material() };
        gp.Train0 = new[] { new Texture(), new Texture() };
        gp.Train1 = new[] { new Texture(), new Texture() };
        Engine.Frame();
        Assert.Equal(new[] { true, true, false }, routes.Select(r => r == null));
        Assert.True(routes[2].activeSelf);
        Assert.False(level.routes.CrossingJunctions[0].activeSelf);
        Assert.Equal(new Vector3(5, 0, 9), gp.TrainEngine.transform.position);
        Assert.All(new[] { level.crossing, last }, c => Assert.True(c.EndObject.activeSelf && c.CrossingObject.activeSelf));
        var center = level.crossing.CrossingObject.GetComponent<CrossingHandler>();
        var right = last.CrossingObject.GetComponent<CrossingHandler>();
        // The default crossing shows only its centre track, and the last crossing, with both side
        // tracks flagged, shows only its right track.
        Assert.Equal(new[] { false, true, false, false, false, true }, Shown(center.LeftTrack, center.CenterTrack, center.RightTrack, right.LeftTrack, right.CenterTrack, right.RightTrack));
        // The last crossing, which sets isSignalLeft, has its left green signal on; the default
        // crossing has its right one on.
        Assert.Equal(new[] { false, true, true, false }, Shown(level.crossing.LeftGreenSignal, level.crossing.RightGreenSignal, last.LeftGreenSignal, last.RightGreenSignal));
        Assert.Equal(new[] { false, true, false }, Shown(gp.Trains));
        Assert.Equal(gp.Train1, gp.CabinMat.Select(m => m.GetTexture("_MainTex")));
        Assert.Equal(new[] { true, false, false, false, true }, Shown(gp.TrainControls, gp.Player, gp.DoorBtn, gp.CloseDoorBtn, gp.InnerCamDB));
        Assert.StartsWith("You Have The Control Now", gp.ObjectiveText.text);
        // While the objective shows, timeScale is 0; HideO restores 1 and shows the blackout, and
        // 0.25 s later both the blackout and the objective are gone.
        Assert.Equal((true, 0f), (gp.Objective.activeSelf, Time.timeScale));
        gp.HideO();
        Assert.Equal((true, 1f), (gp.BlackOut.activeSelf, Time.timeScale));
        Engine.Run(0.25f);
        Assert.False(gp.BlackOut.activeSelf || gp.Objective.activeSelf);
    }

    [Fact]
    public void EscapeLevelGetsTheOnFootControls()
    {
        // Build(1) gives the on-foot level: the five player controls start hidden and must be
        // shown after the first frame, while the train controls stay off.
        var gp = TrainLevel.Build(1).gameplay;
        foreach (var o in new[] { gp.Player, gp.Joystick, gp.TpsCam, gp.HealthBar, gp.HitBtn }) o.SetActive(false);
        Engine.Frame();
        Assert.All(Shown(gp.Player, gp.Joystick, gp.TpsCam, gp.HealthBar, gp.HitBtn), Assert.True);
        Assert.All(Shown(gp.TrainControls, gp.DoorBtn, gp.CloseDoorBtn), Assert.False);
    }

    [Fact]
    public void SliderDrivesTheTrainAndBrakesPushBack()
    {
        var level = TrainLevel.Build();
        var cart = new GameObject("Cart").AddComponent<Rigidbody>();
        // The cart starts kinematic so the test can see the slider release both bodies and later
        // lock them again together.
        cart.isKinematic = true;
        level.movement.engineNcarts = new[] { level.engine, cart };
        var wheel = Add<TyreSpin>("Wheel");
        wheel.Train = level.engine;
        wheel.x = 1;
        Engine.Frame();
        level.gameplay.HideO();
        // A slider value of 0.4 does not move the train: both bodies stay kinematic, and the
        // distance read here is the baseline.
        level.movement.speedSlider.value = 0.4f;
        Engine.Run(1);
        Assert.True(level.engine.isKinematic && cart.isKinematic);
        var distance = int.Parse(level.movement.DistanceText.text);
        level.movement.speedSlider.value = 0.5f;
        // At 0.5 for 4 s the z velocity settles near 1; the speed text is the floor of three times
        // that, so 1.0 gives "3 km", the distance falls, and the wheel's x angle ends between 1
        // and 12 degrees.
        Engine.Run(4);
        Assert.False(level.engine.isKinematic || cart.isKinematic);
        float speed = level.engine.velocity.z;
        Assert.InRange(speed, 0.95f, 1.05f);
        Assert.Equal(Mathf.FloorToInt(speed * 3) + " km", level.movement.speedText.text);
        Assert.True(int.Parse(level.movement.DistanceText.text) < distance);
        Assert.InRange(wheel.transform.localEulerAngles.x, 1, 12);
        level.movement.speedSlider.value = 0;
        Engine.Frame();
        // Velocity is set along x with the slider at 0, so the brake check sees x fall while z
        // stays zero.
        level.engine.velocity = new Vector3(speed, 0, 0);
        level.movement.ApplyBracks();
        Engine.Run(1);
        float braked = level.engine.velocity.x;
        Assert.True(braked < speed && level.engine.velocity.z == 0);
        // Once the brakes are released, speed after another second stays within 0.001 below the
        // braked value.
        level.movement.dontApplyBracks();
        Engine.Run(1);
        Assert.InRange(level.engine.velocity.x, braked - 0.001f, braked);
        level.movement.stopMovingTrain();
        Assert.True(level.engine.isKinematic && cart.isKinematic);
    }

    [Fact]
    public void TrackSliderSnapsToZonesAndGoesStraightUnlessCrossing()
    {
        var track = Add<SliderControler>("TrackSlider");
        // With minValue -1 the slider spans three zones; the starting value 0 lights only the
        // centre light green.
        track.slider.minValue = -1;
        var lights = new[] { track.LeftLight, track.CenterLight, track.RightLight }.Select(l => l.AddComponent<Image>()).ToArray();
        Engine.Frame();
        Color[] Lit(int i) => Enumerable.Range(0, 3).Select(j => j == i ? Color.green : Color.red).ToArray();
        Assert.Equal(0f, track.slider.value);
        Assert.Equal(Lit(1), lights.Select(l => l.color));
        // Each value snaps to its zone's centre, -0.7 to -1, 0.2 to 0 and 0.7 to 1, lighting that
        // zone and setting only its move flag.
        foreach (var (value, snapped, zone) in new[] { (-0.7f, -1f, 0), (0.2f, 0f, 1), (0.7f, 1f, 2) })
        {
            track.slider.value = value;
            Engine.Frame();
            Assert.Equal(snapped, track.slider.value);
            Assert.Equal(Lit(zone), lights.Select(l => l.color));
            Assert.Equal(new[] { zone == 0, zone == 1, zone == 2 }, new[] { track.moveLeft, track.moveCenter, track.moveRight });
        }
        // GoStraight sets the slider to 1 while a crossing slider is active, and otherwise to 0
        // with the centre light lit.
        track.isCrossingSliderActive = true;
        track.GoStraight();
        Assert.Equal(1, track.slider.value);
        track.isCrossingSliderActive = false;
        track.GoStraight();
        Assert.Equal(0f, track.slider.value);
        Assert.Equal(Lit(1), lights.Select(l => l.color));
    }

    [Fact]
    public void LevelScreensPauseResumeReplayAdvanceAndGoHome()
    {
        var level = TrainLevel.Build();
        var gp = level.gameplay;
        var gm = level.manager;
        Engine.Frame();
        gp.HideO();
        // Loading Level first gives Engine.Scenes a starting entry, so the replay shows up as a
        // second load of the same scene.
        Application.LoadLevel("Level");
        // Log captures console output: pausing must print the ad message, show the pause menu and
        // set timeScale to 0.
        Assert.Contains("Ad: game paused", Log(gp.PauseBtn));
        Assert.Equal((true, 0f), (gm.pauseMenu.activeSelf, Time.timeScale));
        gp.ResumeBtn();
        Assert.Equal((true, false, 1f), (level.sounds.BtnAudioSource.isPlaying, gm.pauseMenu.activeSelf, Time.timeScale));
        gp.ReplayBtn();
        Assert.Equal(new[] { "Level", "Level" }, Engine.Scenes);
        Assert.True(gm.LoadingScreen.activeSelf);
        // Next level unlocks levelTwo, sets currentLevel and SelectedLevel to 1, and loads the
        // loading scene.
        gp.NextLevelBtn();
        Assert.Equal((1, 1, 1, "loading"), (PlayerPrefs.GetInt("levelTwo"), PlayerPositionManager.currentLevel, PlayerPrefs.GetInt("SelectedLevel"), Application.loadedLevelName));
        // timeScale is forced to 0 so HomeBtn is seen setting it back to 1.
        Time.timeScale = 0;
        gp.HomeBtn();
        Assert.Equal(("MainMenu", 1f), (Application.loadedLevelName, Time.timeScale));
        gp.LevelComplete();
        Assert.Equal((true, 0f), (gm.levelCompleteMenu.activeSelf, Time.timeScale));
        // The crash screen is shown and time restored first, so LevelFailed is seen hiding the one
        // and pausing the other.
        gm.crashedScreen.SetActive(true);
        Time.timeScale = 1;
        gp.LevelFailed();
        Assert.Equal((true, false, 0f), (gm.levelFailedMenu.activeSelf, gm.crashedScreen.activeSelf, Time.timeScale));
    }

    [Fact]
    public void GameManagerPicksTheDriverAndMarksTheFirstLogin()
    {
        var gm = TrainLevel.Build().manager;
        // Both drivers start hidden and the loading screen shown; with no 1stLogin key the police
        // driver appears, the loading screen hides, and the key is written as 0.
        gm.PoliceDriver.SetActive(false);
        gm.PrisonerDriver.SetActive(false);
        gm.LoadingScreen.SetActive(true);
        Engine.Frame();
        Assert.Equal(new[] { true, false, false }, Shown(gm.PoliceDriver, gm.PrisonerDriver, gm.LoadingScreen));
        Assert.Equal((true, 0), (PlayerPrefs.HasKey("1stLogin"), PlayerPrefs.GetInt("1stLogin")));
        // A second build after a reset, with 1stLogin already 1 and level 3, picks the prisoner
        // driver and leaves the key at 1.
        Engine.Reset();
        PlayerPrefs.SetInt("1stLogin", 1);
        gm = TrainLevel.Build(3).manager;
        gm.PoliceDriver.SetActive(false);
        gm.PrisonerDriver.SetActive(false);
        Engine.Frame();
        Assert.Equal(new[] { false, true }, Shown(gm.PoliceDriver, gm.PrisonerDriver));
        Assert.Equal(1, PlayerPrefs.GetInt("1stLogin"));
    }

    [Fact]
    public void HornPlaysAndRefuellingEndsInTapToContinue()
    {
        var level = TrainLevel.Build();
        var gm = level.manager;
        Engine.Frame();
        level.gameplay.HideO();
        // The horn plays through the button audio source and sets IsHornPlaying; HornStop clears
        // both.
        gm.Horn();
        Assert.True(level.sounds.BtnAudioSource.isPlaying && gm.IsHornPlaying);
        gm.HornStop();
        Assert.False(level.sounds.BtnAudioSource.isPlaying || gm.IsHornPlaying);
        var fuel = new[] { gm.filler1, gm.filler2, gm.filler3, gm.filler4, gm.OilfillingBar };
        // The fuel parts and the continue button start hidden. After the filler click, the fuel
        // parts and the filler button stay shown through 8.9 s and are all hidden by 9.1 s, when
        // the continue button appears.
        foreach (var o in fuel) o.SetActive(false);
        gm.taptoContinueBtn.SetActive(false);
        gm.FillerBtnClick();
        Engine.Run(8.9f);
        Assert.All(Shown(fuel.Append(gm.fillerBtn).ToArray()), Assert.True);
        Engine.Run(0.2f);
        Assert.All(Shown(fuel.Append(gm.fillerBtn).ToArray()), Assert.False);
        Assert.True(gm.taptoContinueBtn.activeSelf);
    }
}
