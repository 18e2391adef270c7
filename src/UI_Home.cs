/*
 * Drives the home menu. It restores the sound and music settings, marks unlocked levels and earned
 * stars from saved progress, and switches menu panels from button handlers. Settings and
 * navigation state live in static fields, so the in-level UI_Manager reads and writes the same
 * sound_On, music_On and level_*_isOpen values. UI_Manager also sets showScreen, so coming back to
 * this scene reopens the mission list used last. Level buttons record the chosen level number and
 * give a scene name to LoadingScreen through its static loading and levelToLoad fields; they do
 * not load the scene themselves.
 */
using UnityEngine;

public class UI_Home : MonoBehaviour
{
    /// <summary>
    /// Quit confirmation panel. Escape in Update shows it, and ExitNo hides it again.
    /// </summary>
    public GameObject Exit;

    public GameObject button_Setting;
    public GameObject button_ExitGame;
    /// <summary>
    /// Hidden when the campaign panel or a mission list opens, and shown again by Exit_Campaign.
    /// </summary>
    public GameObject BannelPlayeGame;

    public GameObject button_Setting_Sound;
    public GameObject button_Setting_Music;

    public GameObject Im_Sound_On;
    public GameObject Im_Sound_Off;

    public GameObject Im_Music_On;
    public GameObject Im_Music_Off;

    // ================== Level-Basic
    public GameObject campaign_Setting;
    /// <summary>
    /// Mission list panels. Banel_Mission_Bassic and Banel_Mission_Jet each show one of them and
    /// hide the other.
    /// </summary>
    public GameObject banel_MissionBassic;
    public GameObject banel_MissionJet;

    /// <summary>
    /// Back buttons. Each handler that sets them leaves at most one of the three active, matching
    /// the panel on screen.
    /// </summary>
    public GameObject button_Out_MissionSelection;
    public GameObject button_Out_MissionBasic;
    public GameObject button_Out_MissionJet;

    /// <summary>
    /// Indexed by level position from 0. The lock array is offset by one: unlocking level J hides
    /// lock entry J - 1, so lock entry k covers level k + 1 and the first level has no lock entry.
    /// </summary>
    public GameObject[] banel_Lock_MisBasic;
    public GameObject[] banel_UnLockMisBasic;

    public GameObject[] banel_Lock_MisJet;
    public GameObject[] banel_UnLockMisJet;

    // Sound
    public AudioClip clickAudi;

    public AudioSource musicBackGrornd;

    // ======== Save Game
    public static int unlockedLevel_Basic;
    public static int unlockedLevel_Jet;

    /// <summary>
    /// True while the matching mission list is open. UI_Manager reads these to tell which campaign
    /// the running level belongs to.
    /// </summary>
    public static bool level_Basic_isOpen;
    public static bool level_Jet_isOpen;

    /// <summary>
    /// Stored as 1 for on and -1 for off. A 0 comes only from a missing PlayerPrefs key, and Awake
    /// turns it into 1.
    /// </summary>
    [HideInInspector] public static int sound_On;
    [HideInInspector] public static int music_On;

    /// <summary>
    /// Star icons, three slots per level. Basic levels start at slot 0 and jet levels at slot 30,
    /// so basic level index J uses slots 3J to 3J + 2.
    /// </summary>
    public GameObject[] starOnline;

    private string level;

    void Awake()
    {
        // Replaces any Inspector value with the AudioSource on this same object, so one must be
        // attached here.
        musicBackGrornd = GetComponent<AudioSource>();

        // Both flags are cleared on each load of the menu. Start sets one of them again when
        // showScreen asks for a mission list.
        level_Basic_isOpen = false;
        level_Jet_isOpen = false;

        // GetInt returns 0 for a missing key, and the checks below treat 0 as first run.
        music_On = PlayerPrefs.GetInt("Music");
        sound_On = PlayerPrefs.GetInt("Sound");

        if (music_On == 0)
        {
            music_On = 1;
            PlayerPrefs.SetInt("Music", music_On);
        }
        if (sound_On == 0)
        {
            sound_On = 1;
            PlayerPrefs.SetInt("Sound", sound_On);
        }

        // Read back after the defaults are written, so both values match what is stored.
        music_On = PlayerPrefs.GetInt("Music");
        sound_On = PlayerPrefs.GetInt("Sound");

        // A value other than 1 or -1 matches neither branch. The music then stays in the
        // AudioSource's own state, and the icons keep their scene layout.
        if (music_On == 1)
        {
            musicBackGrornd.Play();

            Im_Music_On.SetActive(true);
            Im_Music_Off.SetActive(false);
        }
        else if (music_On == -1)
        {
            musicBackGrornd.Stop();

            Im_Music_On.SetActive(false);
            Im_Music_Off.SetActive(true);
        }

        if (sound_On == 1)
        {
            Im_Sound_On.SetActive(true);
            Im_Sound_Off.SetActive(false);
        }
        else if (sound_On == -1)
        {
            Im_Sound_On.SetActive(false);
            Im_Sound_Off.SetActive(true);
        }
    }

