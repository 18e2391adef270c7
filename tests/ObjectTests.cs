/*
 * Checks the level objects other than the tanks: barrels and a crate that explode and set each
 * other off, the falling ammo and health crates, health bars, the rotation marker, blinking eyes,
 * camera sizing and the enemies' shell pool. Many checks step single frames through Play.Until or
 * Engine.Frame at 60 frames a second, to time events more finely than "wait". Positions and values
 * are read from components straight after each command.
 */
using UnityEngine;
using Xunit;

public class ObjectTests
{
    static Player_Shoot Player => Play.Find<Player_Shoot>();

    [Fact]
    public void AShotBarrelBlastsGoesAfterAMomentSetsOffItsNeighbourAndHurtsTheTank()
    {
        Play.Level(1);
        var barrel = Play.Get("Barrel 1").GetComponent<Petrol>();
        var next = Play.Get("Barrel 2").GetComponent<Petrol>();
        // A 0.24 s hold reaches Barrel 1; its sprite hides when its blast shows, Barrel 2 blows
        // within 0.1 s, and the tank loses 50.
        Play.Run("press 406 388", "wait 0.24", "release");
        Play.Until(() => barrel.boom.activeSelf);
        Assert.False(barrel.GetComponent<SpriteRenderer>().enabled);
        float blast = Time.time;
        Play.Run("wait 0.1");
        Assert.True(next.boom.activeSelf);
        Assert.Equal(50, Player.playerHeal);
        Play.Until(() => !barrel.gameObject.activeSelf);
        // Barrel 1 goes about 0.6 s after its blast, while Barrel 2 is still active.
        Assert.Equal(0.6f, Time.time - blast, 1);
        Assert.True(next.gameObject.activeSelf);
        // Barrel 2 must then go within 0.1 s, the 6 frames that argument allows.
        Play.Until(() => !next.gameObject.activeSelf, 0.1f);
    }

    [Fact]
    public void AShotCrateExplodesAtNineTenthsGoesAtOneSecondAndItsBlastWidensOnABarrel()
    {
        Play.Level(1);
        var crate = Play.Find<Boom>();
        var barrel = Play.Get("Barrel 3");
        // A 0.7 s hold hits the crate; from its "explosive" trigger, the blast is still off at
        // 0.85 s but on by 0.92 s with the wood hidden and the Splinters rotating, and the crate
        // is gone 0.1 s later.
        Play.Run("press 406 388", "wait 0.7", "release");
        Play.Until(() => crate.GetComponent<Animator>().lastTrigger == "explosive");
        Play.Run("wait 0.85");
        Assert.False(crate.boom.activeSelf);
        Play.Run("wait 0.07");
        Assert.True(crate.boom.activeSelf && !crate.wood.activeSelf && crate.gameObject.activeSelf);
        Assert.Equal("Rotate", Play.Get("Splinters").GetComponent<Animator>().lastTrigger);
        Play.Run("wait 0.1");
        Assert.False(crate.gameObject.activeSelf);
        // The blast has removed Barrel 3's sprite, and its collider radius grows from 2 to 5
        // within 0.9 s.
        Assert.False(barrel.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(2, crate.boom.GetComponent<CircleCollider2D>().radius);
        Play.Run("wait 0.9");
        Assert.Equal(5, crate.boom.GetComponent<CircleCollider2D>().radius);
    }

    [Fact]
    public void ABarrelSetsOffTheCrate()
    {
        Play.Level(1);
        var crate = Play.Find<Boom>();
        // A 0.76 s hold hits Barrel 3 instead, and its blast sets off the crate.
        Play.Shoot(406, 388, 0.76f, 3);
        Assert.False(Play.Shown("Barrel 3"));
        Assert.False(crate.gameObject.activeSelf);
        Assert.True(crate.boom.activeSelf);
    }

    [Fact]
    public void TheAmmoCrateFallsOnTheTankForFiveShellsAndStopsSlidingOnTheGround()
    {
        Play.Level(1);
        // Left alone, the ammo crate falls on the tank within 1.5 s, raising its shells from 30 to
        // 35.
        Play.Run("wait 1.5");
        Assert.False(Play.Shown("Ammo Crate"));
        Assert.Equal(35, Player.valueBullet);
        Assert.Equal(35, Player.out_bullet);

        Play.Level(1);
        var crate = Play.Get("Ammo Crate");
        // Moved aside and pushed, it lands at y -4.7 and its x holds still over 0.5 s, so it stops
        // sliding; the tank keeps 30.
        crate.transform.position = new Vector3(-1, 0, 0);
        crate.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        Play.Run("wait 1.5");
        float x = crate.transform.position.x;
        Play.Run("wait 0.5");
        Assert.Equal(x, crate.transform.position.x);
        Assert.Equal(-4.7f, crate.transform.position.y, 2);
        Assert.Equal(30, Player.valueBullet);
    }

    [Fact]
    public void TheHealthCrateLandsAndAShellDestroysIt()
    {
        Play.Level(1);
        var crate = Play.Get("Health Crate");
        // The health crate lands at -4.7 with x frozen; a 0.56 s hold destroys it and health stays
        // 100.
        Play.Run("wait 2");
        Assert.Equal(-4.7f, crate.transform.position.y, 2);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX, crate.GetComponent<Rigidbody2D>().constraints);
        Play.Shoot(406, 388, 0.56f, 2);
        Assert.False(Play.Shown("Health Crate"));
        Assert.Equal(100, Player.playerHeal);
    }

