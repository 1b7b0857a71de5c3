/*
 * Runs the main menu with IMGUI and draws exactly one of four screens each frame, chosen in this
 * order: help, quit confirmation, main buttons, or mode selection. The help, quit and mode flags
 * pick the screen; buttons and the Android back key change them. Sound and music settings live in
 * PlayerPrefs under "sound" and "music", where 0 means on, so a missing key counts as on. Picking
 * a mode stores its name in Global.CURRENT_MODE, shows the loader object and loads the Play_Game
 * scene.
 */
using System;
using UnityEngine;

[Serializable]
public class Main_Menu : MonoBehaviour
{
    /// <summary>
    /// Design resolution. Every Rect in OnGUI is given in 1280x800 units and scaled to the real
    /// screen.
    /// </summary>
    private float native_width;
    private float native_height;
    /// <summary>
    /// Loading spinner object, hidden at start and shown only after a mode is chosen.
    /// </summary>
    public GameObject loder;
    private Vector2 scrollPosition = Vector2.zero;
    public GUIStyle btnTimeAttack;
    public GUIStyle btnTargetMode;
    public GUIStyle btnRandomMode;
    public GUIStyle btnQuit;
    public GUIStyle btnQuit2;
    public GUIStyle btnPlay;
    public GUIStyle btnHelp;
    public GUIStyle btnSound;
    public GUIStyle btnMusic;
    public GUIStyle btnSound_off;
    public GUIStyle btnMusic_off;
    public GUIStyle help_close;
    public GUIStyle tryme;
    private bool quit;
    private bool mode;
    private bool help;
    /// <summary>
    /// Set once a mode button is pressed. From then on the mode screen shows only the full plate,
    /// so no second button can be pressed.
    /// </summary>
    private bool loading;
    public Texture quit_bg;
    public Texture fbg;
    public Texture sbg;
    public Texture fade;
    public Texture help_bg;
    public Texture plate;
    public Texture helpp;
    public AudioClip bg_music;
    public AudioClip click_sound;
    public void Start()
    {
        loder.SetActive(false);
        AdsManager.ShowBanner();
        // Background music starts only when music is on, matching the on/off button drawn in
        // OnGUI.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            audio.loop = true;
            audio.clip = bg_music;
            audio.Play();
        }
        native_width = 1280;
        native_height = 800;
        loading = false;
    }
    public void Update()
    {
        // Back key order: first it leaves mode selection for the main buttons; otherwise it opens
        // or closes the quit dialog. It does not close help, which is drawn first and so covers
        // the quit dialog.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                audio.PlayOneShot(click_sound);
            }
            if (mode)
                mode = false;
            else
                if (quit)
                    quit = false;
                else
                    quit = true;
        }
    }
    /// <summary>
    /// Loads the game scene by name. Global.CURRENT_MODE is static, so the mode set just before
    /// this call carries into that scene.
    /// </summary>
    public void loadl()
    {
        Application.LoadLevel("Play_Game");
    }
    public void OnGUI()
    {
        // Scale factors from design to screen, e.g. a 640x400 screen gives 0.5 on both axes, so a
        // 348 wide button is drawn 174 pixels wide.
        var ResolutionScaleX = Screen.width / native_width;
        var ResolutionScaleY = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(ResolutionScaleX, ResolutionScaleY, 1));
        if (help == true)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), fbg);
            GUI.DrawTexture(new Rect(native_width / 2 - help_bg.width / 2, native_height / 2 - help_bg.height / 2, help_bg.width, help_bg.height), help_bg);
            // The viewport is 400 units high at y 230, while the content is the full help image,
            // so taller images scroll. The extra 20 units of width leave room for the scrollbar.
            scrollPosition = GUI.BeginScrollView(new Rect(native_width / 2 - helpp.width / 2 - 10, 230, helpp.width + 20, 400), scrollPosition, new Rect(0, 0, helpp.width, helpp.height));
            GUI.DrawTexture(new Rect(0, 0, helpp.width, helpp.height), helpp);
            GUI.EndScrollView();
            // Close button sits on the panel's top-right corner, 20 units above its top edge.
            if (GUI.Button(new Rect(native_width / 2 + help_bg.width / 2 - 70, native_height / 2 - help_bg.height / 2 - 20, 85, 85), string.Empty, help_close))
            {
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    audio.PlayOneShot(click_sound);
                }
                help = false;
            }
        }
        else
            if (quit == true)
            {
                GUI.DrawTexture(new Rect(0, 0, native_width, native_height), fbg);
                GUI.Box(new Rect(0, 0, native_width, native_height), string.Empty);
                GUI.DrawTexture(new Rect(native_width / 2 - quit_bg.width / 2, native_height / 2 - quit_bg.height / 2, quit_bg.width, quit_bg.height), quit_bg);
                // Confirm and cancel sit side by side, 50 units either side of the centre line.
                // The else keeps a single click from triggering both.
                if (GUI.Button(new Rect(native_width / 2 - 303, 450, 253, 126), string.Empty, btnQuit))
                {
                    if (PlayerPrefs.GetInt("sound") == 0)
                    {
                        audio.PlayOneShot(click_sound);
                    }
                    Application.Quit();
                }
                else
                    if (GUI.Button(new Rect(native_width / 2 + 50, 450, 253, 126), string.Empty, btnQuit2))
                    {
                        if (PlayerPrefs.GetInt("sound") == 0)
                        {
                            audio.PlayOneShot(click_sound);
                        }
                        quit = false;
                    }
            }
            else
                if (mode == false)
                {
                    GUI.DrawTexture(new Rect(0, 0, native_width, native_height), fbg);
                    // Strip behind the row of small buttons at y 635: sound at centre -185, music
                    // at -51, help at +85, each 102 wide.
                    GUI.DrawTexture(new Rect(native_width / 2 - 212, 620, 425, 128), fade);
                    if (GUI.Button(new Rect(native_width / 2 - 174, 468, 348, 138), string.Empty, btnPlay))
                    {
                        if (PlayerPrefs.GetInt("sound") == 0)
                        {
                            audio.PlayOneShot(click_sound);
                        }
                        mode = true;
                    }
                    if (GUI.Button(new Rect(native_width / 2 + 85, 635, 102, 97), string.Empty, btnHelp))
                    {
                        if (PlayerPrefs.GetInt("sound") == 0)
                        {
                            audio.PlayOneShot(click_sound);
                        }
                        help = true;
                    }
                    // The button drawn reflects the current music state. Pressing it flips the
                    // PlayerPrefs value and stops the music, or restarts it looping.
                    if (PlayerPrefs.GetInt("music") == 0)
                    {
                        if (GUI.Button(new Rect(native_width / 2 - 51, 635, 102, 97), string.Empty, btnMusic))
                        {
                            if (PlayerPrefs.GetInt("sound") == 0)
                            {
                                audio.PlayOneShot(click_sound);
                            }
                            PlayerPrefs.SetInt("music", 1);
                            audio.Stop();
                        }
                    }
                    else
                        if (GUI.Button(new Rect(native_width / 2 - 51, 635, 102, 97), string.Empty, btnMusic_off))
                        {
                            if (PlayerPrefs.GetInt("sound") == 0)
                            {
                                audio.PlayOneShot(click_sound);
                            }
                            PlayerPrefs.SetInt("music", 0);
                            audio.loop = true;
                            audio.clip = bg_music;
                            audio.Play();
                        }
                    if (PlayerPrefs.GetInt("sound") == 0)
                    {
                        // Turning sound off plays no click, since the click would come after the
                        // sound was switched off.
                        if (GUI.Button(new Rect(native_width / 2 - 185, 635, 102, 97), string.Empty, btnSound))
                            PlayerPrefs.SetInt("sound", 1);
                    }
                    else
                        if (GUI.Button(new Rect(native_width / 2 - 185, 635, 102, 97), string.Empty, btnSound_off))
                        {
                            // Sound is set on before the check, so this click always plays,
                            // confirming that sound is back.
                            PlayerPrefs.SetInt("sound", 0);
                            if (PlayerPrefs.GetInt("sound") == 0)
                            {
                                audio.PlayOneShot(click_sound);
                            }
                        }
                }
                else
                {
                    GUI.DrawTexture(new Rect(0, 0, native_width, native_height), sbg);
                    // Once loading, the plate covers the whole screen so the mode buttons are
                    // hidden while the scene loads.
                    if (loading == true)
                    {
                        GUI.DrawTexture(new Rect(0, 0, native_width, native_height), plate);
                    }
                    else
                    {
                        // Plate is widened by 80 units and heightened by 105, and offset by 40, to
                        // frame the three mode buttons.
                        GUI.DrawTexture(new Rect(native_width / 2 - plate.width / 2 - 40, native_height / 2 - plate.height / 2 - 40, plate.width + 80, plate.height + 105), plate);
                        // Each mode button runs the same steps: interstitial ad, click, show
                        // loader, block further input, store the mode name, load the scene. Only
                        // the stored name differs.
                        if (GUI.Button(new Rect(native_width / 2 - 262, 180, 525, 140), string.Empty, btnTimeAttack))
                        {
                            AdsManager.ShowAdmobInterstitial();
                            if (PlayerPrefs.GetInt("sound") == 0)
                            {
                                audio.PlayOneShot(click_sound);
                            }
                            loder.SetActive(true);
                            loading = true;
                            Global.CURRENT_MODE = "BeatTheClockMode";
                            loadl();
                        }
                        if (GUI.Button(new Rect(native_width / 2 - 262, 342.5F, 525, 140), string.Empty, btnTargetMode))
                        {
                            AdsManager.ShowAdmobInterstitial();
                            if (PlayerPrefs.GetInt("sound") == 0)
                            {
                                audio.PlayOneShot(click_sound);
                            }
                            loder.SetActive(true);
                            loading = true;
                            Global.CURRENT_MODE = "FieldingMode";
                            loadl();
                        }
                        if (GUI.Button(new Rect(native_width / 2 - 262, 505, 525, 140), string.Empty, btnRandomMode))
                        {
                            AdsManager.ShowAdmobInterstitial();
                            if (PlayerPrefs.GetInt("sound") == 0)
                            {
                                audio.PlayOneShot(click_sound);
                            }
                            loder.SetActive(true);
                            loading = true;
                            Global.CURRENT_MODE = "RunoutMode";
                            loadl();
                        }
                    }
                }
    }
}