    // Use this for initialization
    void Start()
    {
        // unlockedLevel_Basic and unlockedLevel_Jet are the highest unlocked level index, counting
        // from 0, for the basic and jet campaigns. A missing key gives 0, which still unlocks the
        // first level.
        unlockedLevel_Basic = PlayerPrefs.GetInt("Level_Remember_Bassic1");
        unlockedLevel_Jet = PlayerPrefs.GetInt("Level_Remember_Jet");

        // Each level's block of stars starts three slots after the previous block, whatever that
        // level's star count. For example, J = 2 begins at slot 6.
        int starSlot = 0;
        int nextLevelSlot = 0;
        // The loop is inclusive, so unlockedLevel_Basic = 2 unlocks panels 0, 1 and 2.
        // banel_UnLockMisBasic must hold at least unlockedLevel_Basic + 1 entries.
        for (int J = 0; J <= unlockedLevel_Basic; J++)
        {
            starSlot = nextLevelSlot;
            nextLevelSlot = starSlot + 3;
            banel_UnLockMisBasic[J].SetActive(true);

            if (J > 0)
                banel_Lock_MisBasic[J - 1].SetActive(false);
            // The star count for basic level J is stored under its 1-based number as a string,
            // e.g. "3" for J = 2. A missing key gives 0 stars, so no icons are lit.
            for (int star = 1; star <= PlayerPrefs.GetInt((J + 1).ToString()); star++)
            {
                starOnline[starSlot].SetActive(true);
                starSlot++;
            }
        }

        // Jet level Z starts at slot 30 + 3Z. For example, Z = 1 uses slots 33 to 35.
        int starSlotJet = 30;
        int nextLevelSlotJet = 30;
        for (int Z = 0; Z <= unlockedLevel_Jet; Z++)
        {
            starSlotJet = nextLevelSlotJet;
            nextLevelSlotJet = starSlotJet + 3;
            banel_UnLockMisJet[Z].SetActive(true);

            if (Z > 0)
                banel_Lock_MisJet[Z - 1].SetActive(false);
            // Jet star counts use keys with a "jet" prefix, e.g. "jet2" for Z = 1. They never
            // clash with the plain numeric basic keys.
            for (int star = 1; star <= PlayerPrefs.GetInt("jet" + (Z + 1).ToString()); star++)
            {
                starOnline[starSlotJet].SetActive(true);
                starSlotJet++;
            }
        }

        // showScreen is set by UI_Manager.ExitGame before the return here. 1 reopens the basic
        // list, -1 reopens the jet list, and 0, its default, keeps the start menu. Nothing here
        // resets it, so the same list reopens on later loads of this scene until it changes.
        if (showScreen == 1)
        {
            Time.timeScale = 1;
            BannelPlayeGame.SetActive(false);
            campaign_Setting.SetActive(false);
            button_Setting_Sound.SetActive(false);
            button_Setting_Music.SetActive(false);
            button_ExitGame.SetActive(false);

            button_Out_MissionSelection.SetActive(false);
            button_Out_MissionBasic.SetActive(true);
            button_Out_MissionJet.SetActive(false);
            banel_MissionBassic.SetActive(true);

            // Set again because Awake cleared both flags, and UI_Manager reads them inside the
            // next level.
            level_Basic_isOpen = true;
            level_Jet_isOpen = false;

        }
        else if (showScreen == -1)
        {
            Time.timeScale = 1;
            BannelPlayeGame.SetActive(false);
            campaign_Setting.SetActive(false);
            button_Setting_Sound.SetActive(false);
            button_Setting_Music.SetActive(false);
            button_ExitGame.SetActive(false);

            button_Out_MissionSelection.SetActive(false);
            button_Out_MissionBasic.SetActive(false);
            button_Out_MissionJet.SetActive(true);
            banel_MissionJet.SetActive(true);

            level_Basic_isOpen = false;
            level_Jet_isOpen = true;
        }
    }

