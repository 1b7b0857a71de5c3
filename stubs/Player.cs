// Stands in for the Unity player on an Android device at 1280x800 (Unity does not run here): it
// builds the two scenes in code, as the editor's scene files would hold them, runs frames and
// turns typed lines into touches, the back key and physics contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
    // As many clips as the scripts index.
    static readonly Dictionary<string, int> clipCounts = new Dictionary<string, int>
    {
        { "countDownSounds", 12 },
        { "shot_comm", 3 },
        { "out_comm", 6 },
        { "miss_comm", 3 },
    };

    /// <summary>
    /// Reads one command a line until the input ends or the game quits.
    /// </summary>
    public static void Main()
    {
        PlayerPrefs.Load();
        Time.timeScale = 1;
        Application.quit = false;
        Load("Main_Menu");
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0 && !Do(words))
                    Console.WriteLine("unknown command: " + line);
            }
            catch (FormatException)
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }

    static bool Do(string[] words)
    {
        if (words[0] == "hit" && words.Length == 2 && new[] { "wicket", "miss", "clock" }.Contains(words[1]))
        {
            Hit(words[1]);
            return true;
        }
        var n = words.Skip(1).Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();
        if (words[0] == "wait" && n.Length == 1)
            for (var i = 0; i < Math.Round(n[0] * 30) && !Application.quit; i++)
                Frame(null, false, null);
        else if (words[0] == "tap" && n.Length == 2)
        {
            Frame(Touch(n[0], n[1], TouchPhase.Began), false, null);
            Frame(Touch(n[0], n[1], TouchPhase.Ended), false, new Vector2(n[0], n[1]));
        }
        else if (words[0] == "flick" && n.Length == 4)
        {
            Frame(Touch(n[0], n[1], TouchPhase.Began), false, null);
            Frame(Touch(n[2], n[3], TouchPhase.Ended), false, null);
        }
        else if (words[0] == "back" && n.Length == 0)
            Frame(null, true, null);
        else if (words[0] == "show" && n.Length == 0)
            GUI.drawn.ForEach(Console.WriteLine);
        else
            return false;
        return true;
    }

    /// <summary>
    /// Typed points count from the top-left; Unity's touches count y up from the bottom.
    /// </summary>
    static Touch Touch(float x, float y, TouchPhase phase) => new Touch { position = new Vector2(x, Screen.height - y), phase = phase };

    static void Frame(Touch? touch, bool back, Vector2? tap)
    {
        Input.touches = touch == null ? new Touch[0] : new[] { touch.Value };
        Input.back = back;
        GUI.tap = tap;
        PlayerLoop.Frame();
        Input.touches = new Touch[0];
        Input.back = false;
        GUI.tap = null;
        if (Application.levelToLoad != null && PlayerLoop.frame > Application.levelCalledInFrame)
            Load(Application.levelToLoad);
    }

    /// <summary>
    /// Physics reporting that the live ball touches the wicket, the miss zone or the clock.
    /// </summary>
    static void Hit(string target)
    {
        var ball = Find("Ball(Clone)");
        var thing = Find(target == "wicket" ? "Wicket(Clone)" : target == "miss" ? "MissZone" : "Clock");
        if (ball == null || !ball.live)
            Console.WriteLine("no ball in play");
        else if (thing == null || !thing.live)
            Console.WriteLine("no " + target + " in play");
        else if (target == "wicket")
        {
            var collision = new Collision { gameObject = ball };
            thing.SendMessage("OnCollisionEnter", collision);
            thing.SendMessage("OnCollisionExit", collision);
        }
        else
            thing.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Frame(null, false, null);
    }

    static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && !o.destroyed);

    /// <summary>
    /// Every object of the old scene ends; statics stay.
    /// </summary>
    static void Load(string scene)
    {
        foreach (var gameObject in PlayerLoop.objects)
            gameObject.destroyed = true;
        PlayerLoop.objects.Clear();
        PlayerLoop.coroutines.Clear();
        Application.levelToLoad = null;
        Application.loadedLevelName = scene;
        Console.WriteLine("load " + scene);
        if (scene == "Main_Menu")
        {
            var menu = new GameObject("Menu");
            menu.AddComponent<AudioSource>();
            var script = Dress(menu.AddComponent<Main_Menu>());
            // Built after Menu, so Main_Menu.Start hides it before its own Start.
            script.loder = new GameObject("Loader");
            script.loder.AddComponent<Loader>();
        }
        else if (scene == "Play_Game")
        {
            var camera = new GameObject("Main Camera");
            camera.transform.position = new Vector3(0, 15, -1550);
            camera.transform.rotation = Quaternion.Euler(new Vector3(5, 0, 0));
            camera.AddComponent<AudioSource>();
            var game = Dress(camera.AddComponent<GameController>());
            game.ball = Prefab("Ball", new Vector3(0, -40.95f, -1400));
            game.wicket = Prefab("Wicket", new Vector3(-10.5f, 15.82f, -135.7f));
            game.wicket.AddComponent<out_script>();
            game.clock = new GameObject("Clock");
            game.clock.transform.position = new Vector3(0, 0, -400);
            Dress(game.clock.AddComponent<TargetMoving>());
            game.clock.AddComponent<Collider>().isTrigger = true;
            game.clock.SetActive(false);
            var missZone = new GameObject("MissZone");
            missZone.AddComponent<miss_script>();
            missZone.AddComponent<Collider>().isTrigger = true;
        }
    }

    /// <summary>
    /// A template outside the scene, only copied by Instantiate.
    /// </summary>
    static GameObject Prefab(string name, Vector3 position)
    {
        var prefab = new GameObject(name);
        PlayerLoop.objects.Remove(prefab);
        prefab.transform.position = position;
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<Collider>();
        return prefab;
    }

    /// <summary>
    /// Blank art and sound named after each field, as the editor would fill them.
    /// </summary>
    static T Dress<T>(T script)
    {
        foreach (var field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(Texture))
                field.SetValue(script, new Texture(field.Name, 256, 256));
            else if (field.FieldType == typeof(GUIStyle))
                field.SetValue(script, new GUIStyle { name = field.Name });
            else if (field.FieldType == typeof(AudioClip))
                field.SetValue(script, new AudioClip(field.Name));
            else if (field.FieldType == typeof(AudioClip[]))
                field.SetValue(script, Enumerable.Range(0, clipCounts[field.Name]).Select(i => new AudioClip(field.Name + "[" + i + "]")).ToArray());
        }
        return script;
    }
}
