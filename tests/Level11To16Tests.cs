/*
 * Drives levels 11 to 16 through scenes built in code with the shared World helpers. Each scene
 * method creates the level manager, its triggers and the player's hit-and-run component, then
 * steps the host once so start-up code has run before any assertion. Facts enter or leave named
 * triggers, fake collisions at given speeds and advance fixed step counts, reading the outcome
 * only through Lost and Won. Timed rules are bracketed: one step count short of the deadline must
 * not have fired, and a slightly larger one must.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;

// Levels 11 to 16 and the helicopters.
public class Level11To16Tests
{
    /// <summary>
    /// Builds Level 11 with the switch-car button and money bar hidden and the bar empty. The arrow
    /// aims from the origin at a first point 10 units along x, with the winning point 10 units
    /// along z. The out values let a fact read the bar and the arrow.
    /// </summary>
    private static Level11 Level11Scene(out HitAndRun11Part2 money, out ArrowPointerLvl11 arrow)
    {
        var level = Level<Level11>("Level11");
        level.switchCarBtn = Hidden("SwitchCarBtn");
        // Creates the cop spawn point that traffic collisions and the cop-catch check rely on.
        Cops("SpawnCar2");
        money = Player.AddComponent<HitAndRun11Part2>();
        money.MainScript = level;
        money.MoneyBarGO = Hidden("MoneyBar");
        money.MoneyBar = money.MoneyBarGO.AddComponent<Image>();
        money.MoneyBar.fillAmount = 0;
        Player.AddComponent<HitAndRun11>();
        arrow = Go("Arrow").AddComponent<ArrowPointerLvl11>();
        arrow.manager = level;
        arrow.firstPoint = Go("FirstPoint", null, new Vector3(10, 0, 0)).transform;
        arrow.winningPoint = Go("WinningPoint", null, new Vector3(0, 0, 10)).transform;
        // One step so Start-time code on the player and the arrow has run before the caller acts.
        Host.Step();
        return level;
    }

    [Fact]
    public void Level11RammingTrafficAndTheCops()
    {
        var level = Level11Scene(out _, out _);
        var ai = Go("aiplayer");
        // A hit on traffic at speed 20 must lose without winning, while one at 35 must win.
        Hit(Player, ai, 20);
        Assert.True(Lost(level) && !Won(level));
        Hit(Player, ai, 35);
        Assert.True(Won(level));
        // The lost panel is hidden so that the next Lost check can only pass if the next rule
        // raises it again.
        level.lostPanel.SetActive(false);
        TrafficCallsOneCop();
        Assert.True(Lost(level));

        level.lostPanel.SetActive(false);
        CopCatchesAfterThreeSeconds(level, "copCar");
    }

    [Fact]
    public void Level11SwitchCarArrowAndMoneyBar()
    {
        var level = Level11Scene(out var money, out var arrow);
        Host.Step();
        // The arrow sits at the origin and the first point at (10, 0, 0), so its yaw is atan2(10,
        // 0) = 90 degrees, within 0.1.
        Assert.Equal(90f, arrow.transform.localEulerAngles.y, 1);
        Enter(Player, "CopCarTrigger");
        Assert.True(level.switchCarBtn.activeSelf);
        Exit(Player, "CopCarTrigger");
        Assert.False(level.switchCarBtn.activeSelf);
        // After the switch the arrow targets the winning point at (0, 0, 10), which gives a yaw of
        // 0.
        level.SwitchCar();
        Host.Step();
        Assert.Equal(0f, arrow.transform.localEulerAngles.y, 1);

        Enter(Player, "Trigger1 (2)");
        Assert.True(money.MoneyBarGO.activeSelf);
        // Half a bar after 150 steps means a linear fill that completes at 300 steps.
        Host.Steps(150);
        Assert.Equal(0.5f, money.MoneyBar.fillAmount, 2);
        // Leaving the trigger hides the bar and drops its progress to zero, so the next stay
        // starts over.
        Exit(Player, "Trigger1 (2)");
        Assert.False(money.MoneyBarGO.activeSelf);
        Assert.Equal(0f, money.MoneyBar.fillAmount);
        Enter(Player, "Trigger1 (2)");
        // 299 steps into a fresh stay is still short of a full bar; two more steps cross it and
        // win.
        Host.Steps(299);
        Assert.False(Won(level));
        Host.Steps(2);
        Assert.True(Won(level));
    }

    /// <summary>
    /// Builds Level 12 with a helicopter parent and a mount point 5 units above it where the car is
    /// carried. Four Destroy objects are removed in pairs by the helicopter triggers.
    /// </summary>
    private static Level12 Level12Scene(out HeloForward heli, out GameObject mount)
    {
        var level = Level<Level12>("Level12");
        Cops("SpawnCar2");
        heli = Go("HeliParent").AddComponent<HeloForward>();
        heli.MainScript = level;
        mount = Go("TranfromForCar", Go("Heli", heli.gameObject), new Vector3(0, 5, 0));
        heli.destroy1 = Go("Destroy1");
        heli.destroy2 = Go("Destroy2");
        heli.destroy3 = Go("Destroy3");
        heli.destroy4 = Go("Destroy4");
        Player.AddComponent<HitAndRun12>();
        Host.Step();
        return level;
    }

    [Fact]
    public void Level12TheHelicopterLiftsTheCarAndTheLevelIsWonThreeSecondsLater()
    {
        var level = Level12Scene(out var heli, out var mount);
        // The car arrives moving, so the lift can be seen to zero its velocity.
        Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 9);
        // Entering the win point must parent the car to the mount, make it kinematic, stop it and
        // snap it onto the mount.
        Enter(Player, "WinPOintTrigger");
        var body = Player.GetComponent<Rigidbody>();
        Assert.True(Player.transform.parent == mount.transform && body.isKinematic && body.velocity == Vector3.zero);
        Assert.Equal(mount.transform.position, Player.transform.position);
        float y = heli.transform.position.y;
        // The helicopter climbs while the win waits: 170 steps are too early, and 190 are late
        // enough for the three-second delay.
        Host.Steps(170);
        Assert.True(heli.transform.position.y > y && !Won(level));
        Host.Steps(20);
        Assert.True(Won(level));
    }

    [Fact]
    public void Level12TrafficCopsAndTheHelicopterTriggers()
    {
        var level = Level12Scene(out var heli, out var mount);
        TrafficCallsOneCop();
        CopCatchesAfterThreeSeconds(level, "Cop_1");
        level.lostPanel.SetActive(false);

        float y = heli.transform.position.y;
        // One step without a trigger leaves the height unchanged, so the climb below comes from
        // HeliUpTrigger.
        Host.Step();
        Assert.Equal(y, heli.transform.position.y);
        Enter(heli.gameObject, "HeliUpTrigger");
        Host.Step();
        Assert.True(heli.transform.position.y > y);
        // HeliUpTrigger removes only the first two Destroy objects; LoseTrigger removes the other
        // two.
        Assert.True(heli.destroy1 == null && heli.destroy2 == null && heli.destroy3 != null);
        // Reaching LoseTrigger without the car on the mount loses. With the car parented to the
        // mount, it wins instead.
        Enter(heli.gameObject, "LoseTrigger");
        Assert.True(Lost(level) && !Won(level));
        Assert.True(heli.destroy3 == null && heli.destroy4 == null);
        Player.transform.parent = mount.transform;
        Enter(heli.gameObject, "LoseTrigger");
        Assert.True(Won(level));
    }

    [Fact]
    public void Level13TheHelicopterCarriesAndDropsTheCar()
    {
        var level = Level<Level13>("Level13");
        var heli = Go("HeliParent");
        // The mount sits at the helicopter's own origin, so a carried car shares the helicopter's
        // position exactly.
        var mount = Go("TranfromForCar", Go("Heli", heli));
        heli.AddComponent<HeliForward2>().MainScript = level;
        var pickUp = Go("PickUp", null, new Vector3(5, 0, 0)).AddComponent<HeliTrigger>();
        Player.transform.parent = mount.transform;
        var body = Player.GetComponent<Rigidbody>();
        body.isKinematic = true;
        Player.AddComponent<HitAndRun13>();
        // Fifteen steps of forward flight with the car parented and kinematic move both along
        // positive z together.
        Host.Steps(15);
        Assert.Equal(heli.transform.position, Player.transform.position);
        Assert.True(heli.transform.position.z > 0);
        // DropTrigger releases the car: it has no parent and physics is on again.
        Enter(heli, "DropTrigger");
        Assert.True(Player.transform.parent == null && !body.isKinematic);
        Enter(heli, "HeliUpTrigger");
        float y = heli.transform.position.y;
        Host.Step();
        Assert.True(heli.transform.position.y > y);

        // The steps let the helicopter climb on before the car is set moving toward the pickup.
        Host.Steps(55);
        body.isKinematic = false;
        body.velocity = new Vector3(0, 0, 5);
        // A HeliTrigger entered by myplayer grabs the car the way the Level 12 mount does:
        // parented, kinematic, stopped and placed at the pickup's position.
        Enter(pickUp.gameObject, "myplayer");
        Assert.True(Player.transform.parent == pickUp.transform && body.isKinematic && body.velocity == Vector3.zero);
        Assert.Equal(pickUp.transform.position, Player.transform.position);

        // Level 13 acts on leaving LostTrigger and WinTrigger, not on entering them, so the two
        // entries must change nothing.
        Enter(Player, "LostTrigger");
        Enter(Player, "WinTrigger");
        Assert.False(Lost(level) || Won(level));
        Exit(Player, "LostTrigger");
        Assert.True(Lost(level) && !Won(level));
        Exit(Player, "WinTrigger");
        Assert.True(Won(level));
    }

    [Theory]
    [InlineData("Level14")]
    [InlineData("Level16")]
    [InlineData("Level16 at night")]
    public void EnteringTheLostOrWinTriggerEndsTheLevel(string scene)
    {
        // The night scene uses the same Level16 manager; only the scene name differs.
        LevelManager level = scene == "Level14" ? Level<Level14>(scene) : Level<Level16>(scene);
        if (scene == "Level14") Player.AddComponent<HitAndRun14>();
        else Player.AddComponent<HitAndRun16>();
        // Unlike Level 13, these levels end as soon as a trigger is entered.
        Host.Step();
        Enter(Player, "LostTrigger");
        Assert.True(Lost(level) && !Won(level));
        Enter(Player, "WinTrigger");
        Assert.True(Won(level));
    }

    [Fact]
    public void Level15BombButtonTruckRunAndFailTriggers()
    {
        var level = Level<Level15>("Level15");
        level.BombBtn = Hidden("BombBtn");
        var truck = Go("Car_Truck");
        // The truck's driving component starts disabled, so any movement below comes from the run
        // trigger.
        truck.AddComponent<Ambulance1>().enabled = false;
        // The run and fail triggers are children of the truck, so they travel with it.
        Go("Trigger_TruckRun", truck).AddComponent<BoxCollider>();
        Go("Trigger_TruckFail", truck).AddComponent<BoxCollider>();
        Go("Fail_trigger").AddComponent<BoxCollider>();
        Player.AddComponent<HitAndRun15>();
        Host.Step();

        // Trigger1 (3) offers the bomb button; after Bomb has been used, entering again must not
        // show it.
        Enter(Player, "Trigger1 (3)");
        Assert.True(level.BombBtn.activeSelf);
        level.Bomb();
        Enter(Player, "Trigger1 (3)");
        Assert.False(level.BombBtn.activeSelf);

        // Fail_trigger loses before the truck runs; the panel is then hidden so later losses can
        // be seen.
        Enter(Player, "Fail_trigger");
        Assert.True(Lost(level));
        level.lostPanel.SetActive(false);
        Host.Step();
        Assert.Equal(0f, truck.transform.position.z);
        // The run trigger sets the truck moving, 0.4 units along z in the first step. It also
        // removes Fail_trigger so that trigger can no longer end the level.
        Enter(Player, "Trigger_TruckRun");
        Host.Step();
        Assert.Equal(0.4f, truck.transform.position.z, 3);
        Assert.True(GameObject.Find("Fail_trigger") == null);
        // While the truck runs, leaving its fail trigger loses.
        Exit(Player, "Trigger_TruckFail");
        Assert.True(Lost(level));
        // DestroyTruckTrigger takes the fail trigger away, and entering Trigger1 (2) then wins.
        Enter(Player, "DestroyTruckTrigger");
        Host.Step();
        Assert.True(GameObject.Find("Trigger_TruckFail") == null);
        Assert.False(Won(level));
        Enter(Player, "Trigger1 (2)");
        Assert.True(Won(level));
    }
}
