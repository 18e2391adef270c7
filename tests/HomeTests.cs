/*
 * Drives the Home scene through the Play helpers and checks its saved settings, menu panels,
 * mission lists, loading bar and the return from a level. Each test starts from Play.Home or
 * Play.Level, which delete all PlayerPrefs and reset static UI_Home state, so no test sees
 * another's progress. Settings are stored as 1 for on and -1 for off, and progress under keys such
 * as "Level_Remember_Bassic1", "jet1" and plain level numbers holding stars. Checks read component
 * fields found with Play.Find, or the dump of active objects from Play.Screen and Play.Shown.
 */
using UnityEngine;
using Xunit;

public class HomeTests
{
    [Fact]
    public void FirstStartSavesMusicAndSoundOnAndTheNextStartReadsThem()
    {
        // Play.Home deletes every pref, so this first open finds no Music or Sound key, and the
        // assertions expect it to write 1 for both and start the music.
        Play.Home();
        var home = Play.Find<UI_Home>();
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(home.musicBackGrornd.isPlaying);
        Assert.True(home.Im_Music_On.activeSelf && home.Im_Sound_On.activeSelf);
        Assert.False(home.Im_Music_Off.activeSelf || home.Im_Sound_Off.activeSelf);

        // Writing -1 and reopening with Engine.Open rather than Play.Home keeps the pref, so this
        // second open must read the stored off value instead of writing the default.
        PlayerPrefs.SetInt("Music", -1);
        Engine.Open("Home");
        home = Play.Find<UI_Home>();
        Assert.False(home.musicBackGrornd.isPlaying);
        Assert.True(home.Im_Music_Off.activeSelf);
    }

    [Fact]
    public void MenusShowAndHideTheirPanels()
    {
        Play.Home();
        // Each click names a handler as Class.Method; after each step the checks show which panels
        // are active and which are hidden.
        Play.Run("click UI_Home.Campaign");
        Assert.True(Play.Shown("Campaign") && !Play.Shown("Play"));
        Play.Run("click UI_Home.Exit_Campaign");
        Assert.True(Play.Shown("Play") && !Play.Shown("Campaign"));
        Play.Run("click UI_Home.Setting");
        Assert.True(Play.Shown("Sound") && Play.Shown("Music") && !Play.Shown("Exit Game"));
        Play.Run("click UI_Home.Exit_Setting");
        Assert.True(!Play.Shown("Sound") && Play.Shown("Exit Game"));
        // Run executes its commands in order, so the campaign panel is open before the basic
        // mission button is clicked.
        Play.Run("click UI_Home.Campaign", "click UI_Home.Banel_Mission_Bassic");
        Assert.True(Play.Shown("Mission Basic") && UI_Home.level_Basic_isOpen);
        Play.Run("click UI_Home.Exit_Banel_Mission");
        Assert.True(Play.Shown("Campaign") && !Play.Shown("Mission Basic"));
        // Opening the jet list must clear level_Basic_isOpen, so only one of the two static flags
        // is true at a time.
        Play.Run("click UI_Home.Banel_Mission_Jet");
        Assert.True(Play.Shown("Mission Jet") && UI_Home.level_Jet_isOpen && !UI_Home.level_Basic_isOpen);

        // Escape asks before leaving; ExitNo closes the question, and ExitYes prints a "[quit]"
        // line that Run captures from console output.
        Play.Run("key Escape");
        Assert.True(Play.Shown("Exit Question"));
        Play.Run("click UI_Home.ExitNo");
        Assert.False(Play.Shown("Exit Question"));
        Assert.Contains("[quit]", Play.Run("key Escape", "click UI_Home.ExitYes"));
    }

