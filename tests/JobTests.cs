/*
 * One short test a job of ../shared/JOBS.md, played from the scenes the start builds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Game.Start rewrites the tests' PlayerPrefs file and clears every static non-array field of
/// LevelManager, so each test begins from its own scene with no state left by another. Game.Seconds
/// runs Math.Round(seconds * 30) engine steps, so one second of test time is 30 steps.
/// </summary>
public class JobTests {
    [Fact]
    public void SplashShowsEachTextureUnderAFadeThenOpensTheMainMenu() {
        Game.Start(0);
        // 0.3 seconds is 9 steps, so the fade is only part way through, which is why its alpha
        // must lie strictly between 0.01 and 0.99.
        Game.Seconds(0.3f);
        var fade = Game.Get<GUITexture>("Fade");
        Assert.InRange(fade.color.a, 0.01f, 0.99f);
        Game.Seconds(2);
        Assert.Equal(0, fade.color.a);
        Assert.Equal("splash 1", Game.Get<GUITexture>("Splash").texture.name);
        // The second texture is checked 6.8 seconds after the start, and the menu after 13.8
        // seconds.
        Game.Seconds(4.5f);
        Assert.Equal("splash 2", Game.Get<GUITexture>("Splash").texture.name);
        Game.Seconds(7);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MainMenuTurnsBackgroundsMovesTheCameraAndOpensItsScenes() {
        Game.Start(1);
        Assert.NotNull(Game.Shown("background 1"));
        var camera = Game.Find("Main Camera").transform;
        // 5.1 seconds is 153 steps, enough for the background to change and for the camera to pass
        // 0.9 on z.
        Game.Seconds(5.1f);
        Assert.NotNull(Game.Shown("background 2"));
        Assert.True(camera.position.z > 0.9f);
        // numKills is set by hand so the Play press can be seen to reset it on its way to scene 2.
        LevelManager.numKills = 3;
        Game.Press("Play");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(0, LevelManager.numKills);
        // A press leaves the menu, so the scene is started again before each further button.
        Game.Start(1);
        Game.Press("Credits");
        Assert.Equal(3, Application.loadedLevel);
        Game.Start(1);
        Game.Press("Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelSelectOpensTheTutorialOnANewInstall() {
        Game.Start(2);
        // The level select draws 19 buttons whose text parses as a number. Button "1" opens scene
        // 4 here, and with empty prefs button "2" is still locked, so it shows no "Loading...".
        Assert.Equal(19, Engine.drawn.Count(d => d.kind == "Button" && int.TryParse(d.text, out _)));
        Game.Press("2");
        Assert.Null(Game.Shown("Loading..."));
        Game.Press("1");
        Assert.NotNull(Game.Shown("Loading..."));
        Game.Seconds(0.1f);
        Assert.Equal(4, Application.loadedLevel);
        Game.Start(2);
        // Game.Output captures the console, so the Rate button is checked by the link line it
        // prints.
        Assert.Contains("open https://", Game.Output(() => Game.Press("Rate")));
        Game.Press("Back");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void CreditsRiseAndBackOpensTheMainMenu() {
        Game.Start(3);
        // The first Label starts below the bottom of the screen and rises 7.5 pixels in one second
        // (30 steps), compared to one decimal place.
        var y = Engine.drawn.First(d => d.kind == "Label").rect.y;
        Assert.True(y > Screen.height);
        Game.Seconds(1);
        Assert.Equal(y - 7.5f, Engine.drawn.First(d => d.kind == "Label").rect.y, 1);
        Game.Press("Back");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SwipeUpThrowsAGrenadeForward() {
        Game.Start(5);
        // ThrowAhead swipes up from (400, 470) to (400, 250) in top-left points and waits a second
        // for the grenade to land.
        var grenade = Game.ThrowAhead();
        Assert.Equal(1, LevelManager.grenadesThrown);
        Assert.True(grenade.transform.position.z > 6);
    }

    [Fact]
    public void TappingAGrenadeBlowsUpWhatIsAroundIt() {
        Game.Start(5);
        var grenade = Game.ThrowAhead();
        var output = Game.Output(() => Game.Tap(grenade));
        Assert.Contains("blast at", output);
        Assert.Equal(2, LevelManager.numKills);
        // Two kills give 600 here, while RuleTests shows a single kill giving 100; the extra
        // points are the multi-kill bonus.
        Assert.Equal(600, LevelManager.score);
        Assert.Equal(1, LevelManager.grenadesExploded);
        Assert.True(LevelManager.camShakeTime > Time.time - 0.2f);
        Assert.Null(Game.Find("Crate"));
        Assert.Null(Game.Find("Grenade(Clone)"));
    }

    [Fact]
    public void AnUnexplodedGrenadeAndItsShadowGoAfterSevenSeconds() {
        Game.Start(5);
        Game.ThrowAhead();
        var shadows = Game.Count("Shadow(Clone)");
        // Added to the second that ThrowAhead waits, this is 7.2 seconds after the throw, just
        // past seven.
        Game.Seconds(6.2f);
        Assert.Null(Game.Find("Grenade(Clone)"));
        Assert.Equal(shadows - 1, Game.Count("Shadow(Clone)"));
    }

    [Fact]
    public void ABarrelSetOffByAGrenadeExplodesLaterAndLeavesDebris() {
        Game.Start(5);
        var barrel = Game.Find("Barrel");
        // The first Shadow(Clone) found belongs to the barrel and sits 0.1 below it, compared to
        // two decimal places.
        Assert.Equal(barrel.transform.position.y - 0.1f, Game.Find("Shadow(Clone)").transform.position.y, 2);
        Game.Tap(Game.Throw(400, 470, 200, 280));
        // A GameObject converts to bool as in Unity, false once destroyed: the barrel survives the
        // tap and is gone 1.2 seconds later.
        Assert.True(barrel);
        Game.Seconds(1.2f);
        Assert.False(barrel);
        var debris = Game.Find("Barrel Debris(Clone)");
        // A nonzero sum of the x and z angles shows the debris lies tilted and not flat.
        Assert.NotEqual(0, debris.transform.eulerAngles.x + debris.transform.eulerAngles.z);
        Game.Seconds(10);
        Assert.Null(Game.Find("Barrel Debris(Clone)"));
    }

    [Fact]
    public void ABrokenCrateThrowsItsPiecesUpAndRemovesThem() {
        Game.Start(5);
        Game.Tap(Game.ThrowAhead());
        // The crate breaks into four pieces, each thrown up faster than 4 units a second; ten
        // seconds later all four are removed.
        Assert.Equal(4, Game.Count("Crate Piece"));
        Assert.All(Engine.Objects().Where(o => o.name == "Crate Piece"), p => Assert.True(p.rigidbody.velocity.y > 4));
        Game.Seconds(10);
        Assert.Equal(0, Game.Count("Crate Piece"));
    }

    [Fact]
    public void AKilledZombieBecomesARagdollAndTheLastKillUnlocksTheNextLevel() {
        Game.Start(5);
        Game.Tap(Game.ThrowAhead());
        Assert.Equal(0, Game.Count("Zombie"));
        Assert.Equal(2, Game.Count("Ragdoll(Clone)"));
        // The unlock is checked both through PlayerPrefs and in the prefs file, so the save is
        // written to disk and not only held in memory.
        Assert.Equal(6, PlayerPrefs.GetInt("lastlevel", 0));
        Assert.Contains("lastlevel=6", File.ReadAllText(Game.Prefs));
        // Scene 14 has a spider; 0.2 seconds after the blast at least one of its legs has been
        // thrown higher than 0.5.
        Game.Start(14);
        Game.Tap(Game.ThrowAhead());
        Game.Seconds(0.2f);
        Assert.Contains(Engine.Objects(), o => o.name == "Spider Leg" && o.transform.position.y > 0.5f);
    }

    [Fact]
    public void AHeadShotTurnsTheZombieIntoTheSecondRagdoll() {
        Game.Start(5);
        Game.Tap(Game.Find("HeadShot"));
        // The tap alone is not relied on: checkHeadShot is called directly, then 3 steps pass for
        // the ragdoll to replace the zombie.
        Game.Get<HeadShotTouch>("Player").checkHeadShot();
        Game.Seconds(0.1f);
        Assert.Equal(1, Game.Count("Zombie"));
        Assert.Equal(1, Game.Count("Headshot Ragdoll(Clone)"));
        Assert.Equal(1, LevelManager.numKills);
    }

    [Fact]
    public void APlayerCaughtInABlastDiesAndTheCameraSinks() {
        Game.Start(5);
        // A downward swipe from (400, 300) to (400, 470) drops the grenade near the player.
        Game.Tap(Game.Throw(400, 300, 400, 470));
        var health = Game.Get<PlayerHealth>("Player");
        Assert.Equal(0, health.hitPoints);
        Assert.True(LevelManager.playerDied);
        Assert.False(Game.Get<Renderer>("Player").enabled);
        // The Label with empty text is drawn with zero width once the player is dead.
        Assert.Equal(0, Game.Shown("", "Label").rect.width);
        Game.Seconds(3);
        // Three seconds after death the camera's height is 0.1, to one decimal place.
        Assert.Equal(0.1f, Camera.main.transform.position.y, 1);
        Assert.NotNull(Game.Shown("You were killed!"));
    }

    [Fact]
    public void HudShowsTheLevelsFiguresAndTheCompletedLevel() {
        Game.Start(5);
        // The level's two zombies show as 0/2 before anything is killed.
        Assert.NotNull(Game.Shown("0/2"));
        Assert.NotNull(Game.Shown("4"));
        Game.Seconds(5);
        // After 5 seconds the chapter title is still shown but faded to an alpha between 0.1 and
        // 0.2; 6 seconds later it is no longer drawn.
        Assert.InRange(Game.Shown("Chapter 1: Trapped").alpha, 0.1f, 0.2f);
        Game.Seconds(6);
        Assert.Null(Game.Shown("Chapter 1: Trapped"));
        Game.Tap(Game.ThrowAhead());
        Assert.NotNull(Game.Shown("Level Completed"));
        Assert.NotNull(Game.Shown("NEW BEST SCORE!"));
        Game.Seconds(4);
        Assert.NotNull(Game.Shown("1200"));
        // The final 1200 is both shown and saved as the best score under score_5.
        Assert.Equal(1200, PlayerPrefs.GetInt("score_5", 0));
        Game.Press("Continue");
        Game.Seconds(1.5f);
        Assert.Equal(2, Application.loadedLevel);
        Game.Start(5);
        // Game.Press("") finds the last drawn Button with empty text; pressing it also leads back
        // to scene 2, with no extra wait.
        Game.Press("");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void TutorialWalksThroughItsStepsAndUnlocksTheFirstLevel() {
        Game.Start(4);
        Game.Seconds(5.5f);
        Assert.NotNull(Game.Shown("Swipe to throw a \"Touch Grenade\" "));
        Game.ThrowAhead();
        Game.Seconds(1);
        Assert.NotNull(Game.Shown("Very good!"));
        Game.Press("Continue");
        Game.Seconds(5.5f);
        Assert.Equal(1, Game.Count("Zombie(Clone)"));
        // The red arrow is placed at the same depth as the grenade it points at.
        Assert.Equal(Game.Find("Grenade(Clone)").transform.position.z, Game.Find("Red Arrow(Clone)").transform.position.z);
        Game.Tap(Game.Find("Grenade(Clone)"));
        Game.Seconds(1);
        // The second throw, to (300, 150), lands near the zombie, and 1.5 seconds after tapping it
        // the tutorial has reached step 3.
        Game.Tap(Game.Throw(400, 470, 300, 150));
        Game.Seconds(1.5f);
        Assert.Equal(3, LevelManager.tutorialStep);
        Game.Press("Continue");
        Game.Seconds(6);
        Assert.NotNull(Game.Shown("Touch grenade to detonate the barrel."));
        // Between the grenade's blast and the barrel's the step has no grenade left to point at.
        Assert.DoesNotContain("Exception", Game.Output(() => { Game.Tap(Game.Find("Grenade(Clone)")); Game.Seconds(0.1f); }));
        Assert.NotNull(Game.Shown("Touch grenade to detonate the barrel."));
        Game.Seconds(2.5f);
        Assert.NotNull(Game.Shown("Tutorial Completed"));
        // Finishing the tutorial saves lastlevel as 5, the first level's scene.
        Assert.Equal(5, PlayerPrefs.GetInt("lastlevel", 0));
    }

    [Fact]
    public void RandomActionMovesTheBarrelsAndPicksAGrenadeCount() {
        Game.Start(23);
        var x = Game.Find("Barrels").transform.position.x;
        // The barrels' x falls between 37 and 42 and is a whole number; the level needs 10 kills
        // and allows between 5 and 9 grenades.
        Assert.InRange(x, 37, 42);
        Assert.Equal(Math.Round(x), x);
        Assert.Equal(10, LevelManager.maxKills);
        Assert.InRange(LevelManager.maxGrenades, 5, 9);
    }

    [Fact]
    public void LevelLoadFadeFadesOutResetsTheLevelLoadsItAndFadesIn() {
        Game.Start(2);
        LevelManager.score = 500;
        LevelManager.playerDied = true;
        // At 0.5 seconds into a one-second fade the alpha is near half. By 1.3 seconds scene 5 has
        // loaded and the score and death flag are reset; 1.2 seconds after that the Fade object is
        // gone.
        LevelLoadFade.FadeAndLoadLevel(5, Color.black, 1, true);
        Game.Seconds(0.5f);
        Assert.InRange(Game.Get<GUITexture>("Fade").color.a, 0.3f, 0.7f);
        Game.Seconds(0.8f);
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(0, LevelManager.score);
        Assert.False(LevelManager.playerDied);
        Game.Seconds(1.2f);
        Assert.Null(Game.Find("Fade"));
        // With a texture and false, the Fade object shows that texture, and scene 2 is already
        // loaded 0.1 seconds later.
        LevelLoadFade.FadeAndLoadLevel(2, new Texture2D(1, 1) { name = "fade texture" }, 1, false);
        Game.Seconds(0.1f);
        Assert.Equal("fade texture", Game.Get<GUITexture>("Fade").texture.name);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void RedArrowSpinsSixtyDegreesASecond() {
        Game.Start(4);
        Game.Seconds(1);
        // 30 steps turn the arrow 60 degrees about y, compared to whole degrees.
        Assert.Equal(60, Game.Find("Red Arrow(Clone)").transform.eulerAngles.y, 0);
    }

    [Fact]
    public void ScaleTextureFitsTheInsetToTheScreen() {
        Game.Start(0);
        var texture = Game.Get<GUITexture>("Splash");
        texture.texture = new Texture2D(256, 128);
        Game.Get<SplashManager>("Splash Manager").scaleTexture(texture);
        // The 800-pixel width scales the 256 by 128 texture by 3.125, to 800 by 400, and the inset
        // is centred by offsetting it by half of each size.
        Assert.Equal(new Rect(-400, -200, 800, 400), texture.pixelInset);
    }
}