    public static int showScreen;

    /// <summary>
    /// Level number within its campaign, 1 to 10, set by the LoadLevel_N handlers.
    /// UI_Manager.Update reads currentLever_Jet to decide whether to show the countdown.
    /// </summary>
    public static int currentLever_Basic = 1;
    public static int currentLever_Jet = 1;

    /// <summary>
    /// Opens the mission-selection panel and hides the main menu buttons. Exit_Campaign reverses
    /// this and also shows the sound and music buttons.
    /// </summary>
    public void Campaign()
    {
        Time.timeScale = 1;

        // The click plays only when sound is 1. PlayClipAtPoint plays it from a temporary source
        // at this object's position.
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        button_Out_MissionSelection.SetActive(true);
        button_Out_MissionBasic.SetActive(false);
        button_Out_MissionJet.SetActive(false);

        campaign_Setting.SetActive(true);

        button_Setting.SetActive(false);

        button_Setting_Sound.SetActive(false);
        button_Setting_Music.SetActive(false);

        button_ExitGame.SetActive(false);
        BannelPlayeGame.SetActive(false);
    }

    public void Exit_Campaign()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        button_Out_MissionSelection.SetActive(false);
        button_Out_MissionBasic.SetActive(false);
        button_Out_MissionJet.SetActive(false);

        campaign_Setting.SetActive(false);

        button_Setting.SetActive(true);

        button_Setting_Sound.SetActive(true);
        button_Setting_Music.SetActive(true);

