/*
 * Runs the in-level interface: pause and resume, the settings panel, restart and exit, the tank
 * facing buttons, the bullet counter and, for jet levels, a countdown timer. It reads and writes
 * UI_Home's static sound, music and campaign flags, so settings changed here persist under the
 * same PlayerPrefs keys. Pausing and resuming each use a short coroutine, one to stop time and one
 * to close the panel. In Update, Escape alternates PauseGame and RemuseGame. While a jet level
 * runs unpaused, timer counts up toward gameManagerLevel.timeJet and is shown as whole seconds and
 * hundredths remaining.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Manager : MonoBehaviour
{
    public AudioClip clickAudi;

    public GameObject Im_Sound_On;
    public GameObject Im_Sonnd_Off;

    public GameObject Im_Music_On;
    public GameObject Im_Music_Off;

    public GameObject buttonPause;

    public GameObject panelPauseGame;

    public GameObject banelPause;
    public GameObject banelSetting;

    public GameObject star_Online;
    public GameObject star_Invisible;

    /// <summary>
    /// Cleared once the countdown is within its last two seconds. Update may then set limit false
    /// and pin the timer.
    /// </summary>
    [HideInInspector] public bool check = true;
    [HideInInspector] public int demEnemy = 5;

    public Text bullet_Value;

    // for Time
    public GameObject valueTime_s;
    /// <summary>
    /// valueTime_s shows whole seconds and valueTime_s2 shows hundredths. Both need a Text
    /// component.
    /// </summary>
    public GameObject valueTime_s2;

    public GameObject time;

    public GameObject time2;

    /// <summary>
    /// timer is elapsed scaled seconds, timer2 whole seconds left and timer3 hundredths left. With
    /// timeJet 30 and timer 12.345, timer2 = (int)17.655 = 17 and timer3 = (int)(0.655 * 100) = 65.
    /// </summary>
    [HideInInspector] public float timer;
    [HideInInspector] public int timer2;
    [HideInInspector] public int timer3;

    private Player_Shoot player_Shoot;

    private Game_Manager_Level gameManagerLevel;

    private Animator amin;

    /// <summary>
    /// Set false by PauseGame and true by Start and RemuseGame.
    /// </summary>
    [HideInInspector] public bool play_Sound_MayBay;

    [HideInInspector] public bool play_Sound_Jet;

    /// <summary>
    /// The scene must contain a Player_Shoot and a Game_Manager_Level, and banelPause must carry an
    /// Animator, or later calls fail on null.
    /// </summary>
    void Awake()
    {
        player_Shoot = FindObjectOfType<Player_Shoot>();
        amin = banelPause.GetComponent<Animator>();

        gameManagerLevel = FindObjectOfType<Game_Manager_Level>();
        // timer2 starts at the full timeJet. Start recomputes it for jet levels.
        timer2 = gameManagerLevel.timeJet;

        buttonAnroind_On = true;
    }

    // Use this for initialization
    void Start()
    {
        bullet_Value.text = player_Shoot.valueBullet.ToString();

        // In an open jet campaign the countdown is shown at once. timer is still 0, so timeJet 30
        // displays 30 and 0.
        if (UI_Home.level_Basic_isOpen == false && UI_Home.level_Jet_isOpen == true)
        {

            time.SetActive(true);
            time2.SetActive(true);

            valueTime_s.SetActive(true);
            valueTime_s2.SetActive(true);

            timer2 = (int)(gameManagerLevel.timeJet - timer);

            timer3 = (int)((gameManagerLevel.timeJet - timer - timer2) * 100);

            valueTime_s.GetComponent<Text>().text = timer2.ToString();
            valueTime_s2.GetComponent<Text>().text = timer3.ToString();
        }

        play_Sound_MayBay = true;
        play_Sound_Jet = true;
    }

    /// <summary>
    /// Refreshes the counter on demand. Update also refreshes it every frame during an unpaused jet
    /// level.
    /// </summary>
    public void Update_Bullet()
    {
        bullet_Value.text = player_Shoot.valueBullet.ToString();
    }

    /// <summary>
    /// Blocks player input through pauGame, shows the pause panel and asks AdsControl to show an
    /// ad, then stops time after a delay.
    /// </summary>
    public void PauseGame()
    {
        play_Sound_MayBay = false;
        play_Sound_Jet = false;

        if (UI_Home.sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, Camera.main.transform.position);

        player_Shoot.pauGame = true;
        // Keeps Update's Escape toggle in step when the pause comes from the on-screen button, so
        // the next Escape resumes.
        buttonAnroind = false;

        buttonPause.SetActive(false);

        banelSetting.SetActive(false);

        panelPauseGame.SetActive(true);
        AdsControl.Instance.showAds();

        // timeScale is set to 0 only after a short delay. Scaled time stops once it is 0, so
        // anything that waits on it, this coroutine included, would stall. A panel close still
        // pending from a quick resume is dropped first.
        StopAllCoroutines();
        StartCoroutine(WaitTime(0.1f)); // Time.time ko Go Duoc
    }

    public void Off_PauseGameButton()
    {
        buttonPause.SetActive(false);
    }

    public void RemuseGame()
    {
        play_Sound_MayBay = true;
        play_Sound_Jet = true;

        if (UI_Home.sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, Camera.main.transform.position);

        // pauGame stays true until WaitTime_CloseBanel clears it after 0.09 seconds of scaled
        // time.
        player_Shoot.pauGame = true;
        buttonAnroind = true;

        banelSetting.SetActive(false);

        // Time resumes before the close coroutine starts, because WaitForSeconds counts scaled
        // time and would never finish at timeScale 0. A pause still waiting to stop time is
        // dropped, so it cannot freeze the game after this resume.
        StopAllCoroutines();
        Time.timeScale = 1;

        StartCoroutine(WaitTime_CloseBanel(0.09f));

        buttonPause.SetActive(true);
    }

    public void RestartGame()
    {
        // Resets the countdown state before the scene reloads.
        limit = true;

        timer = 0;

        if (UI_Home.sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, Camera.main.transform.position);

        gameManagerLevel.countEnemy = 0;

        Game_Manager_Level.outGame = true;

        banelSetting.SetActive(false);
        panelPauseGame.SetActive(false);

        player_Shoot.pauGame = false;

        Time.timeScale = 1;

        // The code after this line still runs in this call, so the level numbers below are derived
        // from the index that was loaded.
        Application.LoadLevel(Application.loadedLevel);

        // Scene build indexes serve as level numbers. A basic scene at index 3 gives level 3, and
        // a jet scene at index 13 gives jet level 3.
        if (UI_Home.level_Basic_isOpen)
            UI_Home.currentLever_Basic = Application.loadedLevel;

        if (UI_Home.level_Jet_isOpen)
            UI_Home.currentLever_Jet = Application.loadedLevel - 10;
    }

    /// <summary>
    /// Opens settings and syncs both icon pairs with the shared flags, which the menu scene may
    /// have changed.
    /// </summary>
    public void Setting()
    {
        if (UI_Home.sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, Camera.main.transform.position);

        banelSetting.SetActive(true);

        if (UI_Home.sound_On == 1)
        {
            Im_Sound_On.SetActive(true);
            Im_Sonnd_Off.SetActive(false);
        }
        else if (UI_Home.sound_On == -1)
        {
            Im_Sound_On.SetActive(false);
            Im_Sonnd_Off.SetActive(true);
        }

        if (UI_Home.music_On == 1)
        {
            Im_Music_On.SetActive(true);
            Im_Music_Off.SetActive(false);
        }
        else if (UI_Home.music_On == -1)
        {
            Im_Music_On.SetActive(false);
            Im_Music_Off.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike UI_Home.Setting_Music, this changes only the flag and the icons; it starts or stops
    /// no AudioSource.
    /// </summary>
    public void Setting_Music()
    {
        if (UI_Home.music_On == -1)
        {
            UI_Home.music_On = 1;
            PlayerPrefs.SetInt("Music", UI_Home.music_On);

            Im_Music_On.SetActive(true);
            Im_Music_Off.SetActive(false);
        }
        else if (UI_Home.music_On == 1)
        {
            UI_Home.music_On = -1;
            PlayerPrefs.SetInt("Music", UI_Home.music_On);

            Im_Music_On.SetActive(false);
            Im_Music_Off.SetActive(true);
        }
    }

    public void Setting_Sound()
    {
        if (UI_Home.sound_On == -1)
        {
            UI_Home.sound_On = 1;
            PlayerPrefs.SetInt("Sound", UI_Home.sound_On);

            Im_Sound_On.SetActive(true);
            Im_Sonnd_Off.SetActive(false);
        }
        else if (UI_Home.sound_On == 1)
        {
            UI_Home.sound_On = -1;
            PlayerPrefs.SetInt("Sound", UI_Home.sound_On);

            Im_Sound_On.SetActive(false);
            Im_Sonnd_Off.SetActive(true);
        }
    }

    public void ExitSetting()
    {
        if (UI_Home.sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, Camera.main.transform.position);

        banelSetting.SetActive(false);
    }

    /// <summary>
    /// Same effect as ExitSetting.
    /// </summary>
    public void DoneSetting()
    {
        if (UI_Home.sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, Camera.main.transform.position);

        banelSetting.SetActive(false);
    }

    [HideInInspector] public bool buttonAnroind_On = true; // ko dc dung UI_Home, Bien nay bang FALSE : button Android ko dc su dung
    /// <summary>
    /// While limit is true the timer advances; once it is false, Update pins it at timeJet.
    /// downTime stays true in this class, so the countdown block runs whenever currentLever_Jet is
    /// at least 1.
    /// </summary>
    private bool limit = true;
    private bool downTime = true;
    /// <summary>
    /// Hands the return to the Home scene to LoadingScreen and stores in showScreen which mission
    /// list to reopen. With neither flag set, showScreen keeps its earlier value.
    /// </summary>
    public void ExitGame()
    {
        if (UI_Home.sound_On == 1)
            AudioSource.PlayClipAtPoint(clickAudi, Camera.main.transform.position);

        Time.timeScale = 1;

        Game_Manager_Level.outGame = true;

        gameManagerLevel.countEnemy = 0;

        LoadingScreen.levelToLoad = "Home";

        if (UI_Home.level_Basic_isOpen == true && UI_Home.level_Jet_isOpen == false)
            UI_Home.showScreen = 1;
        else if (UI_Home.level_Basic_isOpen == false && UI_Home.level_Jet_isOpen == true)
            UI_Home.showScreen = -1;

        LoadingScreen.loading = true;
    }

    /// <summary>
    /// Faces the player left by negating the x scale and blocks shooting until Dont_Rotation_Tank
    /// sets shoot back to true.
    /// </summary>
    public void Tank_Rotation_Left()
    {
        player_Shoot.shoot = false;

        player_Shoot.transform.localScale = new Vector3(-1, 1, 1);
    }

    public void Tank_Rotation_Right()
    {
        player_Shoot.shoot = false;

        player_Shoot.transform.localScale = new Vector3(1, 1, 1);
    }

    public void Dont_Rotation_Tank()
    {
        player_Shoot.shoot = true;
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so this finishes only while timeScale is above 0, and
    /// then it freezes the game.
    /// </summary>
    IEnumerator WaitTime(float _time)
    {
        yield return new WaitForSeconds(_time);
        Time.timeScale = 0;
    }
    /// <summary>
    /// After the delay, hides the pause panel and lets the player act again.
    /// </summary>
    IEnumerator WaitTime_CloseBanel(float _time)
    {
        yield return new WaitForSeconds(_time);

        panelPauseGame.SetActive(false);

        player_Shoot.pauGame = false;
    }

    /// <summary>
    /// True means the next Escape pauses; false means it resumes. PauseGame and RemuseGame also set
    /// it, so the button and the key agree.
    /// </summary>
    bool buttonAnroind = true;
    public void Update()
    {
        // For Android
        if (Input.GetKeyDown(KeyCode.Escape) && buttonAnroind_On == true)
        {
            if (buttonAnroind)
            {
                PauseGame();
                buttonAnroind = false;
            }
            else
            {
                RemuseGame();
                buttonAnroind = true;
            }
        }

        // The countdown runs only in a jet campaign, while unpaused, and after Player_Shoot sets
        // start_Count_Down_Time. It adds scaled frame time, so it halts at timeScale 0.
        if (player_Shoot.pauGame == false && UI_Home.level_Jet_isOpen == true && player_Shoot.start_Count_Down_Time == true)
        {
            if (limit == true)
            {
                timer += Time.deltaTime;
            }
            else
            {
                // Once limit is cleared, timer is pinned to timeJet, so timer2 and timer3 stay at
                // 0.
                timer = gameManagerLevel.timeJet;
            }

            // For jet levels 1 to 10, these objects are hidden here and then shown again by the
            // next block in the same frame, because downTime stays true.
            if (UI_Home.currentLever_Jet < 11 && UI_Home.currentLever_Jet > 0)
            {
                time.SetActive(false);
                time2.SetActive(false);

                valueTime_s.SetActive(false);
                valueTime_s2.SetActive(false);
            }

            if (UI_Home.currentLever_Jet >= 1 && downTime == true)
            {
                time.SetActive(true);
                time2.SetActive(true);

                valueTime_s.SetActive(true);
                valueTime_s2.SetActive(true);

                timer2 = (int)(gameManagerLevel.timeJet - timer);

                timer3 = (int)((gameManagerLevel.timeJet - timer - timer2) * 100);

                valueTime_s.GetComponent<Text>().text = timer2.ToString();
                valueTime_s2.GetComponent<Text>().text = timer3.ToString();

                // check clears when timer2 is 2 or 1. limit clears only later, once both parts
                // read 0 or less, e.g. timer just past timeJet.
                if (timer2 <= 2 && timer2 > 0)
                    check = false;

                if (timer3 <= 0 && timer2 <= 0 && check == false)
                    limit = false;
            }

            // Keeps the bullet counter current every frame while the countdown runs.
            bullet_Value.text = player_Shoot.valueBullet.ToString();
        }
    }
}
