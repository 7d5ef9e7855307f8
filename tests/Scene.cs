using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds what a test's scene holds, on a fresh engine, and reads what the scripts logged.</summary>
static class Scene
{
    public static StringWriter Log;

    public static void Reset()
    {
        Engine.Reset();
        iCadeBinding.device = iCadeBinding.state = default;
        Console.SetOut(Log = new StringWriter());
    }

    /// <summary>An object carrying T, set up as its scene would, the rest placeholders.</summary>
    public static T Make<T>(string name, Action<T> set = null) where T : Component
    {
        GameObject g = new GameObject(name) { tag = name, active = false };
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        Engine.Placeholders(c);
        g.active = true;
        return c;
    }

    public static GameObject At(string name, float x, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>What a trigger is told has entered or left it.</summary>
    public static Collider Other(string tag) => Make<Collider>(tag);

    /// <summary>How many clones of a prefab with that tag the scene holds.</summary>
    public static int Count(string tag) => System.Array.FindAll(GameObject.FindGameObjectsWithTag(tag), g => g.name.EndsWith("(Clone)")).Length;

    /// <summary>A boss's health bar "bossHealth", its segments "bhealtha" to "bhealthe" hidden.</summary>
    public static void HealthBar()
    {
        GameObject bar = new GameObject("bossHealth");
        foreach (char s in "abcde")
        {
            GameObject segment = new GameObject("bhealth" + s);
            segment.transform.parent = bar.transform;
            segment.active = false;
        }
    }

    public static bool Tween(GameObject g, string name) => iTweenEvent.GetEvent(g, name).playing;

    public static void Hold(KeyCode key, float seconds)
    {
        Input.SetKey(key, true);
        Engine.Run(seconds);
        Input.SetKey(key, false);
    }

    /// <summary>After Reset, the level's player "dude" with PlatformController and scoreKeeper, and "cam2" following it.</summary>
    public static (PlatformController, scoreKeeper, cameraWithYoffset) Dude(string level = "1")
    {
        PlayerPrefs.SetString("gotoLevel", level);
        PlayerPrefs.SetInt("toggleButtons", 1);
        cameraWithYoffset cam = new GameObject("cam2").AddComponent<cameraWithYoffset>();
        GameObject dude = new GameObject("dude") { tag = "Player" };
        PlatformController pc = dude.AddComponent<PlatformController>();
        scoreKeeper sk = dude.AddComponent<scoreKeeper>();
        cam.player = dude.transform;
        pc.cameraScript = cam;
        pc.cam2 = sk.cam2 = cam.gameObject;
        pc.keyboardEnabled = sk.takeDamage = true;
        pc.howFast = 8;
        pc.jumpSpeed = pc.setjumpSpeed = 30;
        sk.currTracker = Make<CurrencyTracker>("currTracker").gameObject;
        Engine.Placeholders(pc);
        Engine.Placeholders(sk);
        Engine.Placeholders(cam);
        foreach (GameObject menu in new[] { sk.menuDeath, sk.menuDeathChP, sk.menulevelComplete, sk.menuCompleteButtons, sk.newHigh })
            menu.active = false;
        Engine.Frame();
        return (pc, sk, cam);
    }
}
