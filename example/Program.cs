// The start: plays the engine's part for Level1. It builds the scene's objects in code, drives the
// player's car along the road frame by frame, tells the scripts when the car crosses a trigger or hits
// something, and prints what the scripts did.
using System;
using System.Collections.Generic;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Creates an object with the given name at world z, under parent when one is given. The parent
    /// is set before the position because the position setter converts to the parent's local space,
    /// so z stays a world coordinate either way.
    /// </summary>
    private static GameObject Go(string name, GameObject parent = null, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(0, 0, z);
        return go;
    }

    /// <summary>
    /// The object starts inactive, so GameObject.Find passes over it until something activates it.
    /// </summary>
    private static GameObject Hidden(string name)
    {
        var go = Go(name);
        go.SetActive(false);
        return go;
    }

    public static void Main()
    {
        // The garage: the first car is chosen, which names the prefs keys the level saves under.
        Host.Reset("Scene4CarShop");
        Go("Car_1").AddComponent<Customizations>().chkSelectingCar();
        Application.LoadLevel("Level1");

        var bar = Go("Damage_Bar", Go("Damage", Go("Canvas"))).AddComponent<Image>();
        var level = Go("Level1").AddComponent<Level1>();
        level.wonPanel = Hidden("WonPanel");
        level.lostPanel = Hidden("LostPanel");
        var copCar = Hidden("CopCar");
        Go("Body", copCar).AddComponent<CopWPLookAt>();
        Go("CC_ME_Wheel_FR (1)", copCar).AddComponent<CopWPLookAt>();
        var spawner = Go("copInstantiation").AddComponent<copInstantiation>();
        spawner.copCar = copCar;
        // The spawn point starts 10 units behind the car's start, and the last lines print where
        // it has moved to.
        spawner.spawnPoint = Go("SpawnCop", null, -10).transform;
        // The two cops wait at z 300, beyond the farthest the car can get in 150 frames of one
        // unit each, with their random input turned off.
        foreach (var cop in new[] { "Cop_1", "Cop_2" })
            Go(cop, null, 300).AddComponent<VehicleRandomInput>().enabled = false;
        // Maps each trigger's collider to whether the car was inside it last frame, and both start
        // false.
        var triggers = new Dictionary<string, float> { ["Trigger1"] = 0, ["Trigger1 (2)"] = 120 }
            .ToDictionary(t => Go(t.Key, null, t.Value).AddComponent<BoxCollider>(), t => false);
        var wall = Go("Wall", null, 60);

        var player = Go("myplayer");
        player.AddComponent<Rigidbody>();
        player.AddComponent<RigidbodyPause>();
        Go("Sparks", player).AddComponent<ParticleSystem>();
        player.AddComponent<HitAndRun>();

        bool copSeen = false;
        for (int frame = 0; frame < 150 && !level.wonPanel.activeSelf; frame++)
        {
            float z = player.transform.position.z;
            foreach (var trigger in triggers.Keys.ToList())
            {
                // The car counts as inside when it is within half the box's depth of the box's
                // centre along z. The car starts at z 0, so it is inside Trigger1 on the very
                // first frame and gets its OnTriggerEnter then.
                bool inside = Math.Abs(z - trigger.transform.position.z) <= trigger.size.z / 2;
                // A message is sent only when the state changes, so each trigger gets one enter
                // and one exit as the car passes.
                if (inside != triggers[trigger])
                    player.SendMessage(inside ? "OnTriggerEnter" : "OnTriggerExit", trigger);
                triggers[trigger] = inside;
            }
            // The car moves in whole units, so this test matches only at z 60 and the hit is sent
            // once.
            if (Math.Abs(z - wall.transform.position.z) < 0.5f)
            {
                player.SendMessage("OnCollisionEnter", new Collision(wall, new Vector3(0, 0, 55), wall.transform.position));
                Console.WriteLine($"Hard hit at z {z}: damage bar {bar.fillAmount:F2}, saved as {PlayerPrefs.GetString("DamagePP")} = {PlayerPrefs.GetFloat(PlayerPrefs.GetString("DamagePP")):F2}");
            }
            // The scripts run their frame with the car still at z, and then the car moves one unit
            // along its facing.
            Host.Step();
            player.transform.Translate(Vector3.forward);
            var spawned = GameObject.Find("copCar");
            // Keeping last frame's result means the spawn line prints only on the frame the cop
            // car first appears.
            if (spawned != null && !copSeen) Console.WriteLine($"Left Trigger1 at z {z}: cop car spawned at {spawned.transform.position}");
            copSeen = spawned != null;
        }
        Console.WriteLine($"Cop spawn point moved behind the car to {spawner.spawnPoint.position}");
        Console.WriteLine($"Level won: {level.wonPanel.activeSelf}, lost: {level.lostPanel.activeSelf}, car at z {player.transform.position.z}");
    }
}
