/*
 * Each test resets the host to a scene, adds one effect script to objects built by hand and runs
 * frames with Host.Step or Host.Steps. It then checks a position, a rotation, a shake amount or a
 * vertex colour, comparing floats to a stated number of decimal places.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;

// The arrows, camera shake, UI gradient and sun shadow.
public class EffectTests
{
    [Fact]
    public void TheArrowBobsFiveUnitsEachHalfSecond()
    {
        Host.Reset("Level1");
        var arrow = Go("Arrow");
        arrow.AddComponent<Arrow>();
        Host.Step();
        // Each pass runs four steps of 0.125 seconds, which is half a second, after which the
        // arrow must sit at z -5, 0 and -5 in turn.
        foreach (var z in new[] { -5f, 0f, -5f })
        {
            Host.Steps(4, 0.125f);
            Assert.Equal(z, arrow.transform.position.z, 3);
        }
    }

    [Fact]
    public void TheGoalArrowFacesTheWinningPointAsThePlayerMoves()
    {
        Host.Reset("Level2");
        var player = Go("myplayer");
        var arrow = Go("Arrow", player).AddComponent<ArrowPointer>();
        arrow.winningPoint = Go("Goal", null, new Vector3(0, 0, 10)).transform;
        Host.Steps(2);
        Assert.Equal(0f, arrow.transform.rotation.eulerAngles.y, 1);
        // The goal at (0, 0, 10) now lies straight along -x from the player, a yaw of -90 degrees,
        // which eulerAngles reports as 270.
        player.transform.position = new Vector3(10, 0, 10);
        Host.Step();
        Assert.Equal(270f, arrow.transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void TheCameraShakesForAWhileThenStandsWhereItWas()
    {
        Host.Reset("Level1");
        var home = new Vector3(1, 2, 3);
        var shake = Go("Camera", null, home).AddComponent<CameraShake>();
        shake.shake = 0.5f;
        Host.Steps(10);
        Assert.InRange(Vector3.Distance(home, shake.transform.position), 0.0001f, 0.7f);
        // Ten frames take 10/60 off the starting 0.5, so shake falls by the frame time. After 35
        // frames it must rest at exactly 0, not below it.
        Assert.Equal(0.5f - 10 / 60f, shake.shake, 3);
        Host.Steps(25);
        Assert.Equal(0f, shake.shake);
        Assert.Equal(home, shake.transform.position);
    }

    private static List<UIVertex> Vertices(params float[] ys)
    {
        var list = new List<UIVertex>();
        foreach (var y in ys) list.Add(new UIVertex { position = new Vector3(0, y, 0), color = new Color32(9, 9, 9, 9) });
        return list;
    }

    [Fact]
    public void TheGradientBlendsFromBottomToTop()
    {
        Host.Reset("Scene2Main");
        var gradient = Go("Title").AddComponent<Gradient1>();
        var mesh = Vertices(5, 0, 10, 2.5f);
        gradient.ModifyMesh(new VertexHelper(mesh));
        // Red follows each vertex's share of the height from 0 to 10. Height 0 gives 0, height 10
        // gives 255, and heights 5 and 2.5 give 127.5 and 63.75, which are truncated to 127 and
        // 63. An empty mesh must then pass without error, and a disabled script must leave the
        // starting value 9 as it was.
        Assert.Equal(new byte[] { 127, 0, 255, 63 }, mesh.ConvertAll(v => v.color.r).ToArray());
        Assert.Equal(255, mesh[0].color.a);
        gradient.ModifyMesh(new VertexHelper(new List<UIVertex>()));
        gradient.enabled = false;
        mesh = Vertices(0, 10);
        gradient.ModifyMesh(new VertexHelper(mesh));
        Assert.Equal(9, mesh[1].color.r);
    }

    [Fact]
    public void TheShadowFollowsTheSun()
    {
        Host.Reset("Level1");
        var sun = Go("Sun");
        sun.transform.rotation = Quaternion.Euler(0, 30, 0);
        var car = Go("Car");
        car.transform.rotation = Quaternion.Euler(0, 60, 0);
        var look = car.AddComponent<LookAt>();
        look.sunObject = sun;
        look.shadowObject = Go("Shadow", car);
        Host.Step();
        var shadow = look.shadowObject.transform.localPosition;
        // Both offsets are half a unit times the cosine and the sine of -30 degrees, which is the
        // sun's yaw of 30 less the car's yaw of 60.
        Assert.Equal(0.866f * 0.5f, shadow.z, 3);
        Assert.Equal(-0.5f * 0.5f, shadow.x, 3);
    }
}
