/*
 * Checks level hazards and camera control on a built train level. Hazard tests fire
 * OnCollisionEnter or OnTriggerEnter through SendMessage with a collider tagged "train", or an
 * untagged one, and then check explosions, crash and result menus, warnings, and colliders that
 * come and go over time. Camera tests drive GameManager's views, whose seven markers sit at x =
 * 0..6 so the chosen view can be read from the forCamra position. They also cover the follow
 * camera's settings, drag orbit, pinch zoom, the orbit camera, and the margin check that picks
 * between orbit and follow.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class HazardCameraTests : SceneTest
{
    static Collider Train()
    {
        var train = Add<BoxCollider>("Train");
        // The crash test tells this tag apart from an untagged car collider.
        train.gameObject.tag = "train";
        return train;
    }

    /// <summary>The camera rig a train level gives GameManager: seven views, orbit, zoom and the follow camera.</summary>
    static AutoCam Rig(GameManager gm)
    {
        // Each view marker sits at x equal to its index, so a camera position identifies the
        // chosen view.
        gm.camPositions = Enumerable.Range(0, 7).Select(i => new GameObject("View" + i).transform).ToArray();
        for (int i = 0; i < 7; i++) gm.camPositions[i].position = new Vector3(i, 0, 0);
        gm.CameraMain.AddComponent<DragMouseOrbit>();
        gm.CameraMain.AddComponent<PinchZoom>();
        // The AutoCam is returned so tests can read the height, distance and height ratio each
        // view leaves on it.
        return gm.CameraMain.AddComponent<AutoCam>();
    }

    [Fact]
    public void RailBlockExplodesAndCrashesTheTrainOrCompletesAfterTheStation()
    {
        var level = TrainLevel.Build();
        Rig(level.manager);
        var block = Add<RailBlock>("RailBlock");
        block.destHandler = level.station;
        // The main camera starts off so that the crash switching it back on can be seen.
        level.manager.CameraMain.SetActive(false);
        Engine.Frame();
        level.gameplay.HideO();
        // A nonzero engine velocity lets the test see the crash stop the train.
        level.engine.velocity = new Vector3(0, 0, 8);
        // The fake Collision carries the engine as the other object and one contact point, where
        // the explosion is expected to appear.
        var hit = new Collision { gameObject = level.engine.gameObject, contacts = new[] { new ContactPoint { point = new Vector3(1, 2, 3) } } };
        block.SendMessage("OnCollisionEnter", hit);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("explosionPrefab(Clone)").transform.position);
        Assert.True(level.sounds.Explosion.isPlaying && level.manager.crashedScreen.activeSelf && level.manager.CameraMain.activeSelf);
        // Camera index 3 is the front view, as in the view table further down.
        Assert.Equal((3, Vector3.zero), (GameManager.currentCam, level.engine.velocity));
        // The failed-level menu appears about four seconds after the crash: not yet at 3.9 s, but
        // shown by 4.1 s.
        Engine.Run(3.9f);
        Assert.False(level.manager.levelFailedMenu.activeSelf);
        Engine.Run(0.2f);
        Assert.True(level.manager.levelFailedMenu.activeSelf);
        // With the station marked done, the same hit opens the level-complete menu at once
        // instead.
        level.station.Done = true;
        block.SendMessage("OnCollisionEnter", hit);
        Assert.True(level.manager.levelCompleteMenu.activeSelf);
    }

    [Fact]
    public void TrainCrashShowsTheImageThenFailsTheLevel()
    {
        var level = TrainLevel.Build();
        var crash = Add<TrainCrash>("Crash");
        crash.CrashImage.SetActive(false);
        Engine.Frame();
        level.gameplay.HideO();
        // A car collider without the train tag leaves the crash image hidden.
        crash.SendMessage("OnTriggerEnter", Add<BoxCollider>("Car"));
        Assert.False(crash.CrashImage.activeSelf);
        crash.SendMessage("OnTriggerEnter", Train());
        Assert.True(crash.CrashImage.activeSelf);
        // About a second after the train enters, the image hides again and the level fails.
        Engine.Run(1.05f);
        Assert.True(!crash.CrashImage.activeSelf && level.manager.levelFailedMenu.activeSelf);
    }

    [Fact]
    public void EarlyIndicatorWarnsAndStartsTheTraffic()
    {
        var sign = Add<EarlyIndicator>("Indicator");
        sign.textToShow = "Crossing ahead";
        var label = new GameObject("Label").AddComponent<Text>();
        // The label sits under the warning object, and the indicator's text is expected to show up
        // on it.
        label.transform.SetParent(sign.warning.transform);
        sign.warning.SetActive(false);
        sign.runTraffic = true;
        sign.trafficCar = Add<TrafficCar>("Car");
        // Half a second with no trigger shows the traffic car does not start on its own.
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, sign.trafficCar.transform.position);
        sign.SendMessage("OnTriggerEnter", Train());
        Assert.Equal((true, "Crossing ahead"), (sign.warning.activeSelf, label.text));
        Engine.Run(1);
        // The car covers ten units along z in the one second after the train entered.
        Assert.Equal(10, sign.trafficCar.transform.position.z, 3);
        sign.DisableWarning();
        Assert.False(sign.warning.activeSelf);
    }

    [Fact]
    public void CrossColliderHidesAfterASecondAndReturnsForTheTrain()
    {
        var cross = Add<EnableCrossCollider>("Cross");
        // The collider object stays on until about one second after start (on at 0.95 s, off at
        // 1.05 s). A train entering brings it back.
        Engine.Run(0.95f);
        Assert.True(cross.EnableCollider.activeSelf);
        Engine.Run(0.1f);
        Assert.False(cross.EnableCollider.activeSelf);
        cross.SendMessage("OnTriggerEnter", Train());
        Assert.True(cross.EnableCollider.activeSelf);
    }

    [Fact]
    public void InnerCamSetterSwitchesToTheInnerCameraForAnything()
    {
        var level = TrainLevel.Build();
        Rig(level.manager);
        var setter = Add<InnerCamSetter>("Tunnel");
        Engine.Frame();
        // RearCam first makes the main camera the active one, so the switch is visible. The
        // entering collider has no tag.
        level.manager.RearCam();
        setter.SendMessage("OnTriggerEnter", Add<BoxCollider>("Anything"));
        Assert.True(level.manager.CameraInner.activeSelf && !level.manager.CameraMain.activeSelf);
    }

    [Fact]
    public void CameraViewsSwitchMoveAndSetTheFollowCamera()
    {
        var level = TrainLevel.Build();
        var gm = level.manager;
        var follow = Rig(gm);
        // Selected train 2 decides which cab innerCam shows: index 2 of cabs, db_steam.
        SelectionManager.SELECTED_TRAIN = 2;
        Engine.Frame();
        var cabs = new[] { gm.db_brown, gm.db_blue, gm.db_steam, gm.db_defaultSteam };
        // Each row holds the view call, the camera index it sets, and the AutoCam height, distance
        // and target height ratio it should leave. The orbit flag says whether drag orbit and
        // pinch zoom come on, which happens only for the rear view.
        var views = new (Action view, int cam, float height, float distance, float ratio, bool orbit)[]
        {
            (gm.LeftCam, 0, 45.7f, 47.9f, 0.2f, false), (gm.RearCam, 1, 102.7f, 53.9f, 0f, true),
            (gm.RightCam, 2, 45.7f, 47.9f, 0.2f, false), (gm.FrontCam, 3, 5.9f, 17.1f, 0.5f, false),
            (gm.RearCamNear, 5, 26.5f, 45.7f, 0f, false),
        };
        foreach (var v in views)
        {
            // Starting each view with the inner camera on shows every outside view switching back
            // to the main camera and hiding all cabs.
            gm.CameraMain.SetActive(false);
            gm.CameraInner.SetActive(true);
            v.view();
            Assert.Equal((true, false, v.cam, gm.camPositions[v.cam].position), (gm.CameraMain.activeSelf, gm.CameraInner.activeSelf, GameManager.currentCam, gm.forCamra.transform.position));
            Assert.Equal((v.height, v.distance, v.ratio), (follow.height, follow.distance, follow.targetHeightRatio));
            Assert.Equal(new[] { v.orbit, v.orbit }, new[] { gm.CameraMain.GetComponent<DragMouseOrbit>().enabled, gm.CameraMain.GetComponent<PinchZoom>().enabled });
            Assert.DoesNotContain(cabs, c => c.activeSelf);
        }
        // Cabs and orbit controls are all turned on first, so innerCam's effect on each is
        // visible. Only the selected cab stays, and orbit and zoom go off.
        foreach (var c in cabs) c.SetActive(true);
        gm.CameraMain.GetComponent<DragMouseOrbit>().enabled = gm.CameraMain.GetComponent<PinchZoom>().enabled = true;
        gm.innerCam();
        Assert.Equal((true, false, 4, gm.camPositions[4].position), (gm.CameraInner.activeSelf, gm.CameraMain.activeSelf, GameManager.currentCam, gm.forCamra.transform.position));
        Assert.Equal(new[] { false, false, true, false }, cabs.Select(c => c.activeSelf));
        Assert.False(gm.CameraMain.GetComponent<DragMouseOrbit>().enabled || gm.CameraMain.GetComponent<PinchZoom>().enabled);
        // From the inner view (4), the first change goes to the rear view (1) with the inner
        // dashboard and drivers hidden. The second change returns to the inner camera at view 6
        // with them shown.
        gm.changeCameraNow();
        Assert.Equal((1, false, false), (GameManager.currentCam, gm.gpController.InnerCamDB.activeSelf, gm.Drivers.activeSelf));
        gm.changeCameraNow();
        Assert.Equal((true, true, true, false, gm.camPositions[6].position), (gm.gpController.InnerCamDB.activeSelf, gm.Drivers.activeSelf, gm.CameraInner.activeSelf, gm.CameraMain.activeSelf, gm.forCamra.transform.position));
        Assert.True(gm.db_steam.activeSelf);
    }

    [Fact]
    public void DragOrbitBuildsSpeedCoastsAndKeepsWithinItsLimits()
    {
        var orbit = Add<DragMouseOrbit>("Camera");
        orbit.target = new GameObject("Target").transform;
        // Horizontal limits of ±360 keep the first part of the test from being clamped.
        orbit.xMinLimit = -360;
        orbit.xMaxLimit = 360;
        Engine.Frame();
        // While a UI object is selected, dragging does nothing: 0.2 s of Mouse X leaves the yaw at
        // 0.
        EventSystem.current.currentSelectedGameObject = new GameObject("Button");
        Input.mouse[0] = true;
        Input.axes["Mouse X"] = 0.05f;
        Engine.Run(0.2f);
        Assert.Equal(0, orbit.transform.eulerAngles.y, 3);
        EventSystem.current.currentSelectedGameObject = null;
        // After a 0.05 s drag and release the yaw keeps growing. The second half-second adds less
        // than the first, so the coast slows.
        Engine.Run(0.05f);
        Input.mouse[0] = false;
        Engine.Frame();
        float released = orbit.transform.eulerAngles.y;
        Engine.Run(0.5f);
        float coasted = orbit.transform.eulerAngles.y;
        Engine.Run(0.5f);
        Assert.True(released > 0 && coasted > released && orbit.transform.eulerAngles.y - coasted < coasted - released);
        // The camera stays 5 units from the target throughout.
        Assert.Equal(5, Vector3.Distance(orbit.transform.position, orbit.target.position), 3);
        Engine.Run(5);
        orbit.target.rotation = Quaternion.Euler(0, 30, 0);
        orbit.xMinLimit = 10;
        orbit.xMaxLimit = 20;
        Input.mouse[0] = true;
        Engine.Frame();
        Input.axes["Mouse X"] = 0;
        Input.axes["Mouse Y"] = 10;
        Engine.Frame();
        // eulerAngles reports -20 as 340, and both angles are rounded to two places before
        // comparing.
        Assert.Equal((340.0, 50.0), (Math.Round(orbit.transform.eulerAngles.x, 2), Math.Round(orbit.transform.eulerAngles.y, 2)));
    }

    [Fact]
    public void DragOrbitZoomsWithinLimitsAndPullsInFrontOfABox()
    {
        var orbit = Add<DragMouseOrbit>("Camera");
        orbit.target = new GameObject("Target").transform;
        Engine.Frame();
        // A large scroll out stops at distance 15 and a large scroll in stops at 0.5, the two ends
        // of the zoom range.
        Input.axes["Mouse ScrollWheel"] = -10;
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0, -15), orbit.transform.position);
        Input.axes["Mouse ScrollWheel"] = 10;
        Engine.Frame();
        Assert.Equal(0.5f, orbit.distance);
        Input.axes["Mouse ScrollWheel"] = 0;
        orbit.distance = 10;
        // The unit box centred at z -4 has its near face at -3.5. With only layer 8 in the mask,
        // the camera is pulled to -3.5 in front of it while distance stays 10.
        var wall = Add<BoxCollider>("Wall");
        wall.gameObject.layer = 8;
        wall.transform.position = new Vector3(0, 0, -4);
        Engine.Frame();
        orbit.Layermask = 1 << 8;
        Engine.Frame();
        Assert.Equal((10f, -3.5f), (orbit.distance, (float)Math.Round(orbit.transform.position.z, 3)));
        // The expected values fit one 360-degree shift toward the range followed by a clamp. -370
        // shifts to -10. -800 shifts only to -440 and clamps to -90. 400 shifts to 40. 20, below
        // 310, shifts to 380, inside 310..410.
        Assert.Equal((-10f, -90f, 40f, 380f), (DragMouseOrbit.ClampAngle(-370, -90, 90), DragMouseOrbit.ClampAngle(-800, -90, 90), DragMouseOrbit.ClampAngle(400, 0, 90), DragMouseOrbit.ClampAngle(20, 310, 410)));
    }

    [Fact]
    public void OrbitCameraTurnsAroundItsTargetOnlyWhileHeld()
    {
        var orbit = Add<OrbitCameraScript>("Camera");
        orbit.Target = new GameObject("Target");
        orbit.transform.position = new Vector3(0, 0, -10);
        Input.axes["Mouse X"] = 1;
        // With the mouse button up, Mouse X does not move the camera.
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0, -10), orbit.transform.position);
        Input.mouse[0] = true;
        Engine.Frame();
        // One held frame turns the camera 0.1 degree about the target at radius 10. For so small
        // an angle, 10·sin(0.1°) equals 10·0.1·Deg2Rad to four places, and the minus sign shows
        // the move goes toward -x.
        Assert.Equal(-10 * Mathf.Deg2Rad * 0.1f, orbit.transform.position.x, 4);
        // The camera still faces the target from ten units away.
        Assert.Equal(Vector3.zero, orbit.transform.position + orbit.transform.forward * 10);
    }

    [Fact]
    public void PinchZoomChangesTheViewWithTwoTouchesWithinLimits()
    {
        var zoom = Add<PinchZoom>("Camera");
        Engine.Frame();
        // Touch 0 stays at the origin and touch 1 ends at x = to after moving by to - from, so the
        // finger gap changes from from to to.
        void Pinch(float from, float to, int count = 2)
        {
            Input.touches.Clear();
            for (int i = 0; i < count; i++)
                Input.touches.Add(new Touch { position = new Vector2(i * to, 0), deltaPosition = new Vector2(i * (to - from), 0) });
            Engine.Frame();
        }
        Pinch(80, 100);
        Assert.Equal(56, zoom.camera.fieldOfView, 3);
        // A single touch leaves the view unchanged.
        Pinch(80, 100, 1);
        Assert.Equal(56, zoom.camera.fieldOfView, 3);
        // Big pinches stop at the field-of-view limits 79.9 and 15.
        Pinch(1000, 10);
        Assert.Equal(79.9f, zoom.camera.fieldOfView);
        Pinch(10, 1000);
        Assert.Equal(15, zoom.camera.fieldOfView);
        zoom.camera.orthographic = true;
        // In orthographic mode the size moves instead of the field of view, and a shrinking gap
        // raises it. Its lower limit is 0.1.
        Pinch(100, 80);
        Assert.Equal(9, zoom.camera.orthographicSize, 3);
        Pinch(10, 1000);
        Assert.Equal(0.1f, zoom.camera.orthographicSize);
    }

    [Fact]
    public void MouseTestOrbitsOnlyForPressesInsideTheScaledMargins()
    {
        // With a 1280-pixel screen height, the margins come out as 200 and 160.
        Screen.height = 1280;
        var rig = new GameObject("MultipurposeCameraRig");
        var orbit = rig.AddComponent<DragMouseOrbit>();
        var follow = rig.AddComponent<AutoCam>();
        var mouse = Add<MouseTest>("MouseTest");
        Engine.Frame();
        Assert.Equal((200f, 160f, false, true), (mouse.xMargin, mouse.yMargin, orbit.enabled, follow.enabled));
        Input.mouse[0] = true;
        // A press at 201,161 is just inside both margins and hands control to drag orbit. A press
        // at 1720,640 hands it back to the follow camera.
        Input.mousePosition = new Vector3(201, 161, 0);
        Engine.Frame();
        Assert.Equal((true, false), (orbit.enabled, follow.enabled));
        Input.mousePosition = new Vector3(1720, 640, 0);
        Engine.Frame();
        Assert.Equal((false, true), (orbit.enabled, follow.enabled));
    }
}