    [Fact]
    public void HealthBarsFollowHealthLaggingBehind()
    {
        Play.Level(1);
        Transform fill = Play.Get("Fill").transform, lag = Play.Get("Lag").transform;
        Transform enemyLag = Play.Find<HolyMomEnemy>().holyMon.transform;
        Play.Run("press 406 388", "wait 0.24", "release");
        // Fill drops toward the new health while Lag stays between Fill and full, and Lag reaches
        // health over 100 by 3 s more.
        Play.Until(() => Player.playerHeal <= 50);
        Play.Run("wait 0.2");
        Assert.InRange(fill.localScale.x, 0.51f, 0.99f);
        Assert.InRange(lag.localScale.x, fill.localScale.x, 0.99f);
        Play.Run("wait 0.5");
        Assert.InRange(fill.localScale.x, Player.playerHeal / 100 - 0.021f, Player.playerHeal / 100);
        Play.Run("wait 3");
        Assert.Equal(Player.playerHeal / 100, lag.localScale.x, 2);

        // The enemy's lag bar follows one hit the same way, ending at 0.5.
        Play.Shoot(406, 388, 0.88f, 2);
        Assert.InRange(enemyLag.localScale.x, 0.51f, 0.99f);
        Play.Run("wait 3");
        Assert.Equal(0.5f, enemyLag.localScale.x, 2);
    }

    [Fact]
    public void TheMarkerLetsTheTankTurnOverWhenTheGunPassesUpright()
    {
        // A slow drag over the top, on a circle round the gun's pivot (screen 166 148).
        void DragOverTheTop()
        {
            // Angles 60 to 132 in steps of 4 give 19 presses, each 180 px from the pivot and held
            // 0.2 s, so the gun passes upright.
            for (int a = 60; a <= 132; a += 4)
                Play.Run($"press {166 + 180 * System.Math.Cos(a * System.Math.PI / 180):0} {148 + 180 * System.Math.Sin(a * System.Math.PI / 180):0}", "wait 0.2");
        }
        Play.Level(1);
        DragOverTheTop();
        // With the marker active the tank flips and the gun's y scale becomes -1; with it inactive
        // the same drag leaves the tank facing right.
        Assert.Equal(-1, Player.transform.localScale.x);
        Assert.Equal(-1, Player.nongSung.transform.localScale.y);

        Play.Level(1);
        Play.Get("Rotation Marker").SetActive(false);
        DragOverTheTop();
        Assert.Equal(1, Player.transform.localScale.x);
    }

    [Fact]
    public void EyesBlinkEveryTwoToFiveSeconds()
    {
        // Play.Open skips Home; 720 frames are 12 s, and each change to the closed sprite records
        // its time as frame + 1 over 60.
        Play.Open("Level01");
        var eye = Play.Get("Left Eye").GetComponent<SpriteRenderer>();
        var closings = new System.Collections.Generic.List<float>();
        bool closed = false;
        for (int frame = 0; frame < 12 * 60; frame++)
        {
            Engine.Frame();
            if (eye.sprite.name == "eye closed" && !closed) closings.Add((frame + 1) / 60f);
            closed = eye.sprite.name == "eye closed";
        }
        Assert.True(closings.Count >= 2);
        Assert.InRange(closings[0], 2, 5.1f);
        for (int i = 1; i < closings.Count; i++) Assert.InRange(closings[i] - closings[i - 1], 2, 5.1f);
    }

    [Fact]
    public void TheCameraTheBackdropAndTheHillsAreSizedAndPlaced()
    {
        Play.Level(1);
        // 800 / 4 / 30 gives about 6.667 for the orthographic size; the backdrop's y scale is 0.19
        // of it in level 1 and 0.13 in level 12.
        Assert.Equal(800f / 4 / 30, Camera.main.orthographicSize, 3);
        Assert.Equal(Camera.main.orthographicSize * 0.19f, Play.Get("Backdrop").transform.localScale.y, 3);
        Assert.Equal(-3.7f, Play.Get("Hills").transform.position.y, 3);
        Play.Level(12);
        Assert.Equal(Camera.main.orthographicSize * 0.13f, Play.Get("Backdrop").transform.localScale.y, 3);
    }

    [Fact]
    public void EnemiesReuseHiddenShellsFirstAndGrowThePoolWhenNoneIsFree()
    {
        Play.Level(1);
        int Shells()
        {
            int count = 0;
            foreach (var go in Engine.Objects) if (go.name == "Enemy Shell(Clone)") count++;
            return count;
        }
        // Level 1 starts with 20 Enemy Shell clones; by 31 s there are still 20 because hidden
        // ones are reused, and by 34 s there are 22, added when none was free.
        Assert.Equal(20, Shells());
        Play.Run("wait 3");
        Assert.Equal(20, Shells());
        Assert.True(Play.Shown("Enemy Shell(Clone)"));
        Play.Run("wait 28");
        Assert.Equal(20, Shells());
        Play.Run("wait 3");
        Assert.Equal(22, Shells());
    }
}
