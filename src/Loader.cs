/*
 * Draws a looping loading spinner in one screen corner or the centre by cycling through twelve
 * textures. Start loads the frames from Resources, picks a size from the screen resolution, fixes
 * the draw rectangle and starts the frame coroutine. OnGUI then draws whichever frame the
 * coroutine last set.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class Loader : MonoBehaviour
{
    public Alignment align = Alignment.LeftBottom;
    /// <summary>
    /// Frames come from Resources/Loader/1 through Loader/12 and are stored at index 0 to 11.
    /// </summary>
    private Texture[] loadingTex = new Texture[12];
    private Rect loadingRect;
    private Texture currentTex;
    public int width;
    public int height;
    public void Start()
    {
        for (var i = 1; i <= 12; i++)
        {
            loadingTex[i - 1] = (Texture)Resources.Load("Loader/" + i, typeof(Texture));
        }
        // The tests use OR and run in order, so a later match wins: a 480 wide, 800 high screen
        // first gets 40, then 80. If nothing matches, the Inspector values stay.
        if (Screen.width == 480 || Screen.height == 320)
            width = height = 40;
        if (Screen.width == 1024 || Screen.height == 600)
            width = height = 60;
        if (Screen.width == 1280 || Screen.height == 800)
            width = height = 80;
        // Every corner option keeps a 10 pixel margin from the screen edges.
        if (align == Alignment.Center)
            loadingRect = new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
        else
            if (align == Alignment.LeftTop)
                loadingRect = new Rect(10, 10, width, height);
            else
                if (align == Alignment.LeftBottom)
                    loadingRect = new Rect(10, Screen.height - height - 10, width, height);
                else
                    if (align == Alignment.RightTop)
                        loadingRect = new Rect(Screen.width - width - 10, 10, width, height);
                    else
                        if (align == Alignment.RightBottom)
                            loadingRect = new Rect(Screen.width - width - 10, Screen.height - height - 10, width, height);
        StartCoroutine(shiftTexturs());
    }
    /// <summary>
    /// Shows each frame in turn, then starts a new copy of itself through callAgain, so the
    /// animation repeats until the object is disabled or destroyed.
    /// </summary>
    public IEnumerator shiftTexturs()
    {
        var i = 0;
        while (i < 12)
        {
            currentTex = loadingTex[i];
            yield return new WaitForSeconds(0.005f);
            i++;
        }
        callAgain();
    }
    public void callAgain()
    {
        StartCoroutine(shiftTexturs());
    }
    public void OnGUI()
    {
        // Depth 0 draws the spinner above GUI elements with higher depth, such as the menu's
        // full-screen plate.
        GUI.depth = 0;
        GUI.DrawTexture(loadingRect, currentTex);
    }
}
[Serializable]
public enum Alignment
{
    LeftTop,
    LeftBottom,
    RightTop,
    RightBottom,
    Center,
}
