/*
 * Drives the Characters scene through Play's scripted press, release and wait steps and checks
 * what clicking does: tints on the sprite renderers, health lost to strikes, and the command flag
 * on each CharController. Each test starts with Play.Open, and the third test opens the scene a
 * second time midway to check the dead-attacker case.
 */
using UnityEngine;
using Xunit;

public class CharacterTests
{
    /// <summary>
    /// Properties, not fields, so every use calls Play.Get again and nothing is held across the
    /// second Play.Open.
    /// </summary>
    static Alive Hero => Play.Get("Hero").GetComponent<Alive>();
    static Alive Foe => Play.Get("Foe").GetComponent<Alive>();

    [Fact]
    public void ClickingTheHeroSelectsItAndItFlashesGreen()
    {
        Play.Open("Characters");
        Play.Run("press 400 400", "release", "wait 0.25");
        Color color = Hero.GetComponent<SpriteRenderer>().color;
        Assert.True(color.g == 1 && color.r < 0.5f);
        Assert.Equal(color, Play.Get("Left Eye").GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.white, Foe.GetComponent<SpriteRenderer>().color);
        Play.Run("wait 1");
        Assert.Equal(Color.white, Hero.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ClickingTheFoeFlashesItRedAndTheSelectedHeroStrikesIt()
    {
        Play.Open("Characters");
        Play.Run("press 880 400", "release", "wait 0.25");
        Color color = Foe.GetComponent<SpriteRenderer>().color;
        Assert.True(color.r == 1 && color.g < 0.5f);
        Assert.Equal(100, Foe.health);

        Play.Run("press 400 400", "release", "press 880 400", "release");
        // Hero selected, then foe clicked: one strike of 10, from 100 to 90.
        Assert.Equal(90, Foe.health);
        Assert.True(Hero.GetComponent<CharController>().CommandIssued);
    }

    [Fact]
    public void AStruckCharacterWithoutACommandStrikesBackUnlessItsAttackerIsDead()
    {
        Play.Open("Characters");
        Play.Run("press 400 400", "release", "press 880 400", "release");
        Assert.Equal(90, Hero.health);
        Assert.True(Foe.GetComponent<CharController>().CommandIssued);
        Play.Run("press 880 400", "release");
        // The foe now has a command, so this second strike, 90 to 80, draws no counter and the
        // hero stays at 90.
        Assert.Equal(80, Foe.health);
        Assert.Equal(90, Hero.health);

        Play.Open("Characters");
        Hero.health = 0;
        Play.Run("press 400 400", "release", "press 880 400", "release");
        Assert.Equal(90, Foe.health);
        Assert.Equal(0, Hero.health);
        Assert.True(Hero.GetComponent<Hero>().IsDead());
        Assert.False(Foe.GetComponent<Hero>().IsDead());
    }
}
