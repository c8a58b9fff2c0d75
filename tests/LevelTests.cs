/*
 * Covers levels 1, 2, 3 and 10 and the cop cars using scenes built in code. Each scene method
 * creates the level manager, the cop spawn point and the player's hit-and-run component. Triggers
 * are driven by name, collisions by speed, and timed rules by step counts either side of the
 * deadline. Damage comes from PlayerPrefs, where DamagePP names the key holding the saved bar
 * fill, so facts seed both before the first step reads them.
 */
using EVP;
using UnityEngine;
using Xunit;
using static World;

// Levels 1, 2, 3 and 10, and the cop cars.
public class LevelTests
{
    /// <summary>
    /// Level 1 needs a cop spawn 10 units behind the origin and two parked cops whose random
    /// driving stays off until their triggers wake them. No step is taken here, so callers step
    /// before acting.
    /// </summary>
    private static Level1 Level1Scene()
    {
        var level = Level<Level1>("Level1");
        Cops("SpawnCop").transform.position = new Vector3(0, 0, -10);
        Go("Cop_1", null, new Vector3(3, 0, 4)).AddComponent<VehicleRandomInput>().enabled = false;
        Go("Cop_2").AddComponent<VehicleRandomInput>().enabled = false;
        Player.AddComponent<HitAndRun>();
        return level;
    }

    private static Level3 Level3Scene()
    {
        var level = Level<Level3>("Level3");
        Cops("SpawnCar2");
        Player.AddComponent<HitAndRun3>();
        Host.Step();
        return level;
    }

    [Fact]
    public void Level1CopsComeAndGoAndTheTriggersEndTheLevel()
    {
        var level = Level1Scene();
        Host.Step();
        // Leaving Trigger1 brings a cop car to the spawn point.
        Exit(Player, "Trigger1");
        Exit(Player, "Trigger1");
        var cop = GameObject.Find("copCar");
        Assert.Equal(new Vector3(0, 0, -10), cop.transform.position);
        Exit(Player, "Trigger1 (1)");
        // Trigger1 (1) and Trigger1 (4) start the parked cops driving, and Trigger1 (5) removes
        // every cop.
        Assert.True(GameObject.Find("Cop_1").GetComponent<VehicleRandomInput>().enabled);
        Exit(Player, "Trigger1 (4)");
        Assert.True(GameObject.Find("Cop_2").GetComponent<VehicleRandomInput>().enabled);
        Exit(Player, "Trigger1 (5)");
        // A second cop car would be left behind here.
        Assert.True(GameObject.Find("copCar") == null && GameObject.Find("Cop_1") == null && GameObject.Find("Cop_2") == null);
        // Entering Trigger1 (2) wins, and leaving Trigger1 (3) loses.
        Enter(Player, "Trigger1 (2)");
        Assert.True(Won(level));
        Assert.False(Lost(level));
        Exit(Player, "Trigger1 (3)");
        Assert.True(Lost(level));
    }

    [Fact]
    public void Level1CopContactSparksAndBustsAfterTheWindow()
    {
        var level = Level1Scene();
        Host.Step();
        var cop = GameObject.Find("Cop_1");
        var sparks = Player.transform.Find("Sparks").gameObject;
        // A hit at speed 20 is too soft for sparks; one at 40 shows them at the cop's position.
        Hit(Player, cop, 20);
        Assert.False(sparks.activeSelf);
        Hit(Player, cop, 40);
        Assert.True(sparks.activeSelf);
        Assert.Equal(cop.transform.position, sparks.transform.position);
        // Staying in contact 60 steps after the hit does not bust. At 121 steps the catch loses,
        // sets copBusted and pauses the car's rigidbody.
        Host.Steps(60);
        Hit(Player, cop, 0, "OnCollisionStay");
        Assert.False(Lost(level));
        Host.Steps(61);
        Hit(Player, cop, 0, "OnCollisionStay");
        Assert.True(Lost(level) && level.copBusted && Player.GetComponent<RigidbodyPause>().pause);
    }

    [Fact]
    public void Level1SpawnPointTrailsTheCar()
    {
        Level1Scene();
        var spawn = GameObject.Find("SpawnCop").transform;
        // Moving the car one unit per step for 120 steps lets the spawn point sample its track
        // several times.
        for (int z = 1; z <= 120; z++)
        {
            Player.transform.position = new Vector3(0, 0, z);
            Host.Step();
        }
        // Moved to where the car stood at the check before last.
        Assert.InRange(spawn.position.z, 120 - 65, 120 - 25);
    }

