/*
 * Covers the basic levels: the values a level opens with, aiming by dragging, firing and waiting
 * for the shell to land, wearing enemies down, the win with its saved stars and coins, losing by
 * damage or by running out of shells, and the in-level menus. Each test reaches its level through
 * Play.Level, so prefs start cleared and Home's loading screen runs first. Several tests set
 * Player_Shoot or Game_Manager_Level fields directly to reach a state without playing up to it.
 * Player and Game look their components up again on each use.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static Player_Shoot Player => Play.Find<Player_Shoot>();
    static Game_Manager_Level Game => Play.Find<Game_Manager_Level>();

    // Two shells on each enemy, from the aim of 45 degrees.
    static string WinLevel1()
    {
        Play.Level(1);
        // A 0.88 s hold hits the first enemy and a 1.04 s hold the second; the last wait lets the
        // win panel appear, and the joined output is returned so printed lines can be checked.
        return Play.Shoot(406, 388, 0.88f, 2.5f) + Play.Shoot(406, 388, 0.88f, 2.5f) +
            Play.Shoot(406, 388, 1.04f, 2.5f) + Play.Shoot(406, 388, 1.04f, 2.5f) + Play.Run("wait 2");
    }

    [Fact]
    public void ALevelOpensWithItsShellsFullHealthAndItsEnemiesCounted()
    {
        Play.Level(1);
        // Level 1 opens with 30 shells, health 100 and two enemies counted; level 10 opens with 50
        // shells, so the count depends on the level.
        Assert.Contains("Shells  text=\"30\"", Play.Screen);
        Assert.Equal(100, Player.playerHeal);
        Assert.Equal(2, Game.countEnemy);
        Play.Level(10);
        Assert.Contains("Shells  text=\"50\"", Play.Screen);
    }

    [Fact]
    public void DraggingTurnsTheGunAndTheTankAndSwingsThePower()
    {
        Play.Level(1);
        // Holding at 406 388 gives 45° and turns the gun; samples at 0.6, 1.4 and 2.0 s into the
        // hold show the power bar rising and then falling while the button is held.
        Play.Run("press 406 388", "wait 0.6");
        Assert.Contains("Angle  text=\"45°\"", Play.Screen);
        Assert.True(Player.nongSung.transform.localRotation.z > 0.3f);
        float power = Play.Get("Power").GetComponent<Image>().fillAmount;
        Play.Run("wait 0.8");
        float top = Play.Get("Power").GetComponent<Image>().fillAmount;
        Play.Run("wait 0.6");
        Assert.True(power > 0 && top > power && Play.Get("Power").GetComponent<Image>().fillAmount < top);

        // Pressing left of the tank flips it to scale x -1, and the angle is then measured from
        // that side, here 8°.
        Play.Run("press 100 500", "wait 1");
        Assert.Equal(-1, Player.transform.localScale.x);
        Assert.Contains("Angle  text=\"8°\"", Play.Screen);
    }

    [Fact]
    public void ReleaseFiresTheShellAlongTheGunAndTheNextShotWaitsForItToLand()
    {
        Play.Level(1);
        // A 0.9 s hold at 45° gives a shell whose x and y speeds are about equal, with x between 7
        // and 9, and one shell is spent at once.
        Assert.Contains("[sound] shot", Play.Run("press 406 388", "wait 0.9", "release"));
        var shell = Play.Get("Shell");
        Vector2 velocity = shell.GetComponent<Rigidbody2D>().velocity;
        Assert.InRange(velocity.x / velocity.y, 0.9f, 1.1f);
        Assert.InRange(velocity.x, 7, 9);
        Assert.Contains("Shells  text=\"29\"", Play.Screen);
        // checkBullet stays false while the shell flies, so a release 0.5 s later spends nothing.
        // Once the shell is inactive, checkBullet and Ready return, out_bullet equals valueBullet,
        // and the next release fires.
        Assert.False(Player.checkBullet);
        Play.Run("wait 0.5");
        int shells = Player.valueBullet;
        Play.Run("press 406 388", "wait 0.1", "release");
        Assert.Equal(shells, Player.valueBullet);
        Play.Run("wait 2");
        Assert.False(shell.activeSelf);
        Assert.True(Player.checkBullet && Play.Shown("Ready"));
        Assert.Equal(Player.valueBullet, Player.out_bullet);
        Play.Run("press 406 388", "wait 0.1", "release");
        Assert.Equal(shells - 1, Player.valueBullet);
    }

    [Fact]
    public void ShellsWearAnEnemyDownUntilItIsGone()
    {
        // Each hit takes 50 off Enemy 1's health; the second hides it and lowers countEnemy from 2
        // to 1.
        Play.Level(1);
        var enemy = Play.Get("Enemy 1").GetComponent<Enemy>();
        Play.Shoot(406, 388, 0.88f, 2.5f);
        Assert.Equal(50, enemy.currentHealth);
        Assert.True(enemy.gameObject.activeSelf);
        Play.Shoot(406, 388, 0.88f, 2.5f);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(1, Game.countEnemy);
    }

    [Fact]
    public void TheLastEnemyGoneSavesStarsUnlocksTheNextLevelAndShowsTheMissionComplete()
    {
        // The win writes 3 stars under "1" and progress 1, shows 2 tanks and 100 coins on the
        // complete panel, prints an interstitial line and freezes timeScale at 0.
        string printed = WinLevel1();
        Assert.Equal(3, PlayerPrefs.GetInt("1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Remember_Bassic1"));
        string screen = Play.Screen;
        Assert.Contains("Mission Complete/Star 3\n", screen);
        Assert.Contains("Mission Complete/Tanks Defeated  text=\"2\"", screen);
        Assert.Contains("Mission Complete/Coins  text=\"100\"", screen);
        Assert.Contains("[ad] interstitial", printed);
        Assert.Equal(0, Time.timeScale);

        // Leaving after the win opens the basic list with Level 2 unlocked.
        Play.Run("click UI_Manager.ExitGame", "wait 0.3");
        Assert.True(Play.Shown("Level 2") && !Play.Shown("Lock 1"));
    }

    [Fact]
    public void NextLevelOpensTheFollowingLevel()
    {
        WinLevel1();
        // Next_Level loads build index 2 and puts timeScale back to 1.
        Play.Run("click Game_Manager_Level.Next_Level", "wait 0.3");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StarsAndCoinsFollowTheShellsLeftOnAFirstClearAndOnAReplay()
    {
        // Saved progress and stars, then level 1 won with the given shells of 30 left.
        (int, int) Clear(int progress, int savedStars, int shells)
        {
            // Each call starts from cleared prefs, writes progress and level 1's stars, opens
            // level 1, and then forces a win by setting countEnemy to 0 with the given shells
            // left.
            Play.Home();
            PlayerPrefs.SetInt("Level_Remember_Bassic1", progress);
            PlayerPrefs.SetInt("1", savedStars);
            Engine.Open("Home");
            Play.Run("click UI_Home.Campaign", "click UI_Home.Banel_Mission_Bassic", "click UI_Home.LoadLevel_1", "wait 0.3");
            Player.valueBullet = shells;
            Game.countEnemy = 0;
            Play.Run("wait 0.1");
            return (PlayerPrefs.GetInt("1"), Game.Value_Coin);
        }
        // On a first clear (progress 0) the checked counts mark the edges: 15 shells give 3 stars
        // and 100 coins, 14 and 5 give 2 and 60, 4 gives 1 and 20, and 0 gives 1 and 10.
        Assert.Equal((3, 100), Clear(0, 0, 15));
        Assert.Equal((2, 60), Clear(0, 0, 14));
        Assert.Equal((2, 60), Clear(0, 0, 5));
        Assert.Equal((1, 20), Clear(0, 0, 4));
        Assert.Equal((1, 10), Clear(0, 0, 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Remember_Bassic1"));

        // With progress 1 the clear is a replay and the edges sit higher: 19 shells give 3 stars,
        // 18 give 2, 6 give 1. With 3 stars saved, 7 shells keep 3 stars while the coins still
        // follow the shells.
        Assert.Equal((3, 100), Clear(1, 1, 19));
        Assert.Equal((2, 60), Clear(1, 1, 18));
        Assert.Equal((3, 60), Clear(1, 3, 7));
        Assert.Equal((1, 20), Clear(1, 1, 6));
        Assert.Equal((0, 20), Clear(1, 0, 6));
        // Replays leave the saved progress at 1, and currentLever_Basic reads 2.
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Remember_Bassic1"));
        Assert.Equal(2, UI_Home.currentLever_Basic);
    }
}

public class LevelDamageTests
{
    static Player_Shoot Player => Play.Find<Player_Shoot>();

    [Fact]
    public void EnemyShellsAndABarrelBlastWearTheTankDownUntilItDiesAndTheMissionFails()
    {
        // After 5.2 s enemy fire has taken 3 health; a 0.24 s hold hits the barrels, whose blast
        // takes 50 more and removes both.
        Play.Level(1);
        Play.Run("wait 5.2");
        Assert.Equal(97, Player.playerHeal);
        Play.Shoot(406, 388, 0.24f, 1.5f);
        Assert.Equal(47, Player.playerHeal);
        Assert.False(Play.Shown("Barrel 1") || Play.Shown("Barrel 2"));
        // With health set to 1, the next enemy hit within 3 s kills the tank, giving the dead
        // sprite, a hidden gun, the explosion sound, an interstitial, a failed panel with 0
        // defeated and 2 left, and timeScale 0.
        Player.playerHeal = 1;
        string printed = Play.Run("wait 3");
        Assert.True(Player.playerDie);
        Assert.Equal("dead tank", Player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Player.nongSung.GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("[sound] tank explodes", printed);
        Assert.Contains("[ad] interstitial", printed);
        string screen = Play.Screen;
        Assert.Contains("Mission Failed/Tanks Defeated  text=\"0\"", screen);
        Assert.Contains("Mission Failed/Tanks Left  text=\"2\"", screen);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OutOfShellsWithEnemiesLeftStopsFiringAndFailsTheMission()
    {
        Play.Level(1);
        Play.Run("wait 1.5");
        // Both counts are set to 1 so this shot empties them; with enemies left, shooting stops,
        // the Pause button hides and the failed panel shows.
        Player.valueBullet = Player.out_bullet = 1;
        string printed = Play.Shoot(406, 388, 0.3f, 3);
        Assert.False(Player.shoot);
        Assert.False(Play.Shown("Pause"));
        Assert.Contains("[ad] interstitial", printed);
        Assert.True(Play.Shown("Mission Failed"));
        Assert.Contains("Tanks Left  text=\"2\"", Play.Screen);
    }
}

public class LevelMenuTests
{
    static Player_Shoot Player => Play.Find<Player_Shoot>();

    [Fact]
    public void PauseFreezesTheGameUntilResumedAndRestartReopensTheLevel()
    {
        // PauseGame prints an interstitial, swaps the Pause button for the panel and sets
        // timeScale 0; RemuseGame undoes all three and clears pauGame.
        Play.Level(1);
        Assert.Contains("[ad] interstitial", Play.Run("click UI_Manager.PauseGame", "wait 0.2"));
        Assert.True(Play.Shown("Pause Panel") && !Play.Shown("Pause"));
        Assert.Equal(0, Time.timeScale);
        Play.Run("click UI_Manager.RemuseGame", "wait 0.2");
        Assert.True(!Play.Shown("Pause Panel") && Play.Shown("Pause") && !Player.pauGame);
        Assert.Equal(1, Time.timeScale);

        // Escape toggles the pause both ways, also when the pause came from the button.
        Play.Run("key Escape", "wait 0.2");
        Assert.True(Play.Shown("Pause Panel") && Time.timeScale == 0);
        Play.Run("key Escape", "wait 0.2");
        Assert.True(!Play.Shown("Pause Panel") && Time.timeScale == 1);
        Play.Run("click UI_Manager.PauseGame", "wait 0.2", "key Escape", "wait 0.2");
        Assert.True(!Play.Shown("Pause Panel") && Time.timeScale == 1);

        // Restart after a shot reloads build index 1 with 30 shells and two enemies again.
        Play.Shoot(406, 388, 0.5f, 0.1f);
        Play.Run("click UI_Manager.RestartGame", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("Shells  text=\"30\"", Play.Screen);
        Assert.Equal(2, Play.Find<Game_Manager_Level>().countEnemy);
    }

    [Fact]
    public void LevelSettingsAreTheSavedSettingsOfHome()
    {
        Play.Level(1);
        // The level's toggles write the same "Music" and "Sound" prefs as Home's, so after both
        // are turned off here, Home's settings panel shows them off.
        var music = Play.Find<Game_Manager_Level>().audi_Game;
        Assert.True(music.isPlaying);
        Play.Run("click UI_Manager.Setting");
        Assert.True(Play.Shown("Setting Panel") && Play.Shown("Music On") && Play.Shown("Sound On"));
        Play.Run("click UI_Manager.Setting_Music", "click UI_Manager.Setting_Sound");
        Assert.True(Play.Shown("Music Off") && Play.Shown("Sound Off") && !Play.Shown("Music On"));
        Assert.Equal(-1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(-1, PlayerPrefs.GetInt("Sound"));
        Assert.False(music.isPlaying);
        // With sound off, a shot prints no "[sound]" line.
        Assert.DoesNotContain("[sound]", Play.Shoot(406, 388, 0.5f, 0.1f));
        Play.Run("click UI_Manager.ExitSetting");
        Assert.False(Play.Shown("Setting Panel"));
        // Both ExitSetting and DoneSetting close the panel.
        Play.Run("click UI_Manager.Setting", "click UI_Manager.DoneSetting");
        Assert.False(Play.Shown("Setting Panel"));

        Play.Run("click UI_Manager.ExitGame", "wait 0.3", "click UI_Home.Exit_Banel_Mission", "click UI_Home.Exit_Campaign", "click UI_Home.Setting");
        Assert.True(Play.Shown("Music Off") && Play.Shown("Sound Off"));
    }

    [Fact]
    public void RotationButtonsTurnTheTankAndHoldTheFire()
    {
        Play.Level(1);
        // By 1.5 s the ammo crate has raised the shells to 35; after Tank_Rotation_Left flips the
        // tank, a shot spends none. After turning right and Dont_Rotation_Tank, the next shot
        // spends one.
        Play.Run("wait 1.5", "click UI_Manager.Tank_Rotation_Left");
        Assert.Equal(-1, Player.transform.localScale.x);
        Play.Shoot(406, 388, 0.5f, 0.1f);
        Assert.Equal(35, Player.valueBullet);
        Play.Run("click UI_Manager.Tank_Rotation_Right");
        Assert.Equal(1, Player.transform.localScale.x);
        Play.Run("click UI_Manager.Dont_Rotation_Tank");
        Play.Shoot(406, 388, 0.5f, 0.1f);
        Assert.Equal(34, Player.valueBullet);
    }

    [Fact]
    public void IncreaseBringsHealthBackToFull()
    {
        Play.Level(1);
        // The barrel blast leaves 50 health; Increase restores 100, and within 0.05 s holyMom[0]'s
        // bar is nearly full.
        Play.Shoot(406, 388, 0.24f, 1.5f);
        Assert.Equal(50, Player.playerHeal);
        Play.Run("click Player_Shoot.Increase", "wait 0.05");
        Assert.Equal(100, Player.playerHeal);
        Assert.InRange(Player.holyMom[0].transform.localScale.x, 0.98f, 1);
    }

    [Fact]
    public void EachPauseShowsAFreshInterstitial()
    {
        Play.Level(1);
        // Splitting by the shown line gives one more piece than it has occurrences; two pauses
        // must give two ads.
        string printed = Play.Run("click UI_Manager.PauseGame", "click UI_Manager.RemuseGame", "wait 0.2", "click UI_Manager.PauseGame");
        Assert.Equal(2, printed.Split("[ad] interstitial level-interstitial shown").Length - 1);
    }
}
