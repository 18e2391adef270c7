/*
 * Runs the end-of-level logic for one scene. Each frame it matches the scene AudioSource to the
 * music setting and shows one ad when the player dies or runs out of bullets. When countEnemy
 * drops to zero, it grades the run into one to three stars and a coin reward. Basic levels are
 * graded by the share of starting bullets left, and jet levels by timer2 as a share of the
 * starting time set in Awake. Grades and unlocks go to PlayerPrefs and the static UI_Home level
 * counters. MissonComplet then shows the result panel and freezes time, and Next_Level reads the
 * advanced counter to pick the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game_Manager_Level : MonoBehaviour
{
    public AudioClip audi_MisionComplet;
    public AudioSource audi_Game;
    [HideInInspector]
    public bool GameOver;
    /// <summary>
    /// Enemies left; the win block in Update runs when this is zero and the player is alive.
    /// </summary>
    [HideInInspector]
    public int countEnemy;
    public GameObject banel_MissonComplet;
    [HideInInspector]
    public float time_JetEnemy;
    /// <summary>
    /// While true, the grading branches in Update skip stars, coins and unlocks; Awake resets it to
    /// false for each scene.
    /// </summary>
    public static bool outGame;
    /// <summary>
    /// MissonComplet switches on the first count_Star entries, so three are needed for a top grade.
    /// </summary>
    public GameObject[] star;
    /// <summary>
    /// Coin reward of the last grade: 10, 20, 60 or 100.
    /// </summary>
    [HideInInspector]
    public int Value_Coin;
    [HideInInspector]
    public bool you_Win;

    private Player_Shoot player_Shoot;
    private int count;
   
    
    /// <summary>
    /// Latch set after the win block runs, so grading, saving and the coroutine happen once per
    /// scene.
    /// </summary>
    private bool LeverUp;
    private int countLevel;
    /// <summary>
    /// Bullet count taken in Start, used as the 100 percent base for basic-level grading.
    /// </summary>
    private int bulletPlayer_First;
    private float percent_bulletPlayer_last;
    private int count_Star;
    [HideInInspector]
    public int timeJet;
    /// <summary>
    /// Copy of timeJet kept as the 100 percent base for jet-level grading.
    /// </summary>
    private int timeFirst;
    private int percent_time_last;
    private UI_Manager uI_Manager;
    private string level = "Level";
    private bool playSound;
    /// <summary>
    /// Latch so the ad on death or empty ammo is shown only once per scene.
    /// </summary>
    private bool isShowAds;

    void Awake()
    {
        // MissonComplet leaves the time scale at 0, so each scene starts by restoring it.
        Time.timeScale = 1;
        uI_Manager = FindObjectOfType<UI_Manager>();
        GameOver = false;
        player_Shoot = FindObjectOfType<Player_Shoot>();
        outGame = false;
        LeverUp = false;
        playSound = false;
        audi_Game = GetComponent<AudioSource>();

        // Only jet mode sets a starting time; levels 1 to 10 each map to a fixed value.
        if (!UI_Home.level_Basic_isOpen&&UI_Home.level_Jet_isOpen)
        {
            switch (UI_Home.currentLever_Jet)
            {
                case 1:
                    timeJet = 50;
                    break;
                case 2:
                    timeJet = 65;
                    break;
                case 3:
                    timeJet = 30;
                    break;
                case 4:
                    timeJet = 55;
                    break;
                case 5:
                    timeJet = 50;
                    break;
                case 6:
                    timeJet = 80;
                    break;
                case 7:
                    timeJet = 25;
                    break;
                case 8:
                    timeJet = 50;
                    break;
                case 9:
                    timeJet = 40;
                    break;
                case 10:
                    timeJet = 80;
                    break;
            }
            timeFirst = timeJet;
        }
       
    }

    // Use this for initialization
    void Start()
    {
        isShowAds = false;
        bulletPlayer_First = player_Shoot.valueBullet;
        
    }

    // Update is called once per frame
    void Update()
    {
        // music_On follows the home-screen setting: -1 turns game audio off, and 1 turns it back
        // on only while the level is still being played.
        if (UI_Home.music_On == -1 && !player_Shoot.playerDie)
        {
            audi_Game.enabled = false;
        }

        if (UI_Home.music_On == 1 && !you_Win && !player_Shoot.playerDie && player_Shoot.valueBullet != 0)
        {
            audi_Game.enabled = true;
        }


        if (player_Shoot.playerDie||player_Shoot.valueBullet==0)
        {
            if (!isShowAds)
            {
                isShowAds = true;
                audi_Game.enabled = false;
                AdsControl.Instance.showAds();
            }        
        }
        // Runs at most once per scene because LeverUp is set at the end of the block.
        if (countEnemy == 0 && !LeverUp && !player_Shoot.playerDie)
        {
           
                if (UI_Home.level_Basic_isOpen)
                {
                    // Integer arithmetic: 7 bullets left of 20 gives 700 / 20 = 35, which is 2
                    // stars and 60 coins on a first clear, and also 2 stars on a replay.
                    percent_bulletPlayer_last = player_Shoot.valueBullet * 100 / bulletPlayer_First;
                    // This branch runs only when the level just finished is the newest unlocked
                    // one (currentLever_Basic - 1 equals unlockedLevel_Basic). It writes stars
                    // unconditionally and unlocks the next level; replays go to the else branch.
                    if (UI_Home.unlockedLevel_Basic<=10&& (UI_Home.currentLever_Basic - 1) == UI_Home.unlockedLevel_Basic && UI_Home.level_Basic_isOpen && !outGame)
                    {

                        // With zero bullets the percent is 0 and none of the later bands match, so
                        // the result stays 1 star and 10 coins. The key unlockedLevel_Basic + 1
                        // equals currentLever_Basic here.
                        if (player_Shoot.valueBullet == 0)
                        {
                            count_Star = 1;
                            PlayerPrefs.SetInt((UI_Home.unlockedLevel_Basic + 1).ToString(), count_Star);
                            Value_Coin = 10;
                        }

                        if (percent_bulletPlayer_last <= 15 && player_Shoot.valueBullet > 0)
                        {
                            count_Star = 1;
                            PlayerPrefs.SetInt((UI_Home.unlockedLevel_Basic + 1).ToString(), count_Star);
                            Value_Coin = 20;
                        }
                        if (percent_bulletPlayer_last <= 49 && percent_bulletPlayer_last > 15)
                        {
                            count_Star = 2;
                            PlayerPrefs.SetInt((UI_Home.unlockedLevel_Basic + 1).ToString(), count_Star);
                            Value_Coin = 60;
                        }
                        if (percent_bulletPlayer_last > 49)
                        {
                            count_Star = 3;
                            PlayerPrefs.SetInt((UI_Home.unlockedLevel_Basic + 1).ToString(), count_Star);
                            Value_Coin = 100;
                        }
                        // Progress stops at level 10, so unlockedLevel_Basic and
                        // currentLever_Basic never move past it here.
                        if (UI_Home.currentLever_Basic < 10)
                        {
                            // Both counters move together and the unlocked value is saved, so the
                            // next launch keeps the progress and Next_Level loads the following
                            // scene.
                            UI_Home.unlockedLevel_Basic++;
                            PlayerPrefs.SetInt("Level_Remember_Bassic1", UI_Home.unlockedLevel_Basic);
                            UI_Home.currentLever_Basic++;
                        }

                    }
                    else if (UI_Home.level_Basic_isOpen && !outGame)
                    {
                        // Replays use bands of 20 and 60. A 1-star result is never saved, a 2-star
                        // result only when it beats the stored value (GetInt returns 0 for a
                        // missing key), and a 3-star result always.
                        if (player_Shoot.valueBullet == 0)
                        {
                            count_Star = 1;
                            Value_Coin = 10;
                        }
                        if (percent_bulletPlayer_last <= 20 && player_Shoot.valueBullet > 0)
                        {
                            count_Star = 1;
                            Value_Coin = 20;

                        }
                        if (percent_bulletPlayer_last <= 60 && percent_bulletPlayer_last > 20)
                        {
                            count_Star = 2;
                            if (count_Star > PlayerPrefs.GetInt(UI_Home.currentLever_Basic.ToString()))
                            {
                                PlayerPrefs.SetInt(UI_Home.currentLever_Basic.ToString(), count_Star);
                            }
                            Value_Coin = 60;
                        }
                        if (percent_bulletPlayer_last > 60)
                        {
                            count_Star = 3;
                            PlayerPrefs.SetInt(UI_Home.currentLever_Basic.ToString(), count_Star);
                            Value_Coin = 100;
                        }
                    // Advances the current level whatever its number, so Next_Level picks the
                    // following scene.
                    UI_Home.currentLever_Basic++;

                }

                }

                if (UI_Home.level_Jet_isOpen && !UI_Home.level_Basic_isOpen)
                {
                    // For example, jet level 2 starts at 65; a timer2 of 40 gives 4000 / 65 = 61,
                    // which is 3 stars and 100 coins.
                    percent_time_last = uI_Manager.timer2 * 100 / timeFirst;
                    if (UI_Home.unlockedLevel_Jet<=10&& (UI_Home.currentLever_Jet - 1) == UI_Home.unlockedLevel_Jet && UI_Home.level_Jet_isOpen && !outGame)
                    {
                        // The time bands after this do not test bullets, so a later matching band
                        // replaces this 1 star and 10 coins.
                        if (player_Shoot.valueBullet == 0)
                        {
                            count_Star = 1;
                            PlayerPrefs.SetInt("jet" + (UI_Home.unlockedLevel_Jet + 1).ToString(), count_Star);
                            Value_Coin = 10;
                        }

                        if (percent_time_last <= 20 && player_Shoot.valueBullet > 0)
                        {
                            count_Star = 1;
                            PlayerPrefs.SetInt("jet" + (UI_Home.unlockedLevel_Jet + 1).ToString(), count_Star);
                            Value_Coin = 20;
                        }
                        if (percent_time_last <= 60 && percent_time_last > 20)
                        {
                            count_Star = 2;
                            PlayerPrefs.SetInt("jet" + (UI_Home.unlockedLevel_Jet + 1).ToString(), count_Star);
                            Value_Coin = 60;
                        }
                        if (percent_time_last > 60)
                        {
                            count_Star = 3;
                            PlayerPrefs.SetInt("jet" + (UI_Home.unlockedLevel_Jet + 1).ToString(), count_Star);
                            Value_Coin = 100;
                        }
                        if (UI_Home.currentLever_Jet < 10)
                        {
                            // Saved under its own key, so jet progress is separate from basic
                            // progress.
                            UI_Home.unlockedLevel_Jet++;
                            PlayerPrefs.SetInt("Level_Remember_Jet", UI_Home.unlockedLevel_Jet);
                            UI_Home.currentLever_Jet++;
                            
                       }
                    }
                    else if (UI_Home.level_Jet_isOpen && !outGame)
                    {
                        // Same replay rules as basic levels, with star keys prefixed by "jet".
                        if (player_Shoot.valueBullet == 0)
                        {
                            count_Star = 1;
                            Value_Coin = 10;
                        }
                        if (percent_time_last <= 20 && player_Shoot.valueBullet > 0)
                        {
                            count_Star = 1;
                            Value_Coin = 20;
                        }
                        if (percent_time_last <= 60 && percent_time_last > 20)
                        {
                            count_Star = 2;
                            if (count_Star > PlayerPrefs.GetInt("jet" + UI_Home.currentLever_Jet.ToString()))
                            {
                                PlayerPrefs.SetInt("jet" + UI_Home.currentLever_Jet.ToString(), count_Star);
                            }
                            Value_Coin = 60;
                        }
                        if (percent_time_last > 60)
                        {
                            count_Star = 3;
                            PlayerPrefs.SetInt("jet" + UI_Home.currentLever_Jet.ToString(), count_Star);
                            Value_Coin = 100;
                        }
                  UI_Home.currentLever_Jet++;

                }

                }

            // Mark the win and turn off the pause button before the delayed result panel appears.
            you_Win = true;
            uI_Manager.buttonAnroind_On = false;
            uI_Manager.Off_PauseGameButton();
            StartCoroutine(MissonComplet(1.5f));
            LeverUp = true;
        }
    }
    /// <summary>
    /// Relies on Update having advanced the current level counter; LoadingScreen starts the load on
    /// its next frame.
    /// </summary>
    public void Next_Level()
    {
        if (UI_Home.level_Basic_isOpen && !UI_Home.level_Jet_isOpen)
        {
            countLevel = UI_Home.currentLever_Basic;
            if (countLevel < 10)
            {
                // Single-digit levels are zero-padded: level 3 loads "Level03", level 10 loads
                // "Level10".
                LoadingScreen.levelToLoad = level + "0" + countLevel.ToString();
                LoadingScreen.loading = true;
            }else if (countLevel == 10)
            {
                LoadingScreen.levelToLoad = level + countLevel.ToString();
                LoadingScreen.loading = true;
            }
        }
        if (UI_Home.level_Jet_isOpen&&!UI_Home.level_Basic_isOpen)
        {
            // Jet scenes follow the basic ones, so jet level 1 loads "Level11".
            countLevel = UI_Home.currentLever_Jet+10;
            Debug.Log(countLevel);
            LoadingScreen.levelToLoad = level + countLevel.ToString();
            LoadingScreen.loading = true;
        }
        countEnemy = 0;
        // Undoes the freeze left by MissonComplet so the loading screen can run.
        Time.timeScale = 1;
       
    }

   
    /// <summary>
    /// Shows the result after a delay, then freezes the game with the time scale at 0.
    /// </summary>
    IEnumerator MissonComplet(float _time)
    {
     
        // WaitForSeconds uses scaled time, so this only works because the time scale is still 1
        // here.
        yield return new WaitForSeconds(_time);
        banel_MissonComplet.SetActive(true);
        player_Shoot.pauGame = true;
        // Mutes the game music without disabling the source; the win clip plays separately at the
        // camera.
        audi_Game.volume = 0;
        if (UI_Home.music_On == 1)
        {
            AudioSource.PlayClipAtPoint(audi_MisionComplet, Camera.main.transform.position, 0.4f);
        }
        // count_Star is 1 to 3, set by the grading in Update.
        for (int a = 0; a < count_Star; a++)
        {
            star[a].SetActive(true);
        }
        AdsControl.Instance.showAds();
        Time.timeScale = 0;
    }

}
