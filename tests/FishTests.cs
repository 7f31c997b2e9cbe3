/*
 * Checks the fish controller with a scene harness: Engine advances simulated time, Input fakes
 * keys, axes and the mouse, and SendMessage calls behaviour methods by name. A helper builds a
 * fish with a Rigidbody and reads its forward speed as velocity x. The tests cover swimming,
 * boost, health drain, turning, eating one prey at a time, the attack cooldown, gravity switching
 * on water messages, and three small behaviours that move, push and log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FishTests : SceneTest
{
    FishSimulator Fish()
    {
        var fish = Add<FishSimulator>("Fish");
        fish.gameObject.AddComponent<Rigidbody>();
        fish.AttackedPrey = null;
        // One frame runs before returning, so each test starts after the fish's first update.
        Engine.Frame();
        return fish;
    }

    static float Speed(FishSimulator fish) => fish.GetComponent<Rigidbody>().velocity.x;

    [Fact]
    public void FishSwimsBoostsStarvesAndTurnsWithTheKeys()
    {
        var fish = Fish();
        Input.keys.Add(KeyCode.UpArrow);
        // Holding UpArrow gives 2.5 after half a second but only 5 after 1.5 seconds. Speed grows
        // 5 per second and then stops at 5.
        Engine.Run(0.5f);
        Assert.Equal(2.5f, Speed(fish), 2);
        Engine.Run(1);
        Assert.Equal(5, Speed(fish), 3);
        // Adding Space raises that ceiling to 7.5.
        Input.keys.Add(KeyCode.Space);
        Engine.Run(0.6f);
        Assert.Equal(7.5f, Speed(fish), 3);
        Input.keys.Clear();
        Engine.Run(0.3f);
        Assert.Equal(3.5f * 1.2f, Speed(fish), 1);
        // After release, speed falls off and 1.5 seconds later sits at exactly zero, not below it.
        Engine.Run(1.5f);
        Assert.Equal(0, Speed(fish));
        // The on-screen forward and boost buttons stand in for the two keys and reach the same 7.5
        // within two seconds.
        fish.ForwardButtonDown();
        fish.ToggleBoost();
        Engine.Run(2);
        Assert.Equal(7.5f, Speed(fish), 3);
        fish.ForwardButtonUp();
        // 5.9 is all the simulated time run so far (0.5 + 1 + 0.6 + 0.3 + 1.5 + 2). Health is
        // expected to drain 0.1 per second whether the fish was swimming, boosting or stopped.
        Assert.Equal(100 - 0.1f * 5.9f, fish.CurrentHealth, 2);
        // W and S turn about z, and A and D about y, by one degree per press, with eulerAngles
        // reporting minus one as 359. The second frame after release checks that the turn does not
        // continue.
        foreach (var (key, turn) in new[] { (KeyCode.W, new Vector3(0, 0, 1)), (KeyCode.S, new Vector3(0, 0, 359)), (KeyCode.A, new Vector3(0, 359, 0)), (KeyCode.D, new Vector3(0, 1, 0)) })
        {
            fish.transform.rotation = Quaternion.identity;
            Input.keys.Add(key);
            Engine.Frame();
            Input.keys.Clear();
            Engine.Frame();
            Assert.Equal(turn, fish.transform.eulerAngles);
        }
    }

    [Fact]
    public void FishHoldsOnePreyAtATimeAndAttacksAtMostOnceASecond()
    {
        var fish = Fish();
        var prey = new GameObject("Prey");
        var next = new GameObject("NextPrey");
        fish.CurrentHealth = 95;
        // This second EatPrey arrives while the first prey is still held and is expected to be
        // ignored, so next keeps no parent.
        fish.EatPrey(prey);
        fish.EatPrey(next);
        // The eaten prey hangs from the mouth joint at 0.8 scale, and health goes from 95 to 100.
        Assert.Equal((fish.MouthJoint.transform, new Vector3(0.8f, 0.8f, 0.8f), 100f), (prey.transform.parent, prey.transform.localScale, fish.CurrentHealth));
        Assert.True(next.transform.parent == null && !fish.ManualAttackButton.activeSelf && fish.AnimationController.GetBool("Attack"));
        // About two seconds after eating, the held prey is destroyed (Unity's == reports it as
        // null) and the mouth is free for next.
        Engine.Run(2.05f);
        Assert.True(prey == null && !fish.AnimationController.GetBool("Attack"));
        fish.EatPrey(next);
        Assert.Equal(fish.MouthJoint.transform, next.transform.parent);
        Engine.Run(2.05f);
        // The attack is still on at 0.95 s after this press. If the press at 0.5 s had restarted
        // it, it would last past 1.45 s. Its ending by 1.05 s shows the second press was ignored.
        fish.ManualAttackButtonPressed();
        Engine.Run(0.5f);
        fish.ManualAttackButtonPressed();
        Engine.Run(0.45f);
        Assert.True(fish.AnimationController.GetBool("Attack"));
        Engine.Run(0.1f);
        Assert.False(fish.AnimationController.GetBool("Attack"));
    }

    [Fact]
    public void WaterMessagesSwitchBetweenSurfaceAndUnderwater()
    {
        var fish = Fish();
        var body = fish.GetComponent<Rigidbody>();
        // Turn holds a pitch key for one frame before sending the message, so each message follows
        // a W or S turn.
        void Turn(KeyCode key, string message)
        {
            Input.keys.Add(key);
            Engine.Frame();
            Input.keys.Clear();
            fish.SendMessage(message);
        }
        fish.ForwardButtonDown();
        // After a W turn, top contact turns gravity on. After an S turn, either top contact or its
        // loss turns it off.
        Turn(KeyCode.W, "TestPlayerStateOnWaterTopCollission");
        Assert.True(body.useGravity);
        Turn(KeyCode.S, "TestPlayerStateOnWaterTopCollission");
        Assert.False(body.useGravity);
        Turn(KeyCode.W, "TestPlayerStateOnWaterTopCollission");
        Assert.True(body.useGravity);
        Turn(KeyCode.S, "TestPlayerStateOnWaterTopNotColliding");
        Assert.False(body.useGravity);
        // After the up-collision message, losing top contact turns gravity on. Later, with forward
        // released, losing top contact still leaves it on.
        fish.SendMessage("TestPlayerStateOnWaterUpCollission");
        fish.SendMessage("TestPlayerStateOnWaterTopNotColliding");
        Assert.True(body.useGravity);
        fish.SendMessage("TestPlayerStateOnWaterUpNotColliding");
        fish.ForwardButtonUp();
        fish.SendMessage("TestPlayerStateOnWaterTopNotColliding");
        Assert.True(body.useGravity);
    }

    [Fact]
    public void SmallBehavioursMovePushTurnAndLog()
    {
        var mover = Add<MoveForward>("Mover");
        mover.transform.rotation = Quaternion.Euler(0, 90, 0);
        var pushed = Add<ForceTest>("Pushed");
        pushed.gameObject.AddComponent<Rigidbody>();
        pushed.RotateValue = 90;
        Add<Testing>("Testing");
        // Log captures console output. One simulated second runs 60 updates, and trailing dots and
        // carriage returns are stripped before comparing.
        var log = Log(() => Engine.Run(1)).Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(new[] { "Inside awake", "Inside start" }.Concat(Enumerable.Repeat("Inside update", 60)), log.Select(l => l.TrimEnd('.', '\r')));
        // Facing 90 degrees about y, the mover advances one unit along x in that second.
        Assert.Equal(new Vector3(1, 0, 0), mover.transform.position);
        Assert.Equal(90, pushed.transform.eulerAngles.y, 2);
        var velocity = pushed.GetComponent<Rigidbody>().velocity;
        // The push leaves the body moving toward +x and -z while its yaw stays at 90.
        Assert.True(velocity.x > 0 && velocity.z < 0);
    }
}