        button_ExitGame.SetActive(true);
        BannelPlayeGame.SetActive(true);
    }

    // Setting
    public void Setting_Music()
    {
        if (music_On == -1)
        {
            music_On = 1;
            PlayerPrefs.SetInt("Music", music_On);
            musicBackGrornd.Play();

            Im_Music_On.SetActive(true);
            Im_Music_Off.SetActive(false);
        }
        else if (music_On == 1)
        {
            music_On = -1;
            PlayerPrefs.SetInt("Music", music_On);
            musicBackGrornd.Stop();

            Im_Music_On.SetActive(false);
            Im_Music_Off.SetActive(true);
        }
    }

    /// <summary>
    /// Opens a fixed external web page through the platform's URL handler.
    /// </summary>
    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
    /// <summary>
    /// Flips the "Sound" flag and its icons only. Each click sound checks sound_On when it plays,
    /// so the change takes effect at once.
    /// </summary>
    public void Setting_Sound()
    {
        if (sound_On == -1)
        {
            sound_On = 1;
            PlayerPrefs.SetInt("Sound", sound_On);

            Im_Sound_On.SetActive(true);
            Im_Sound_Off.SetActive(false);
        }
        else if (sound_On == 1)
        {
            sound_On = -1;
            PlayerPrefs.SetInt("Sound", sound_On);

            Im_Sound_On.SetActive(false);
            Im_Sound_Off.SetActive(true);
        }
    }

    // Level_Basic
    public void Banel_Mission_Bassic()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        button_Out_MissionSelection.SetActive(false);
        button_Out_MissionBasic.SetActive(true);
        button_Out_MissionJet.SetActive(false);

        Time.timeScale = 1;

        campaign_Setting.SetActive(false);

        banel_MissionBassic.SetActive(true);

        banel_MissionJet.SetActive(false);

        level_Basic_isOpen = true;
        level_Jet_isOpen = false;
    }

    /// <summary>
    /// Mirror of Banel_Mission_Bassic for the jet campaign, setting only the jet flag.
    /// </summary>
    public void Banel_Mission_Jet()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        button_Out_MissionSelection.SetActive(false);
        button_Out_MissionBasic.SetActive(false);
        button_Out_MissionJet.SetActive(true);

        Time.timeScale = 1;

        campaign_Setting.SetActive(false);

        banel_MissionBassic.SetActive(false);

        banel_MissionJet.SetActive(true);

        level_Basic_isOpen = false;
        level_Jet_isOpen = true;
    }

    /// <summary>
    /// Returns to the selection panel and clears both campaign flags. With neither flag set,
    /// UI_Manager.ExitGame leaves showScreen unchanged.
    /// </summary>
    public void Exit_Banel_Mission()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        button_Out_MissionSelection.SetActive(true);
        button_Out_MissionBasic.SetActive(false);
        button_Out_MissionJet.SetActive(false);

        campaign_Setting.SetActive(true);

        banel_MissionBassic.SetActive(false);

        banel_MissionJet.SetActive(false);

        level_Basic_isOpen = false;
        level_Jet_isOpen = false;
    }

    /// <summary>
    /// Swaps the settings and exit buttons for the sound and music toggles. Exit_Setting swaps them
    /// back.
    /// </summary>
    public void Setting()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        campaign_Setting.SetActive(false);

        button_Setting.SetActive(false);

        button_Setting_Sound.SetActive(true);
        button_Setting_Music.SetActive(true);

        button_ExitGame.SetActive(false);
    }

    public void Exit_Setting()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        campaign_Setting.SetActive(false);

        button_Setting.SetActive(true);

        button_Setting_Sound.SetActive(false);
        button_Setting_Music.SetActive(false);

        button_ExitGame.SetActive(true);
    }

    // Exit Menu Home
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit.SetActive(true);
        }
    }

    public void ExitNo()
    {
        Exit.SetActive(false);
    }
    public void ExitYes()
    {
        Application.Quit(); // For Android
    }

    // Load Level 
    public void LoadLevel_1()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Basic = 1;

        // loading is set before levelToLoad, but both are set within this one call, so any reader
        // in a later frame sees both values.
        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level01"; // Tên Level mốn LOad
    }

    public void LoadLevel_2()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Basic = 2;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level02"; // Tên Level mốn LOad
    }

    public void LoadLevel_3()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Basic = 3;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level03"; // Tên Level mốn LOad
    }

    public void LoadLevel_4()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Basic = 4;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level04"; // Tên Level mốn LOad
    }

    public void LoadLevel_5()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Basic = 5;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level05"; // Tên Level mốn LOad
    }

    public void LoadLevel_6()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Basic = 6;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level06"; // Tên Level mốn LOad
    }

    public void LoadLevel_7()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Basic = 7;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level07"; // Tên Level mốn LOad
    }

    public void LoadLevel_8()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Basic = 8;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level08"; // Tên Level mốn LOad
    }

    public void LoadLevel_9()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Basic = 9;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level09"; // Tên Level mốn LOad
    }

    public void LoadLevel_10()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Basic = 10;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level10"; // Tên Level mốn LOad
    }

    /// <summary>
    /// Jet levels start here. Scene Level11 is jet level 1, matching the offset of 10 that
    /// UI_Manager.RestartGame subtracts from the scene index.
    /// </summary>
    public void LoadLevel_11()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Jet = 1;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level11"; // Tên Level mốn LOad
    }

    public void LoadLevel_12()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Jet = 2;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level12"; // Tên Level mốn LOad
    }

    public void LoadLevel_13()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Jet = 3;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level13"; // Tên Level mốn LOad
    }

    public void LoadLevel_14()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Jet = 4;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level14"; // Tên Level mốn LOad
    }

    public void LoadLevel_15()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Jet = 5;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level15"; // Tên Level mốn LOad
    }

    public void LoadLevel_16()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Jet = 6;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level16"; // Tên Level mốn LOad
    }

    public void LoadLevel_17()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Jet = 7;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level17"; // Tên Level mốn LOad
    }

    public void LoadLevel_18()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Jet = 8;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level18"; // Tên Level mốn LOad
    }

    public void LoadLevel_19()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Jet = 9;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level19"; // Tên Level mốn LOad
    }

    /// <summary>
    /// Jet level 10 is the highest value set here, which falls inside UI_Manager.Update's range
    /// check of 1 to 10.
    /// </summary>
    public void LoadLevel_20()
    {
        if (sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, transform.position);

        currentLever_Jet = 10;

        LoadingScreen.loading = true;
        LoadingScreen.levelToLoad = "Level20"; // Tên Level mốn LOad
    }
}
