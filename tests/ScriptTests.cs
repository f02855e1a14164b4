/*
 * Unit tests drive the three scripts by hand against the stub engine, calling Start and then
 * stepping FixedUpdate or LateUpdate in a loop the way the engine would. Build makes a GameObject
 * named after the component type, holding one such component at the given position, and the tests
 * also use it to make plain target objects. The countdown test redirects console output to read
 * the sounds the stub prints. The countdown and orbit tests set the Input and PlayerPrefs values
 * they depend on before building their scripts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state (Time, Input, PlayerPrefs) is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests {
    static T Build<T>(float x, float y, float z) where T : Component, new() {
        var script = new GameObject(typeof(T).Name).AddComponent<T>();
        script.transform.position = new Vector3(x, y, z);
        return script;
    }

    [Fact]
    public void CountdownWaitsThenCountsDownToGoAndRemovesItself() {
        var sounds = new StringWriter();
        // Each sound the stub plays becomes one line in sounds from here on.
        Console.SetOut(sounds);
        PlayerPrefs.SetFloat("uni_mastervolume", 0.5f);
        PlayerPrefs.SetInt("displayinfo", 0);
        var countdown = Build<Countdown>(0, 0, 0);
        var material = countdown.gameObject.AddComponent<Renderer>().material;
        countdown.countdown = new[] { new Texture("3"), new Texture("2"), new Texture("1"), new Texture("go"), new Texture("ready") };
        countdown.sound123 = new AudioClip("sound123");
        countdown.soundgo = new AudioClip("soundgo");
        countdown.gogo = new AudioClip("gogo");
        countdown.Start();
        // A hundred steps with star still false: the sign must stay on the ready texture and car
        // control must stay off.
        for (var step = 0; step < 100; step++) {
            countdown.FixedUpdate();
        }
        Assert.Equal("ready", material.GetTexture("_MainTex").name);
        Assert.Equal(0, PlayerPrefs.GetInt("startcarcontrol"));

        countdown.star = true;
        // Records each texture change with the sign's x scale; the loop ends when the countdown is
        // destroyed, and the 400-step bound keeps a countdown that never ends from hanging the
        // test.
        var shown = new List<string> { "ready 1" };
        var steps = 0;
        for (; countdown && steps < 400; steps++) {
            var before = material.GetTexture("_MainTex");
            countdown.FixedUpdate();
            if (material.GetTexture("_MainTex") != before) {
                shown.Add($"{material.GetTexture("_MainTex").name} {countdown.transform.localScale.x:0.#}");
            }
        }
        Assert.Equal(new[] { "ready 1", "3 1.5", "2 1.5", "1 1.5", "go 1.5" }, shown);
        // At 0.02 s a step, 250 to 260 steps is about 5 to 5.2 s of game time.
        Assert.InRange(steps, 250, 260);
        Assert.False(countdown.gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("startcarcontrol"));
        Assert.Equal(1, PlayerPrefs.GetInt("displayinfo"));
        var lines = sounds.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // The second word of each printed line is the clip name: three sound123 ticks, then
        // soundgo, then gogo.
        Assert.Equal(new[] { "sound123", "sound123", "sound123", "soundgo", "gogo" }, Array.ConvertAll(lines, line => line.Split(' ')[1]));
        Assert.All(lines, line => Assert.EndsWith("volume 0.5", line));
    }

    [Fact]
    public void MouseOrbitStartsFromItsAngleBehindTheTargetAndStopsAtTheLimit() {
        Input.axes.Clear();
        var orbit = Build<MouseOrbit>(1, 2, 3);
        var body = orbit.gameObject.AddComponent<Rigidbody>();
        // The camera's angles before Start are the ones it later holds: pitch 30 and yaw 90.
        orbit.transform.rotation = Quaternion.Euler(30, 90, 0);
        orbit.Start();
        orbit.LateUpdate();
        Assert.True(body.freezeRotation);
        // With no target yet, LateUpdate leaves the position alone, so z is still 3.
        Assert.Equal(3, orbit.transform.position.z);

        orbit.target = Build<Rigidbody>(5, 0, 20).transform;
        orbit.LateUpdate();
        Assert.Equal(30, orbit.transform.eulerAngles.x, 3);
        Assert.Equal(90, orbit.transform.eulerAngles.y, 3);
        // The camera should sit 10 units behind the target along its own forward direction.
        var behind = orbit.target.position - Quaternion.Euler(30, 90, 0) * new Vector3(0, 0, 10);
        Assert.Equal(behind.x, orbit.transform.position.x, 3);
        Assert.Equal(behind.y, orbit.transform.position.y, 3);

        // A large Mouse Y drives pitch past its upper limit, which stops it at 80.
        Input.axes["Mouse Y"] = -100;
        orbit.LateUpdate();
        Assert.Equal(80, orbit.transform.eulerAngles.x, 3);
    }

    [Theory]
    [InlineData(-370, -10)]
    [InlineData(400, 40)]
    [InlineData(-730, -20)]
    [InlineData(100, 80)]
    public void ClampAngleWrapsOnceThenClamps(float angle, float clamped) {
        // One wrap only: -370 + 360 = -10, in range; 400 - 360 = 40; -730 + 360 = -370, still
        // below -20, so -20; 100 is over 80, so 80.
        Assert.Equal(clamped, MouseOrbit.ClampAngle(angle, -20, 80));
    }

    [Fact]
    public void SmoothLookAtEasesTowardTheTargetOrFacesItAtOnce() {
        var look = Build<SmoothLookAt>(0, 0, 0);
        var body = look.gameObject.AddComponent<Rigidbody>();
        look.target = Build<Rigidbody>(10, 0, 0).transform;
        look.Start();
        look.LateUpdate();
        Assert.True(body.freezeRotation);
        // Facing the target at (10, 0, 0) means yaw 90; after one smoothed step the yaw has left 0
        // but not reached 90.
        Assert.InRange(look.transform.eulerAngles.y, 1, 89);

        look.smooth = false;
        look.LateUpdate();
        Assert.Equal(90, look.transform.eulerAngles.y, 3);
    }
}
