// The example: it does the engine's part for the three scripts. It builds one scene as the
// inspector would set it, calls Start on each script, starts the race, then steps the scripts
// 0.02 s at a time for 7 s, printing the scene once a second. Mouse X and Mouse Y for every step
// come from the two optional arguments.
using System;
using UnityEngine;

Input.axes["Mouse X"] = args.Length > 0 ? float.Parse(args[0]) : 0;
Input.axes["Mouse Y"] = args.Length > 1 ? float.Parse(args[1]) : 0;
PlayerPrefs.SetFloat("uni_mastervolume", 0.8f);

var car = new GameObject("car");
car.transform.position = new Vector3(5, 0, 20);
var orbit = new GameObject("orbit camera").AddComponent<MouseOrbit>();
orbit.gameObject.AddComponent<Rigidbody>();
orbit.target = car.transform;
var look = new GameObject("look-at camera").AddComponent<SmoothLookAt>();
look.transform.position = new Vector3(-10, 2, 0);
look.target = car.transform;
var sign = new GameObject("countdown sign");
sign.AddComponent<Renderer>();
var countdown = sign.AddComponent<Countdown>();
countdown.countdown = new[] { new Texture("3"), new Texture("2"), new Texture("1"), new Texture("go"), new Texture("ready") };
countdown.sound123 = new AudioClip("sound123");
countdown.soundgo = new AudioClip("soundgo");
countdown.gogo = new AudioClip("gogo");

countdown.Start();
orbit.Start();
look.Start();
countdown.star = true;
for (var step = 0; step <= 350; step++) {
    if (step > 0) {
        if (countdown) {
            countdown.FixedUpdate();
        }
        orbit.LateUpdate();
        look.LateUpdate();
    }
    if (step % 50 == 0) {
        var shown = countdown ? $"{sign.GetComponent<Renderer>().material.GetTexture("_MainTex").name}, scale {countdown.transform.localScale.x:0.##}" : "gone";
        Console.WriteLine($"{step / 50} s: sign {shown}; startcarcontrol {PlayerPrefs.GetInt("startcarcontrol")}, displayinfo {PlayerPrefs.GetInt("displayinfo")}; "
            + $"orbit camera at {Show(orbit.transform.position)}, angles {Show(orbit.transform.eulerAngles)}; look-at camera angles {Show(look.transform.eulerAngles)}");
    }
}

static string Show(Vector3 v) {
    return $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})";
}
