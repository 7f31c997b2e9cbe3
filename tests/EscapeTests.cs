/*
 * Tests the escape level's chase, combat and capture scripts. Escape builds the level with
 * TrainLevel.Build(1), a player tagged MyPlayer and enemies along z, and fills the shared level
 * and player fields, so every test calls it first. Play then runs one frame and calls HideO on
 * level.gameplay before any time passes. Engine.Run advances the clock, and the assertions check
 * positions, health-bar scales, animator flags and which level menu shows, usually just before and
 * just after an expected event.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class EscapeTests : SceneTest
{
    TrainLevel level;
    ThirdPersonCharacter player;

    /// <summary>The escape level with the player at the origin and enemies along z.</summary>
    GameObject[] Escape(params float[] enemyPositions)
    {
        level = TrainLevel.Build(1);
        player = new GameObject("Player") { tag = "MyPlayer" }.AddComponent<ThirdPersonCharacter>();
        player.gameObject.AddComponent<Animator>();
        // Makes one enemy per z value, each with an Animator and a PlayerHandler, in the order
        // given; with no values only the level and player exist.
        return enemyPositions.Select(z =>
        {
            var enemy = new GameObject("Enemy");
            enemy.transform.position = new Vector3(0, 0, z);
            enemy.AddComponent<Animator>();
            TrainLevel.Add<PlayerHandler>(enemy);
            return enemy;
        }).ToArray();
    }

    void Play()
    {
        Engine.Frame();
        level.gameplay.HideO();
    }

    [Fact]
    public void EnemyChasesThePlayerOnlyWithinTwelveUnits()
    {
        // At z 13 the enemy is 13 units from the player, beyond the twelve-unit range, so no path
        // is expected.
        var enemy = Escape(13)[0];
        var agent = enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<NavMeshController>().myPlayer = player.gameObject;
        Play();
        Engine.Run(0.5f);
        Assert.False(agent.hasPath);
        player.transform.position = new Vector3(0, 0, 2);
        Engine.Run(1);
        // Once the player moves to z 2, the 11-unit gap is in range; in one second the enemy
        // covers 3.5 units (13 - 3.5 = 9.5), and the Speed float is expected to match that 3.5.
        Assert.Equal(new Vector3(0, 0, 9.5f), enemy.transform.position);
        Assert.Equal(3.5f, enemy.GetComponent<Animator>().GetFloat("Speed"), 3);
    }

    [Fact]
    public void EnemyInReachHitsThePlayerAndItsBlowsLandTwoSecondsLater()
    {
        var enemy = Escape(1)[0].GetComponent<PlayerHandler>();
        enemy.mindistance = 2;
        enemy.PlayerHealthBar.transform.localScale = new Vector3(0, 1, 1);
        Play();
        Engine.Run(1);
        Assert.True(enemy.playerAnim.GetBool("isHit"));
        // At z 3 the enemy is out of reach, yet the blow already thrown still lands: the bar is
        // still 0 at 1.95 s and holds one 0.002 blow by 3.05 s.
        enemy.transform.position = new Vector3(0, 0, 3);
        Engine.Run(0.95f);
        Assert.False(enemy.playerAnim.GetBool("isHit"));
        Assert.Equal(0, enemy.PlayerHealthBar.transform.localScale.x);
        Engine.Run(1.1f);
        Assert.Equal(0.002f, enemy.PlayerHealthBar.transform.localScale.x, 4);
        // Back in reach with the bar at 0.999, one more 0.002 blow takes it past 1, and the failed
        // menu is expected.
        enemy.PlayerHealthBar.transform.localScale = new Vector3(0.999f, 1, 1);
        enemy.transform.position = new Vector3(0, 0, 1);
        Engine.Run(2.05f);
        Assert.True(level.manager.levelFailedMenu.activeSelf);
    }

    [Fact]
    public void PunchesHitEnemiesInReachEveryHalfSecondAndTwoKillsCompleteTheLevel()
    {
        var enemies = Escape(2, 5).Select(e => e.AddComponent<EnemyHealthManager>()).ToArray();
        // With a reach of 3, the enemy at 2 can be punched and the one at 5 cannot.
        var punches = TrainLevel.Add<EnemyScriptController>(player.gameObject);
        punches.Player = player.gameObject;
        punches.mindistance = 3;
        Play();
        player.isHit = true;
        Engine.Run(0.55f);
        // 0.55 s of isHit takes the near enemy from 100 to 25 and leaves the far one at 100; with
        // isHit off, the next second changes nothing.
        Assert.Equal(new[] { 25f, 100f }, enemies.Select(e => e.CurrentHealth));
        player.isHit = false;
        Engine.Run(1);
        Assert.Equal(25, enemies[0].CurrentHealth);
        player.isHit = true;
        Engine.Run(0.55f);
        player.isHit = false;
        Assert.Equal(new[] { true, false }, enemies.Select(e => e.isDead && e.Anim.GetBool("Dead")));
        // The kill is counted between 2.9 s and 3.1 s after the death, and a second later the dead
        // enemy compares equal to null.
        Engine.Run(2.9f);
        Assert.Equal(0, punches.killmannumber);
        Engine.Run(0.2f);
        Assert.Equal(1, punches.killmannumber);
        Engine.Run(1);
        Assert.Equal(new[] { true, false }, enemies.Select(e => e == null));
        // With the second enemy moved into reach, 4.2 s of isHit gives the second kill and the
        // complete menu.
        enemies[1].transform.position = new Vector3(0, 0, 2);
        player.isHit = true;
        Engine.Run(4.2f);
        Assert.Equal(2, punches.killmannumber);
        Assert.True(level.manager.levelCompleteMenu.activeSelf);
    }

    [Fact]
    public void FinishingBlowKillsTheEnemyAtTheKillIndex()
    {
        var enemies = Escape(2, 4);
        var punches = TrainLevel.Add<EnemyScriptController>(player.gameObject);
        // killmannumber 1 selects the second enemy from Escape for KiDramaAeYaar, which fills the
        // gangster bar to 1 at once.
        punches.killmannumber = 1;
        punches.GangsterHealthBar.transform.localScale = new Vector3(0, 1, 1);
        Play();
        punches.KiDramaAeYaar();
        Assert.Equal(1, punches.GangsterHealthBar.transform.localScale.x);
        Assert.Equal(new[] { false, true }, enemies.Select(e => e.GetComponent<Animator>().GetBool("Dead")));
        // That enemy stays active until between 5.9 s and 6.1 s; the first is never touched.
        Engine.Run(5.9f);
        Assert.True(enemies[1].activeSelf);
        Engine.Run(0.2f);
        Assert.Equal(new[] { true, false }, enemies.Select(e => e.activeSelf));
    }

    [Fact]
    public void GangsterBarFillsCapsAtTwoAndKillsOnce()
    {
        // Each enemy gets a Body child, expected to be hidden on death, and an empty bar that
        // grows 0.8 per Damage.
        var enemies = Escape(2, 3).Select(e =>
        {
            new GameObject("Body").transform.SetParent(e.transform);
            var health = TrainLevel.Add<EnemyHealthManager2>(e);
            health.GangsterHealthBar.transform.localScale = new Vector3(0, 1, 1);
            health.healthScaleFactor = 0.8f;
            return health;
        }).ToArray();
        Play();
        var enemy = enemies[0];
        player.GetComponent<Animator>().SetBool("playerReaction", true);
        enemy.Anim.SetBool("isPunching", true);
        enemy.Damage();
        enemy.Damage();
        // Two hits give 2 × 0.8 = 1.6, still alive.
        Assert.Equal((1.6f, false), (enemy.GangsterHealthBar.transform.localScale.x, enemy.isDead));
        // Two more would reach 3.2, but the bar is expected to stop at 2; splitting the log on the
        // kill message gives two parts, so that message was logged once.
        var deaths = Log(() => { enemy.Damage(); enemy.Damage(); }).Split("Gangster health bar: 2");
        Assert.Equal(2, deaths.Length);
        Assert.Equal((2f, true, false, false, true), (enemy.GangsterHealthBar.transform.localScale.x, enemy.isDead, enemy.transform.GetChild(0).gameObject.activeSelf, enemy.Anim.GetBool("isPunching"), enemy.Anim.GetBool("isDead")));
        Assert.False(player.GetComponent<Animator>().GetBool("playerReaction"));
        Engine.Run(3.05f);
        Assert.Equal((false, 0f), (enemy.gameObject.activeSelf, enemy.GangsterHealthBar.transform.localScale.x));
        // JumpDamage takes a fresh bar straight to 2 and kills at once.
        enemies[1].JumpDamage();
        Assert.Equal((2f, true, true), (enemies[1].GangsterHealthBar.transform.localScale.x, enemies[1].isDead, enemies[1].Anim.GetBool("isJumpReaction")));
    }

    [Fact]
    public void CaughtPlayerFailsTheLevelHalfASecondLater()
    {
        Escape();
        var hulk = Add<HulkCaught>("Hulk");
        Play();
        // A collider that is not the player's, here the Guard's, is expected not to fail the
        // level.
        hulk.SendMessage("OnTriggerEnter", Add<BoxCollider>("Guard"));
        Engine.Run(1);
        Assert.False(level.manager.levelFailedMenu.activeSelf);
        hulk.SendMessage("OnTriggerEnter", player.gameObject.AddComponent<BoxCollider>());
        // The player's collider fails the level between 0.45 s and 0.55 s after the trigger.
        Engine.Run(0.45f);
        Assert.False(level.manager.levelFailedMenu.activeSelf);
        Engine.Run(0.1f);
        Assert.True(level.manager.levelFailedMenu.activeSelf);
    }
}