    [Theory]
    [InlineData("Level1")]
    [InlineData("Level2")]
    [InlineData("Level10")]
    public void DamageStepsAndTheFlipCheck(string scene)
    {
        LevelManager level = scene == "Level1" ? Level1Scene() : scene == "Level2" ? Level<Level2>(scene) : Level<Level10>(scene);
        if (scene == "Level2") Player.AddComponent<HitAndRun2>();
        if (scene == "Level10") Player.AddComponent<HitAndRun10>();
        // DamagePP names the key DamagePP3, which holds a full bar, so damage starts from 1.
        PlayerPrefs.SetString("DamagePP", "DamagePP3");
        PlayerPrefs.SetFloat("DamagePP3", 1f);
        Host.Step();

        // Upside down for 90 steps, then upright for one step, must not lose, because turning back
        // resets the flip timer.
        Player.transform.rotation = Quaternion.Euler(180, 0, 0);
        Host.Steps(90);
        Player.transform.rotation = Quaternion.identity;
        Host.Step();
        // Rolled 170 degrees, the car survives 90 steps but has lost by 130.
        Player.transform.rotation = Quaternion.Euler(0, 0, 170);
        Host.Steps(90);
        Assert.False(Lost(level));
        Host.Steps(40);
        Assert.True(Lost(level));
        Player.transform.rotation = Quaternion.identity;
        Host.Step();
        level.lostPanel.SetActive(false);

        var wall = Go("Wall");
        // One hit at speed 60 takes a full bar to 0.95.
        Hit(Player, wall, 60);
        Assert.Equal(0.95f, DamageBar.fillAmount, 3);
        Hit(Player, wall, 20);
        Hit(Player, wall, 10);
        // With UnRepair set, the next hit's result must be found saved under DamagePP3 as 0.93.
        PlayerPrefs.SetInt("UnRepair", 1);
        Hit(Player, wall, 60);
        Assert.Equal(0.93f, PlayerPrefs.GetFloat("DamagePP3"), 3);
        PlayerPrefs.SetInt("UnRepair", 0);
        // With FullyDamage set and only 0.04 left, a 60 hit (0.05 off a full bar above) empties
        // the bar. That loses the level and clears FullyDamage.
        PlayerPrefs.SetInt("FullyDamage", 1);
        DamageBar.fillAmount = 0.04f;
        Assert.False(Lost(level));
        Hit(Player, wall, 60);
        Assert.True(Lost(level));
        Assert.Equal(0, PlayerPrefs.GetInt("FullyDamage"));
    }

    [Theory]
    [InlineData("Level2")]
    [InlineData("Level10")]
    public void ABarSavedEmptyLosesAtTheStart(string scene)
    {
        LevelManager level = scene == "Level2" ? Level<Level2>(scene) : Level<Level10>(scene);
        // DamagePP points at a key saved as 0, so the first step finds an empty bar and loses at
        // once.
        PlayerPrefs.SetString("DamagePP", "DamagePP0");
        PlayerPrefs.SetFloat("DamagePP0", 0f);
        if (scene == "Level2") Player.AddComponent<HitAndRun2>();
        if (scene == "Level10") Player.AddComponent<HitAndRun10>();
        Host.Step();
        Assert.True(Lost(level));
    }

    [Fact]
    public void Level2DamagesOnlyUnderMyplayer()
    {
        Level<Level2>("Level2");
        var other = Go("aiplayer");
        // The component sits on an aiplayer, so its wall hit must leave the shared damage bar
        // full.
        other.AddComponent<HitAndRun2>();
        Host.Step();
        Hit(other, Go("Wall"), 60);
        Assert.Equal(1f, DamageBar.fillAmount);
    }

    [Fact]
    public void Level3WinsOnTheTriggerLosesOnAHardHitAndCallsOneCop()
    {
        var level = Level3Scene();
        var ai = Go("aiplayer");
        // A 25 hit on traffic only calls a cop and does not lose, while a later 35 hit does.
        Hit(Player, ai, 25);
        TrafficCallsOneCop();
        Assert.False(Lost(level));
        Enter(Player, "Trigger1");
        Assert.True(Won(level));
        Hit(Player, ai, 35);
        Assert.True(Lost(level));
    }

    [Fact]
    public void Level3CopCatchesAfterThreeSecondsAndTheSpawnPointJumps()
    {
        var level = Level3Scene();
        var spawn = GameObject.Find("SpawnCar2").transform;
        // The spawn point stays put through 70 steps at z 20. After 70 more at z 30 it has jumped
        // to the car.
        Player.transform.position = new Vector3(0, 0, 20);
        Host.Steps(70);
        Assert.Equal(Vector3.zero, spawn.position);
        Player.transform.position = new Vector3(0, 0, 30);
        Host.Steps(70);
        Assert.Equal(new Vector3(0, 0, 30), spawn.position);

        CopCatchesAfterThreeSeconds(level, "copCar");
    }

    [Fact]
    public void CopCarsTurnTowardThePlayerWithinLimitsAndRespawnWhenLeftBehind()
    {
        Level1Scene();
        Host.Step();
        Exit(Player, "Trigger1");
        var cop = GameObject.Find("copCar");
        var body = cop.transform.Find("Body");
        // The cop body at (0, 0, -10) yaws toward the car four units ahead: x 3 gives atan2(3, 4)
        // = 36.87 degrees. x 10 and -10 would give about ±68.2 and are clamped to 45 and 315
        // (-45).
        foreach (var (x, angle) in new[] { (3f, 36.87f), (10f, 45f), (-10f, 315f) })
        {
            Player.transform.position = new Vector3(x, 0, -6);
            Host.Steps(2);
            Assert.Equal(angle, body.localEulerAngles.y, 1);
        }
        // Leaving the cop 210 units behind destroys it, and a new copCar is spawned in its place.
        Player.transform.position = new Vector3(0, 0, 200);
        Host.Step();
        Assert.True(cop == null);
        Assert.NotNull(GameObject.Find("copCar"));

        // In Scene3Level the look-at must not turn the body, even with the player off to the side.
        Host.Reset("Scene3Level");
        Go("myplayer", null, new Vector3(10, 0, 0));
        var part = Go("Body", Go("copCar")).AddComponent<CopWPLookAt>();
        Host.Steps(2);
        Assert.Equal(0f, part.transform.localEulerAngles.y);
    }
}
