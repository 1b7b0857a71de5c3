/*
 * Static flags, counters and preference key strings shared between scripts; CURRENT_MODE carries
 * the selected game mode from the menu into the next scene.
 */
using System;
using UnityEngine;

[Serializable]
public class Global : MonoBehaviour
{
    public static bool SHOULD_SKIP;
    public static bool isout;
    public static bool ismiss;
    public static bool isclock;
    public static int out_count;
    public static int miss_count;
    public static string MUSIC = "Music";
    public static string SOUND = "Sound";
    public static string CURRENT_MODE = "CurrentMode";
}
