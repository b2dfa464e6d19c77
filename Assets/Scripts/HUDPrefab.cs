/*
 * Main menu drawn with immediate-mode GUI in a fixed 1280x800 layout that is scaled to the screen.
 * Start loads textures from Resources, stores ON for the Sound and Music PlayerPrefs when they are
 * unset, and picks the matching toggle textures. OnGUI draws the background and buttons that load
 * the PlayMode or ArcadeMode scene, quit, or open the help or settings overlay; the menu buttons
 * are disabled while an overlay is open. The Escape key closes an open overlay before it will
 * quit. The music toggle calls MusicSettings on a Music component on the same object.
 */
using UnityEngine;

[System.Serializable]
public class HUDPrefab : MonoBehaviour
{
    /// <summary>
    /// Overlay frame: its width places each close button, and the settings overlay changes its
    /// height and y.
    /// </summary>
    public Rect helpWindow;
    public GUISkin customSkin;
    public GUIStyle emptyStyle;
    public GUIStyle playStyle;
    public GUIStyle infoStyle;
    public GUIStyle quitStyle;
    public GUIStyle settingsStyle;
    public GUIStyle practiceStyle;
    public Texture onBtnTex;
    public Texture offBtnTex;
    public Texture onOffTexSound;
    public Texture onOffTexMusic;
    public GUIStyle labelHeading;
    public GUIStyle labelDescription;
    /// <summary>
    /// Running vertical cursor for the menu layout, reset to 0 at the start of each OnGUI pass.
    /// </summary>
    int yPos;
    bool showHelp;
    bool showSettings;
    Texture bg;
    Texture courtBg;
    Texture menuBtns;
    Texture btnRate;
    Texture btnMore;
    Texture btnShare;
    Texture popBgTex;
    /// <summary>
    /// Design resolution: all GUI coordinates are in these units and OnGUI scales them to the real
    /// screen.
    /// </summary>
    float native_width;
    float native_height;
    /// <summary>
    /// Text built up by getMsg; it only grows, because no code here clears it.
    /// </summary>
    string message;
    bool isQuit;
    public Music musicScript;

    public HUDPrefab ()
    {
        message = string.Empty;
    }

    public virtual void Start()
    {
        WapsUnitySDK.initYoumi();
        // OnGUI divides by these values, so they must be set before the first GUI pass; Unity runs
        // Start before this script's OnGUI.
        native_width = 1280;
        native_height = 800;
        // Resources.Load returns null for a missing asset, and OnGUI reads the width and height of
        // these textures, so each name must exist in a Resources folder.
        bg = (Texture)Resources.Load("bg", typeof(Texture));
        courtBg = (Texture)Resources.Load("courtBg", typeof(Texture));
        menuBtns = (Texture)Resources.Load("btns_bg", typeof(Texture));
        btnRate = (Texture)Resources.Load("btnRate", typeof(Texture));
        btnMore = (Texture)Resources.Load("btnMore", typeof(Texture));
        btnShare = (Texture)Resources.Load("btnShare", typeof(Texture));
        // These assignments replace any on/off textures set in the Inspector.
        onBtnTex = (Texture)Resources.Load("on", typeof(Texture));
        offBtnTex = (Texture)Resources.Load("off", typeof(Texture));
        popBgTex = (Texture)Resources.Load("popupBg", typeof(Texture));
        // Centred with 150-unit margins, which gives 980x500 at the design size.
        helpWindow = new Rect(150, 150, native_width - 300, native_height - 300);
        // An unset key reads back as an empty string, so the first launch stores ON; any stored
        // value other than ON shows the off texture.
        if (PlayerPrefs.GetString("Sound").Equals(string.Empty))
        {
            PlayerPrefs.SetString("Sound", "ON");
        }
        if (PlayerPrefs.GetString("Sound").Equals("ON"))
        {
            onOffTexSound = onBtnTex;
        }
        else
        {
            onOffTexSound = offBtnTex;
        }
        if (PlayerPrefs.GetString("Music").Equals(string.Empty))
        {
            PlayerPrefs.SetString("Music", "ON");
        }
        if (PlayerPrefs.GetString("Music").Equals("ON"))
        {
            onOffTexMusic = onBtnTex;
        }
        else
        {
            onOffTexMusic = offBtnTex;
        }
        // Needs a Music component on this same GameObject, because the music toggle calls into it.
        musicScript = (Music)gameObject.GetComponent("Music");
    }

