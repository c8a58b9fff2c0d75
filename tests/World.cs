using System;
using System.IO;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the engine's part for the tests: builds a scene's objects in code and sends what the engine
// sends.
internal static class World
{
    public static GameObject Go(string name, GameObject parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.position = position;
        return go;
    }

    public static GameObject Hidden(string name, GameObject parent = null)
    {
        var go = Go(name, parent);
        go.SetActive(false);
        return go;
    }

    // A level scene: its manager with hidden panels, the damage bar, and myplayer with its body and
    // Sparks. The player's script goes on last, as the scene's objects are all there by its Awake.
    public static T Level<T>(string scene) where T : LevelManager, new()
    {
        Host.Reset(scene);
        Go("Damage_Bar", Go("Damage", Go("Canvas"))).AddComponent<Image>();
        var level = Go(typeof(T).Name).AddComponent<T>();
        level.wonPanel = Hidden("WonPanel");
        level.lostPanel = Hidden("LostPanel");
        var player = Go("myplayer");
        player.AddComponent<BoxCollider>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<RigidbodyPause>();
        Go("Sparks", player).AddComponent<ParticleSystem>();
        return level;
    }

    public static GameObject Player => GameObject.Find("myplayer");
    public static Image DamageBar => GameObject.Find("Canvas/Damage/Damage_Bar").GetComponent<Image>();
    public static bool Won(LevelManager level) => level.wonPanel.activeSelf;
    public static bool Lost(LevelManager level) => level.lostPanel.activeSelf;

    // copInstantiation with a hidden cop car to copy: a body and the marked front wheel, each turning
    // toward the player.
    public static GameObject Cops(string spawnPoint)
    {
        var template = Hidden("CopCarPrefab");
        template.AddComponent<BoxCollider>();
        Go("Body", template).AddComponent<CopWPLookAt>();
        Go("CC_ME_Wheel_FR (1)", template).AddComponent<CopWPLookAt>();
        var spawner = Go("copInstantiation").AddComponent<copInstantiation>();
        spawner.copCar = template;
        spawner.spawnPoint = Go(spawnPoint).transform;
        return spawner.spawnPoint.gameObject;
    }

    public static void Enter(GameObject who, string trigger) => Send(who, "OnTriggerEnter", trigger);
    public static void Exit(GameObject who, string trigger) => Send(who, "OnTriggerExit", trigger);

    private static void Send(GameObject who, string message, string trigger)
    {
        var collider = GameObject.Find(trigger)?.GetComponent<Collider>() ?? Go(trigger).AddComponent<BoxCollider>();
        who.SendMessage(message, collider);
    }

    public static void Hit(GameObject who, GameObject other, float speed, string message = "OnCollisionEnter") =>
        who.SendMessage(message, new Collision(other, new Vector3(speed, 0, 0), other.transform.position));

    // The first traffic hit calls one cop car, a later one none.
    public static void TrafficCallsOneCop()
    {
        var traffic = Go("Van");
        traffic.tag = "traffic";
        Hit(Player, traffic, 5);
        var cop = GameObject.Find("copCar");
        Assert.NotNull(cop);
        UnityEngine.Object.Destroy(cop);
        Hit(Player, traffic, 5);
        Assert.True(GameObject.Find("copCar") == null);
    }

    // Staying against a cop car loses three seconds after the contact, not before.
    public static void CopCatchesAfterThreeSeconds(LevelManager level, string copName)
    {
        var cop = Go(copName);
        Hit(Player, cop, 5);
        Host.Steps(170);
        Hit(Player, cop, 0, "OnCollisionStay");
        Assert.False(Lost(level));
        Host.Steps(20);
        Hit(Player, cop, 0, "OnCollisionStay");
        Assert.True(Lost(level));
    }

    public static string Log(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        action();
        Console.SetOut(old);
        return log.ToString();
    }
}
