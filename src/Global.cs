using System;
using UnityEngine;

/// <summary>
/// Static fields shared by the menu and the triggers; they keep their values across scene loads.
/// </summary>
[Serializable]
public class Global : MonoBehaviour
{
    [NonSerialized]
    public static bool SHOULD_SKIP;
    [NonSerialized]
    public static bool isout;
    [NonSerialized]
    public static bool ismiss;
    [NonSerialized]
    public static bool isclock;
    [NonSerialized]
    public static int out_count;
    [NonSerialized]
    public static int miss_count;
    [NonSerialized]
    public static string MUSIC = "Music";
    [NonSerialized]
    public static string SOUND = "Sound";
    /// <summary>
    /// Main_Menu overwrites this with the chosen mode name before loading the game scene.
    /// </summary>
    [NonSerialized]
    public static string CURRENT_MODE = "CurrentMode";
}