    [Fact]
    public void SettingsSwitchTheirIconsAndTheMusicAndAreSaved()
    {
        Play.Home();
        var home = Play.Find<UI_Home>();
        // From a fresh start, one click on each toggle turns it off; the same clicks later turn it
        // back on, so each click toggles rather than sets.
        Play.Run("click UI_Home.Setting", "click UI_Home.Setting_Music", "click UI_Home.Setting_Sound");
        Assert.Equal(-1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(-1, PlayerPrefs.GetInt("Sound"));
        Assert.False(home.musicBackGrornd.isPlaying);
        Assert.True(Play.Shown("Music Off") && Play.Shown("Sound Off") && !Play.Shown("Music On"));
        // With sound off, closing the settings panel must print no "[sound]" line.
        Assert.DoesNotContain("[sound]", Play.Run("click UI_Home.Exit_Setting"));

        Play.Run("click UI_Home.Setting", "click UI_Home.Setting_Music", "click UI_Home.Setting_Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.True(home.musicBackGrornd.isPlaying && Play.Shown("Sound On"));
    }

    [Fact]
    public void MissionListsUnlockTheSavedProgressWithItsStars()
    {
        // Progress is written after Play.Home clears prefs, then Home is reopened so the lists are
        // built from it. Example: "Level_Remember_Bassic1" = 2 shows Level 3 but keeps Lock 4, and
        // keys "1" = 3 and "2" = 1 are the stars of levels 1 and 2.
        Play.Home();
        PlayerPrefs.SetInt("Level_Remember_Bassic1", 2);
        PlayerPrefs.SetInt("1", 3);
        PlayerPrefs.SetInt("2", 1);
        PlayerPrefs.SetInt("jet1", 2);
        Engine.Open("Home");
        Play.Run("click UI_Home.Campaign", "click UI_Home.Banel_Mission_Bassic");
        string screen = Play.Screen;
        // The trailing newline makes each check match a whole line of the dump, so a name is not
        // found as the start of a longer one.
        Assert.Contains("Mission Basic/Level 3\n", screen);
        Assert.DoesNotContain("Mission Basic/Level 4\n", screen);
        Assert.DoesNotContain("Mission Basic/Lock 3\n", screen);
        Assert.Contains("Mission Basic/Lock 4\n", screen);
        Assert.Contains("Level 1/Star 3\n", screen);
        Assert.Contains("Level 2/Star 1\n", screen);
        Assert.DoesNotContain("Level 2/Star 2\n", screen);

        Play.Run("click UI_Home.Exit_Banel_Mission", "click UI_Home.Banel_Mission_Jet");
        screen = Play.Screen;
        // Jet stars are kept under "jet" plus the place in the jet list, so "jet1" shows as the
        // stars of Level 11.
        Assert.Contains("Level 11/Star 2\n", screen);
        Assert.DoesNotContain("Mission Jet/Level 12\n", screen);
    }

    [Fact]
    public void MoreOpensTheStorePage()
    {
        Play.Home();
        // Clicking More prints a "[url]" line for the store's developer page.
        Assert.Contains("[url] https://play.google.com/store/apps/developer", Play.Run("click UI_Home.More"));
    }

    [Fact]
    public void EachLevelButtonFillsTheLoadingBarThenOpensItsLevel()
    {
        // Each level 1 to 20 is loaded from the campaign panel without opening a mission list
        // first.
        for (int n = 1; n <= 20; n++)
        {
            Play.Home();
            Play.Run("click UI_Home.Campaign", "click UI_Home.LoadLevel_" + n, "wait 0.05");
            // After 0.05 s the bar reads 0.30 and the label "30 %"; by 0.25 s in all the level
            // must be loaded, with build index n.
            Assert.Contains("Progress Bar  fill=0.30", Play.Screen);
            Assert.Contains("Percent  text=\"30 %\"", Play.Screen);
            Play.Run("wait 0.2");
            Assert.Equal(n, Application.loadedLevel);
            Assert.True(Play.Shown("Tank"));
        }
    }

    [Fact]
    public void LeavingALevelReopensTheListOfItsCampaign()
    {
        // Leaving level 2 returns to scene 0 with the basic list open, and leaving level 12 opens
        // the jet list instead.
        Play.Level(2);
        Play.Run("click UI_Manager.ExitGame", "wait 0.3");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Play.Shown("Mission Basic"));
        Play.Level(12);
        Play.Run("click UI_Manager.ExitGame", "wait 0.3");
        Assert.True(Play.Shown("Mission Jet") && !Play.Shown("Mission Basic"));
    }
}
