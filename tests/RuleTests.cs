/*
 * The rules the jobs rest on: scoring, saved progress, the tutorial's steps, what stops a throw,
 * arming and chains, the player's hit points and the level buttons.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests {
    /// <summary>
    /// Restarts scene 5 and sets the barrel off directly with Detonate at a chosen x, with no
    /// grenade thrown, so only the barrel's blast counts.
    /// </summary>
    static void BlowUpABarrelAt(float x) {
        Game.Start(5);
        var barrel = Game.Find("Barrel");
        barrel.transform.position = new Vector3(x, 0.5f, 7);
        ((BarrelExplosion)barrel.GetComponent(typeof(BarrelExplosion))).Detonate(barrel.transform);
    }

    [Fact]
    public void MultiKillBonusIsOnlyForMoreThanOneEnemy() {
        Game.Start(5);
        // A grenade thrown up and to the left reaches just one zombie: 100 points and no bonus.
        Game.Tap(Game.Throw(400, 470, 200, 280));
        Assert.Equal(1, LevelManager.numKills);
        Assert.Equal(100, LevelManager.score);

        // Each call restarts the scene, so its kills start from zero. At x = -3.4 the blast kills
        // one zombie for 100, while at -1.2 it kills two for 600.
        BlowUpABarrelAt(-3.4f);
        Assert.Equal(1, LevelManager.numKills);
        Assert.Equal(100, LevelManager.score);
        BlowUpABarrelAt(-1.2f);
        Assert.Equal(2, LevelManager.numKills);
        Assert.Equal(600, LevelManager.score);
    }

    [Fact]
    public void AnUnbeatenBestScoreIsKeptAndShownWithTheAmmoBonus() {
        // Saved prefs hold a best of 5000 and lastlevel 10, both higher than what this level
        // reaches, so neither value is lowered.
        Game.Start(5, "score_5=5000\nlastlevel=10");
        Game.Tap(Game.ThrowAhead());
        Game.Seconds(4);
        Assert.Null(Game.Shown("NEW BEST SCORE!"));
        Assert.NotNull(Game.Shown("Level best score: "));
        Assert.NotNull(Game.Shown("5000"));
        Assert.NotNull(Game.Shown("600"));
        Assert.Equal(5000, PlayerPrefs.GetInt("score_5", 0));
        Assert.Equal(10, PlayerPrefs.GetInt("lastlevel", 0));
    }

    [Fact]
    public void TutorialWaitsBeforeItStartsAndAsksForACloserThrow() {
        Game.Start(4);
        // A swipe during the tutorial's first seconds throws nothing, and step 0 still holds after
        // five seconds.
        Game.Swipe(400, 470, 400, 200);
        Assert.Equal(0, LevelManager.grenadesThrown);
        Game.Seconds(5);
        Assert.Equal(0, LevelManager.tutorialStep);
        var first = Game.ThrowAhead();
        Game.Seconds(1);
        Game.Press("Continue");
        Game.Seconds(5.5f);
        // The first grenade landed too far from the zombie, so tapping it kills nothing and the
        // step moves to 2 with the hint to throw closer.
        Game.Tap(first);
        Assert.NotNull(Game.Shown("Throw a grenade closer to the zombie"));
        Assert.Equal(2, LevelManager.tutorialStep);
        Assert.Equal(0, LevelManager.numKills);
    }

    /// <summary>
    /// Starts scene 5, applies the setup, swipes (upward from the bottom middle by default) and
    /// reports whether exactly one grenade was counted.
    /// </summary>
    static bool Throws(Action setup, float x1 = 400, float y1 = 470, float x2 = 400, float y2 = 200) {
        Game.Start(5);
        setup();
        Game.Swipe(x1, y1, x2, y2);
        return LevelManager.grenadesThrown == 1;
    }

    [Fact]
    public void ASwipeThrowsOnlyWhenLongAndUpOrDownAndNothingStopsIt() {
        // A swipe from 470 to 410 (60 points) throws nothing, while one to 409 (61 points) throws,
        // so the swipe must be longer than 60 points.
        Assert.False(Throws(() => { }, 400, 470, 400, 410));
        Assert.True(Throws(() => { }, 400, 470, 400, 409));
        Assert.False(Throws(() => { }, 100, 300, 700, 300));
        // A long upward swipe that starts at (750, 450) does not throw.
        Assert.False(Throws(() => { }, 750, 450, 750, 200));
        Assert.False(Throws(() => LevelManager.grenadesThrown = LevelManager.maxGrenades));
        // The "No Ammo" label checked here comes from the previous call's scene.
        Assert.NotNull(Game.Shown("No Ammo"));
        Assert.False(Throws(() => LevelManager.playerDied = true));
        Assert.False(Throws(() => LevelManager.numKills = LevelManager.maxKills));
        Assert.False(Throws(() => LevelManager.tutorialStep = 3));
        Assert.False(Throws(() => LevelManager.tutorialStep = 4));
    }

    [Fact]
    public void AGrenadeArmsAfterHalfASecondAndSetsOffItsNeighbourLater() {
        Game.Start(5);
        var first = Game.ThrowAhead();
        // This swipe waits only two steps (2/30 second), so the second grenade is tapped before it
        // has armed and does not explode.
        Game.Swipe(400, 470, 400, 250);
        var second = Engine.Objects().Last(o => o.name == "Grenade(Clone)");
        Game.Tap(second);
        Assert.True(second);
        Assert.Equal(0, LevelManager.grenadesExploded);
        Game.Seconds(1);
        // Tapping the first, armed grenade blows it up; the second goes off only 1.2 seconds
        // later, set off by the first.
        Game.Tap(first);
        Assert.False(first);
        Assert.True(second);
        Game.Seconds(1.2f);
        Assert.False(second);
        Assert.Equal(2, LevelManager.grenadesExploded);
    }

    [Fact]
    public void HitPointsStopAtZeroAndThePlayerDiesOnce() {
        Game.Start(5);
        var health = Game.Get<PlayerHealth>("Player");
        var sounds = Game.Output(() => {
            health.PlayerDamage(30);
            Game.Seconds(0.4f);
            health.PlayerDamage(30);
            Game.Seconds(0.4f);
            health.PlayerDamage(30);
        });
        // Of the hits 0.4 and 0.8 seconds after the first, neither plays a pain sound; only the
        // first hit does.
        Assert.Single(sounds.Split('\n'), l => l.StartsWith("sound pain"));
        // Three hits of 30 leave 10 hit points; the fourth, 1.1 seconds after the first, plays
        // pain again and stops at 0 rather than going below.
        Assert.Equal(10, health.hitPoints);
        Game.Seconds(0.3f);
        Assert.Contains("sound pain", Game.Output(() => health.PlayerDamage(30)));
        Assert.Equal(0, health.hitPoints);
        Assert.True(LevelManager.playerDied);
        Game.Seconds(1);
        health.PlayerDamage(30);
        Game.Seconds(0.1f);
        // A hit after death still drives the damage overlay, whose alpha is below 1 a tenth of a
        // second later.
        Assert.True(Game.Shown("damage").alpha < 1);
        Game.Swipe(400, 470, 400, 200);
        Assert.Equal(0, LevelManager.grenadesThrown);
    }

    [Fact]
    public void LevelButtonsFollowTheSavedLevelAndRandomActionNeedsSeventeen() {
        Game.Start(2, "lastlevel=16");
        // Button n goes with scene n + 3 (button "1" opened scene 4), so lastlevel=16 enables
        // buttons up to 13.
        Assert.Equal("enabled", Game.Shown("13", "Button").skin);
        Assert.Equal("disabled", Game.Shown("14", "Button").skin);
        Assert.Null(Game.Shown("Random Action"));
        // lastlevel=17 makes Random Action appear; pressing it sets the flag and loads scene 23.
        Game.Start(2, "lastlevel=17");
        Game.Press("Random Action");
        Game.Seconds(0.1f);
        Assert.True(LevelManager.randomAction);
        Assert.Equal(23, Application.loadedLevel);
    }
}
