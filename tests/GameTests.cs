/*
 * xUnit checks that drive the game through Scenes.Load and Scenes.Run and read results from
 * World.objects and component fields. Each test starts from a fresh Load, but Input, Time.time and
 * the console writer are static and carry over, so helpers set held axes themselves.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Axes are set before loading so the first frames see them; the Samurai is returned so a test
    /// can drop it.
    /// </summary>
    static GameObject City(params string[] axes) {
        Input.heldAxes = axes.ToHashSet();
        Scenes.Load("CityScene");
        return GameObject.Find("Samurai");
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static Vector3[] Stars() => World.objects.Where(o => o.name == "Shuriken").Select(o => o.GetComponent<Rigidbody>().velocity).ToArray();

    /// <summary>
    /// Fire1 for one frame, then a second with nothing held so the star can travel.
    /// </summary>
    static void Throw() {
        Input.heldAxes = new() { "Fire1" };
        Scenes.Run(0.02f);
        Input.heldAxes.Clear();
        Scenes.Run(1);
    }

    static void RunUntil(Func<bool> done) {
        for (int frame = 0; frame < 2000 && !done(); frame++) Scenes.Run(0.02f);
    }

    [Fact]
    public void AnyKeyLeavesTitleForCity() {
        Scenes.Load("Title");
        Scenes.Run(1);
        Assert.NotNull(GameObject.Find("Title"));
        Input.anyKeyDown = true;
        Scenes.Run(0.02f);
        Assert.NotNull(GameObject.Find("GameManager"));
    }

    [Fact]
    public void HandsThrowAlongParentForwardAtFireRate() {
        World.objects.Remove(City("Fire1"));
        Find<Transform>("Keyboard").Rotate(0, 90, 0);
        Scenes.Run(1);
        Input.heldAxes = new() { "Fire2" };
        Scenes.Run(0.02f);
        // Expects three stars: two with x speed 30, matching the turned Keyboard's forward of (1,
        // 0, 0), and one with none.
        Assert.Equal(new[] { 30f, 30f, 0f }, Stars().Select(v => MathF.Round(v.x)));
    }

    [Fact]
    public void StarIsRemovedOnFirstContactOrOutOfSight() {
        var samurai = City().GetComponent<Samurai>();
        Throw();
        Assert.Equal((2, 0), (samurai.lifepoints, Stars().Length));
        Find<Transform>("Keyboard").Rotate(0, 90, 0);
        Throw();
        Assert.Single(Stars());
        // At the speed of 30 checked above, the missed star is about 30 units out after Throw and
        // about 120 after three more seconds, past the stub's 100-unit limit.
        Scenes.Run(3);
        Assert.Empty(Stars());
    }

    [Fact]
    public void SamuraiDiesOnceAndIsGoneLater() {
        var samurai = City("Fire1", "Fire2");
        var gameManager = Find<GameManager>("GameManager");
        RunUntil(() => gameManager.killedEnemies > 0);
        Assert.False(samurai.GetComponent<CapsuleCollider>().enabled);
        Scenes.Run(2.4f);
        Assert.Contains(samurai, World.objects);
        Scenes.Run(0.2f);
        Assert.Equal((false, 1), (World.objects.Contains(samurai), gameManager.killedEnemies));
    }

    [Fact]
    public void SamuraiAtTowerStrikesEveryThreeSeconds() {
        var samurai = City().transform;
        var tower = Find<Tower>("TowerArea");
        var sword = Find<Transform>("Sword");
        RunUntil(() => tower.lifepoints < 9);
        var z = samurai.position.z;
        Assert.Equal(50, sword.rotation.eulerAngles.y);
        // After the first strike (9 to 6 with strength 3) the tower stays at 6 for 2.9 s and drops
        // to 3 within 0.2 s more.
        Scenes.Run(2.9f);
        Assert.Equal((6, 0f, z), (tower.lifepoints, sword.rotation.eulerAngles.y, samurai.position.z));
        Scenes.Run(0.2f);
        Assert.Equal(3, tower.lifepoints);
        Find<Transform>("Keyboard").Rotate(0, 180, 0);
        Throw();
        Throw();
        Throw();
        Assert.Equal(3, tower.lifepoints);
    }

    [Fact]
    public void TowerBelowOneLoadsLoseTwoSecondsLater() {
        World.objects.Remove(City());
        var tower = Find<Tower>("TowerArea");
        // 8 damage leaves 1 of 9 lifepoints; a scene other than Title or CityScene loads as an
        // empty world, which the last assertion sees.
        tower.takeDamage(8);
        Scenes.Run(3);
        tower.takeDamage(1);
        Scenes.Run(1.9f);
        Assert.NotEmpty(World.objects);
        Scenes.Run(0.2f);
        Assert.Empty(World.objects);
    }

    [Fact]
    public void PlayerLosesLifeAndFallsAtLastOne() {
        City();
        var player = Find<Player>("Keyboard");
        var output = new System.IO.StringWriter();
        // Captures the console, where played clips print their names; it stays redirected after
        // this test.
        Console.SetOut(output);
        player.loseLife();
        Assert.Equal("hurt\n14\n", output.ToString());
        player.lifepoints = 1;
        player.transform.position = new Vector3(50, 0, 50);
        player.loseLife();
        Assert.Equal((0f, 0f, 15), (player.transform.rotation.eulerAngles.x, player.transform.position.x, player.lifepoints));
        Assert.Contains(player.transform.position.z, new[] { 8f, 10f });
    }
}