    public virtual void Update()
    {
        // Escape backs out one level at a time: it closes help first, then settings, and quits
        // only from the bare menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (showHelp)
            {
                showHelp = false;
            }
            else
            {
                if (showSettings)
                {
                    showSettings = false;
                }
                else
                {
                    Application.Quit();
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        // Scale factors map design units to pixels, stretching unevenly: on 1920x1080, rx = 1.5
        // and ry = 1.35.
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
        yPos = 0;
        // Disabling the GUI before the menu is drawn makes its buttons ignore clicks while an
        // overlay is open; it is enabled again before the overlays are drawn.
        if (showHelp || showSettings || isQuit)
        {
            GUI.enabled = false;
        }
        else
        {
            GUI.enabled = true;
        }
        GUI.DrawTexture(new Rect(0, yPos, native_width, native_height), bg);
        // The court and the button panel are drawn 50 units above their bottom-aligned and centred
        // positions.
        yPos += 50;
        GUI.DrawTexture(new Rect((native_width - courtBg.width) / 2, native_height - courtBg.height - yPos, courtBg.width, courtBg.height), courtBg);
        GUI.DrawTexture(new Rect((native_width - menuBtns.width) / 2, (native_height - menuBtns.height) / 2 - yPos, menuBtns.width, menuBtns.height), menuBtns);
        yPos += 55;
        // Button rows: Play at y = 105, settings and practice at 195, quit and info at 415, each
        // button 146x150 design units.
        if (GUI.Button(new Rect(native_width / 2 - 90, yPos, 146, 150), string.Empty, playStyle))
        {
            // Score.score is static and survives scene loads, so it is reset before a game scene
            // is loaded.
            Score.score = 0;
            Application.LoadLevel("PlayMode");
        }
        yPos += 90;
        if (GUI.Button(new Rect(native_width / 2 - 280, yPos, 146, 150), string.Empty, settingsStyle))
        {
            showSettings = true;
        }
        // The practice-styled button loads the ArcadeMode scene.
        if (GUI.Button(new Rect(native_width / 2 + 110, yPos, 146, 150), string.Empty, practiceStyle))
        {
            Score.score = 0;
            Application.LoadLevel("ArcadeMode");
        }
        yPos += 220;
        if (GUI.Button(new Rect(native_width / 2 - 315, yPos, 146, 150), string.Empty, quitStyle))
        {
            Application.Quit();
        }
        if (GUI.Button(new Rect(native_width / 2 + 150, yPos, 146, 150), string.Empty, infoStyle))
        {
            showHelp = true;
        }
        // Enabled again so the overlay controls below stay clickable.
        GUI.enabled = true;
        if (showHelp)
        {
            GUI.DrawTexture(new Rect((native_width - popBgTex.width) / 2, (native_height - popBgTex.height) / 2, popBgTex.width, popBgTex.height), popBgTex);
            // The close button sits at x = helpWindow.width + 15, which is 995 at the design size.
            if (GUI.Button(new Rect(helpWindow.width + 15, 200, 70, 70), string.Empty, emptyStyle))
            {
                showHelp = false;
            }
            GUI.Label(new Rect(200, 195, native_width - 400, native_height - 300), "救命", labelHeading);
            GUI.Label(new Rect(200, 300, native_width - 400, native_height - 300), "滑动手指投篮的篮筐.", labelDescription);
            GUI.Label(new Rect(200, 350, native_width - 400, native_height - 300), "刷卡并持有，以获得动力.", labelDescription);
            GUI.Label(new Rect(200, 400, native_width - 400, native_height - 300), "向左或向右滑动，以获得正确的角度.", labelDescription);
            GUI.Label(new Rect(200, 450, native_width - 400, native_height - 300), "连续5次成功的嫩芽会得到你一个火球，火球每一个有5个奖励积分.", labelDescription);
            GUI.Label(new Rect(200, 540, native_width - 400, native_height - 300), "为了获得更多的积分，不要放过火球模式.", labelDescription);
        }
        if (showSettings)
        {
            // These changes persist after settings closes; the close buttons read only the width,
            // which stays the same.
            helpWindow.height = 350;
            helpWindow.y = 200;
            GUI.DrawTexture(new Rect((native_width - popBgTex.width) / 2, (native_height - popBgTex.height) / 2, popBgTex.width, popBgTex.height), popBgTex);
            if (GUI.Button(new Rect(helpWindow.width + 15, 200, 70, 70), string.Empty, emptyStyle))
            {
                showSettings = false;
            }
            GUI.Label(new Rect(210, 195, native_width - 300, native_height - 300), "设置", labelHeading);
            GUI.Label(new Rect(320, 365, native_width - 300, native_height - 300), "声音", labelDescription);
            GUI.Label(new Rect(320, 440, native_width - 300, native_height - 300), "音乐", labelDescription);
            if (GUI.Button(new Rect(native_width - 470, 360, onBtnTex.width, onBtnTex.height - 10), onOffTexSound, emptyStyle))
            {
                // The toggle acts only on the exact values ON and OFF; any other stored string
                // leaves the setting and the texture unchanged.
                string sound = PlayerPrefs.GetString("Sound");
                if (sound.Equals("ON"))
                {
                    onOffTexSound = offBtnTex;
                    PlayerPrefs.SetString("Sound", "OFF");
                    // Save writes the sound change to storage straight away.
                    PlayerPrefs.Save();
                }
                else
                {
                    if (sound.Equals("OFF"))
                    {
                        onOffTexSound = onBtnTex;
                        PlayerPrefs.SetString("Sound", "ON");
                        PlayerPrefs.Save();
                    }
                }
            }
            if (GUI.Button(new Rect(native_width - 470, 440, onBtnTex.width, onBtnTex.height - 10), onOffTexMusic, emptyStyle))
            {
                string music = PlayerPrefs.GetString("Music");
                if (music.Equals("ON"))
                {
                    onOffTexMusic = offBtnTex;
                    PlayerPrefs.SetString("Music", "OFF");
                }
                else
                {
                    if (music.Equals("OFF"))
                    {
                        onOffTexMusic = onBtnTex;
                        PlayerPrefs.SetString("Music", "ON");
                    }
                }
                // Called after the preference is written, so Music reads the new value and pauses
                // or plays.
                musicScript.MusicSettings();
            }
        }
    }

    public virtual string getMsg(string val)
    {
        message += val;
        return message;
    }
}
