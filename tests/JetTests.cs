/*
 * Plays the jet levels and checks the countdown, the stars and coins for a win, the enemy jet's
 * fall and return, and the bomber's single bomb. Time passes only through "wait" commands and
 * Play.Shoot, so every timing here is in game seconds from the load that Play.Level finishes.
 * Player looks up the tank's Player_Shoot on each use, because each Play.Level call opens a fresh
 * scene.
 */
using UnityEngine;
using Xunit;

public class JetTests
{
    static Player_Shoot Player => Play.Find<Player_Shoot>();

    [Fact]
    public void TheCountdownShowsTheTimeLimitStartsAtTheFirstShotAndStopsAtZero()
    {
        // Level 17 shows 25 s and level 11 shows 50 s; after 1 s level 11 still shows 50 and 0
        // hundredths, so the clock waits for the first shot.
        Play.Level(17);
        Assert.Contains("Seconds  text=\"25\"", Play.Screen);
        Play.Level(11);
        Play.Run("wait 1");
        Assert.Contains("Seconds  text=\"50\"", Play.Screen);
        Assert.Contains("Hundredths  text=\"0\"", Play.Screen);
        // The shot holds 0.5 s and flies 2 s; the clock then reads 48, so it counts from the
        // release.
        Play.Shoot(406, 388, 0.5f, 2);
        Assert.Contains("Seconds  text=\"48\"", Play.Screen);
        // After 48 s more it reads 0 and stays there, and reaching zero does not kill the tank.
        Play.Run("wait 48");
        Assert.Contains("Seconds  text=\"0\"", Play.Screen);
        Assert.Contains("Hundredths  text=\"0\"", Play.Screen);
        Play.Run("wait 1");
        Assert.Contains("Seconds  text=\"0\"", Play.Screen);
        Assert.False(Player.playerDie);
    }

    [Fact]
    public void AJetWinGivesStarsByTheTimeLeftAndUnlocksTheNextJetLevel()
    {
        // The four shots that win level 1 also win level 11; the stars go to "jet1", level 1's key
        // "1" stays 0, and "Level_Remember_Jet" becomes 1.
        Play.Level(11);
        Play.Shoot(406, 388, 0.88f, 2.5f);
        Play.Shoot(406, 388, 0.88f, 2.5f);
        Play.Shoot(406, 388, 1.04f, 2.5f);
        Play.Shoot(406, 388, 1.04f, 4);
        Assert.Equal(3, PlayerPrefs.GetInt("jet1"));
        Assert.Equal(0, PlayerPrefs.GetInt("1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Remember_Jet"));
        Assert.Contains("Coins  text=\"100\"", Play.Screen);
        Play.Run("click UI_Manager.ExitGame", "wait 0.3");
        Assert.True(Play.Shown("Level 12") && Play.Shown("Mission Jet"));
    }

    [Fact]
    public void TheEnemyJetFallsWhenShotComesBackAndIsSentAgainAfterLeaving()
    {
        Play.Level(11);
        var jet = Play.Find<JetEnemy>();
        var sprite = jet.GetComponent<SpriteRenderer>();
        // A hit turns on smoke and the falling sprite; 0.7 s later the wreck and blast show, and
        // 0.5 s after that the jet is back at y 3.5 with x between 7 and 9.
        Play.Shoot(500, 790, 1.2f, 1);
        Assert.True(jet.smoke.activeSelf);
        Assert.Equal("jet falling", sprite.sprite.name);
        Play.Run("wait 0.7");
        Assert.True(jet.boom.activeSelf);
        Assert.Equal("jet wreck", sprite.sprite.name);
        Play.Run("wait 0.5");
        Assert.Equal("enemy jet", sprite.sprite.name);
        Assert.False(jet.smoke.activeSelf);
        Assert.InRange(jet.transform.position.x, 7, 9);
        Assert.Equal(3.5f, jet.transform.position.y);

        // The jet is then inactive by 4.5 s and sent again within 7 s more, moving toward larger
        // x.
        Play.Run("wait 4.5");
        Assert.False(jet.gameObject.activeSelf);
        Play.Run("wait 7");
        Assert.True(jet.gameObject.activeSelf);
        float x = jet.transform.position.x;
        Play.Run("wait 0.5");
        Assert.True(jet.transform.position.x > x);
    }

    [Fact]
    public void TheBomberDropsOneBombThatKillsTheTank()
    {
        // Play.Level returns what was printed while loading, which includes the jet roar.
        Assert.Contains("[sound] jet roar plays", Play.Level(11));
        // Left alone, the tank has 0 health and is dead by 57.5 s, and exactly one Bomb clone
        // exists, by then inactive.
        Play.Run("wait 57.5");
        Assert.Equal(0, Player.playerHeal);
        Assert.True(Player.playerDie);
        int bombs = 0;
        foreach (var go in Engine.Objects) if (go.name == "Bomb(Clone)") bombs++;
        Assert.Equal(1, bombs);
        Assert.False(Play.Shown("Bomb(Clone)"));
    }

    [Fact]
    public void AMissedBombGoesAfterItsLifeTime()
    {
        Play.Level(11);
        Play.Run("wait 56");
        // Moving the tank away lets the bomb miss; it is shown 0.5 s later and gone within 3 s,
        // and the tank lives.
        Player.transform.position = new Vector3(-9.5f, -4.5f, 0);
        Play.Run("wait 0.5");
        Assert.True(Play.Shown("Bomb(Clone)"));
        Play.Run("wait 3");
        Assert.False(Play.Shown("Bomb(Clone)"));
        Assert.False(Player.playerDie);
    }
}
