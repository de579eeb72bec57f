/*
 * Drives the game one job at a time. Each fact feeds lines of typed input through Run to Play.Run,
 * then checks the active scene, components, sounds and saved settings. The base constructor has
 * already started the game on the menu, scene 0, with an empty settings file. So most facts first
 * pick a level and send an empty line before acting. Facts that call Play.Start again go back to
 * the menu but keep whatever PlayerPrefs already holds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job of JOBS.md, through the example's scenes and typed input.</summary>
public class JobTests : GameTest {

    [Fact]
    public void StartOpensTheMenuWithTheSavedLanguageAndKeepsTransiton () {
        // The value is written before the second Play.Start, so that start must read 2 and turn it
        // into Chinese, the same number the Chinese button saves below.
        PlayerPrefs.SetInt ("languageState", 2);
        Play.Start ();
        Assert.Equal (0, ActiveScene);
        Assert.Equal (GameController.Language.chinese, GameController.instance.language);
        Transiton menu = Transiton.instance;
        Run ("Level1.goToCorrespondScene", "");
        Assert.Equal (1, ActiveScene);
        // The menu's Transiton object must still exist after scene 1 has loaded.
        Assert.Contains (menu.gameObject, Engine.objects);
    }

    [Fact]
    public void LanguageIsSavedShownAndReadByTheNextController () {
        Run ("Chinese.changeLanguage");
        // Chinese saves 2 and, further down, English saves 1.
        Assert.Equal (2, PlayerPrefs.GetInt ("languageState"));
        Assert.True (Shown ("BeginChinese") && Shown ("ContinueChinese") && Shown ("Level1Chinese"));
        Assert.False (Shown ("BeginEnglish") || Shown ("Level2English"));
        Run ("Level2.goToCorrespondScene", "");
        Assert.Equal (GameController.Language.chinese, GameController.instance.language);
        // This restart keeps the saved 2, so the English button has to overwrite it.
        Play.Start ();
        Run ("English.changeLanguage");
        Assert.Equal (1, PlayerPrefs.GetInt ("languageState"));
        Assert.True (Shown ("BeginEnglish") && !Shown ("BeginChinese"));
    }

    [Fact]
    public void LevelButtonLoadsItsScene () {
        Run ("Level2.goToCorrespondScene");
        Assert.Equal (2, ActiveScene);
    }

    [Fact]
    public void CrossHidesItsPanel () {
        Run ("Cross.crossPanel");
        Assert.False (Shown ("Panel"));
    }

    [Fact]
    public void FullVersionHandsTheStoreAddressToTheHost () {
        Run ("FullVersion.goToSteam");
        // Only the scheme is checked, not the address itself.
        Assert.StartsWith ("https://", Application.openedURL);
    }

    [Fact]
    public void QuitEndsTheExample () {
        var output = new StringWriter ();
        Console.SetOut (output);
        // Two lines of input: the quit, then a word that must never be echoed, so Main has to stop
        // reading once the quit is asked.
        Console.SetIn (new StringReader ("Quit.QuitGame\nnotAWord\n"));
        Play.Main ();
        // Puts a console writer back so later output no longer collects in the StringWriter.
        Console.SetOut (new StreamWriter (Console.OpenStandardOutput ()) { AutoFlush = true });
        Assert.True (Application.quitRequested);
        Assert.DoesNotContain ("notAWord", output.ToString ());
    }

    [Fact]
    public void WalkSetsVelocityStateSoundFacingAndRecords () {
        Run ("Level1.goToCorrespondScene", "", "+A");
        Player player = Player.instance;
        // Holding A gives a speed of -5, state Walk (animator value 1), the walk clip playing, and
        // a flipped scale of -1.
        Assert.Equal (-5, player.rig.velocity.x);
        Assert.Equal (Player.PlayerState.Walk, player.playerState);
        Assert.Equal (1, player.ani.integers["playerState"]);
        Assert.True (player.aud.isPlaying && player.aud.clip == player.walkAudio);
        Assert.Equal (-1, player.transform.localScale.x);
        Run ("-A Right.setIsRightButtonDown");
        Assert.Equal (5, player.rig.velocity.x);
        // Three entries are recorded, 0, -1 and 1: the idle frame, the left frame and the right
        // frame.
        Assert.Equal (new[] { 0f, -1, 1 }, player.moveX);
    }

    [Fact]
    public void JumpFromTheGroundOnlyAndTheTapClears () {
        Run ("Level1.goToCorrespondScene", "", "Jump.setIsJumpButtonDown");
        Player player = Player.instance;
        Assert.Equal (8, player.rig.velocity.y);
        Assert.Equal (Player.PlayerState.JumpUp, player.playerState);
        Assert.Equal (2, player.ani.integers["playerState"]);
        Assert.Equal (player.jumpUpAudio, player.aud.clip);
        // The tapped jump flag must be cleared after the frame that used it.
        Assert.False (ControllerOfMoblie.instance.isJump);
        Run ("W");
        // W while already rising adds nothing: moveY records 0, 8, 0 and the vertical speed stays
        // 8.
        Assert.Equal (new[] { 0f, 8, 0 }, player.moveY);
        Assert.Equal (8, player.rig.velocity.y);
    }

    [Fact]
    public void TimeBackLeavesAShadowAndSendsThePlayerHome () {
        Run ("Level1.goToCorrespondScene", "", "+D", "4", "-D Space");
        Player player = Player.instance;
        // The Boom clone is compared to three decimal places because its x is only close to 0.5.
        Assert.Equal (0.5f, Play.Find ("Boom(Clone)").transform.position.x, 3);
        Assert.Equal (-2, Play.Find ("Shadom(Clone)").transform.position.x);
        Assert.Equal (0, player.transform.position.x);
        Assert.Equal (2, player.life);
        Assert.True (Get<AudioSource> ("PlayerHat").isPlaying);
        // With no physics step since the time back before, the shadow has nothing to replay.
        player.moveX.Clear ();
        player.moveY.Clear ();
        // The frame has no assertion; it only has to finish without throwing.
        Engine.Frame ();
    }

    [Fact]
    public void ShadowReplaysThenStopsAndEveryTimeBackSendsEveryShadowBack () {
        Run ("Level1.goToCorrespondScene", "", "+D", "3", "Space", "-D 5");
        PlayerShadom shadow = Play.Find ("Shadom(Clone)").GetComponent<PlayerShadom> ();
        // After the time back and 5 more lines the shadow stands near -1.6 and moves at the
        // recorded 5.
        Assert.Equal (-1.6f, shadow.transform.position.x, 3);
        Assert.Equal (5, shadow.rig.velocity.x);
        Run ("", "");
        // Both axes are compared at once as a tuple: the replay is over and the shadow stands
        // still.
        Assert.Equal ((0f, 0f), (shadow.rig.velocity.x, shadow.rig.velocity.y));
        Assert.Equal (PlayerShadom.ShadomState.Idle, shadow.shadomState);
        Assert.True (shadow.isOver);
        // Three time backs in all: life is 2 after the first, as the fact above shows, and 0 after
        // the third. Each one adds a shadow and puts every shadow back at x = -2.
        Run ("Space", "4", "Space");
        Assert.Equal (0, Player.instance.life);
        Assert.False (shadow.isOver);
        Assert.Equal (3, Count ("Shadom(Clone)"));
        Assert.All (Engine.objects.Where (o => o.name == "Shadom(Clone)"), o => Assert.Equal (-2, o.transform.position.x));
    }

    [Fact]
    public void ShadowHatTurnsTriggerUnderAFoot () {
        Run ("Level1.goToCorrespondScene", "", "Space", "");
        // The player is put at (-2, 2), above the shadow left at x = -2, before its foot touches
        // the hat.
        Play.Find ("Player").transform.position = new Vector3 (-2, 2, 0);
        Run ("stay:ShadomHat:PlayerFoot");
        Assert.True (Get<EdgeCollider2D> ("ShadomHat").isTrigger);
    }

    [Fact]
    public void LeverOpensTheBoxesAndTheBoysTimeBackPutsThemBack () {
        Run ("Level1.goToCorrespondScene", "", "touch:Lever:Player", "40");
        Assert.True (Get<BoxCollider2D> ("Box1").isTrigger && Get<BoxCollider2D> ("Box2").isTrigger);
        Assert.True (Get<SpriteRenderer> ("Box1").color.a < 1);
        // Exactly two Boom clones, both at x equal to 7, with an exact float comparison.
        Assert.Equal (2, Engine.objects.Count (o => o.name == "Boom(Clone)" && o.transform.position.x == 7));
        Assert.False (Get<Rigidbody2D> ("Switch2").isKinematic);
        Run ("Space");
        Assert.False (Get<BoxCollider2D> ("Box1").isTrigger);
        Assert.Equal (1, Get<SpriteRenderer> ("Box2").color.a);
        // Quaternion equality here compares the four fields exactly, so the handle must be back at
        // exactly (0, 0, 0, 1).
        Assert.Equal (Quaternion.identity, Play.Find ("Handle").transform.rotation);
        Assert.False (Play.Find ("Lever").GetComponent<BoxSwitch> ().isOpenSwitch);
    }

    [Fact]
    public void OnlyTheActiveRoleMovesAndChangeStopsBoth () {
        Run ("Level2.goToCorrespondScene", "", "+D");
        Rigidbody2D boy = Get<Rigidbody2D> ("Boy"), girl = Get<Rigidbody2D> ("Girl");
        // Only the boy moves at 4. In the frame of the change both stop, and on the next frame
        // only the girl moves.
        Assert.Equal ((4f, 0f), (boy.velocity.x, girl.velocity.x));
        Run ("Change.setIsChannge");
        Assert.Equal ((0f, 0f), (boy.velocity.x, girl.velocity.x));
        Run ("");
        Assert.Equal ((0f, 4f), (boy.velocity.x, girl.velocity.x));
        Run ("Space");
        // Space stops the girl's horizontal motion.
        Assert.Equal (0, girl.velocity.x);
    }

    [Fact]
    public void GateOpensWithBothInsideByKeyOrButton () {
        // With only the boy inside, neither Q nor the button leaves scene 2, and the girl entering
        // later does not open it by itself.
        Run ("Level2.goToCorrespondScene", "", "touch:Gate:Boy", "Q OpenDoor.setIsOpenDoor", "touch:Gate:Girl");
        Assert.Equal (2, ActiveScene);
        // The girl leaves and re-enters, and the button is pressed with both inside, which loads
        // scene 3.
        Run ("leave:Gate:Girl", "touch:Gate:Girl", "OpenDoor.setIsOpenDoor");
        Assert.Equal (3, ActiveScene);
    }

    [Fact]
    public void RestartReloadsTheScene () {
        Run ("Level1.goToCorrespondScene", "", "+D", "Restart.setIsRestart");
        Assert.Equal (1, ActiveScene);
        // Restart and the R key both put the player back at x = 0 after it walked right.
        Assert.Equal (0, Play.Find ("Player").transform.position.x);
        Run ("", "+D", "R");
        Assert.Equal (0, Play.Find ("Player").transform.position.x);
    }

    [Fact]
    public void ReturnDestroysTheKeptObjectsAndOpensAFreshMenu () {
        Run ("Level1.goToCorrespondScene", "");
        GameController level = GameController.instance;
        Transiton menu = Transiton.instance;
        Run ("Return.returnMainScenes");
        Assert.Equal (0, ActiveScene);
        Assert.DoesNotContain (level.gameObject, Engine.objects);
        Assert.DoesNotContain (menu.gameObject, Engine.objects);
        // Exactly one of each after the return, so the fresh menu does not also keep the old ones.
        Assert.Equal ((1, 1), (Count ("GameController"), Count ("Transiton")));
    }

    [Fact]
    public void EndShowsItsLabelAndReturnsToTheMenu () {
        // Chinese is chosen first, then scene 2 is finished through the gate, so the end screen
        // must show only the Chinese end label.
        Run ("Chinese.changeLanguage", "Level2.goToCorrespondScene", "", "touch:Gate:Boy touch:Gate:Girl", "Q", "");
        Assert.True (Shown ("EndStoryChinese"));
        Assert.False (Shown ("EndStoryEnglish") || Shown ("ContinueStoryChinese"));
        GameController kept = GameController.instance;
        Run ("End.endStory");
        Assert.Equal (0, ActiveScene);
        Assert.DoesNotContain (kept.gameObject, Engine.objects);
    }

    [Fact]
    public void OnScreenButtonsFadeInAndFollowTheAspect () {
        // With the height of 1080 from the constructor, a width of 1440 gives 4:3.
        Screen.width = 1440;
        // On 4:3 a button stands at three quarters of its buttonX, in hundredths.
        foreach ((string line, string[] buttons, float[] x) in new[] {
            ("0", new[] { "Quit" }, new[] { 6f }),
            ("Level1.goToCorrespondScene", new[] { "Left", "Right", "Jump", "Restart", "Return" }, new[] { -6, -4.5f, 6, 6, -6 }),
            ("Level2.goToCorrespondScene", new[] { "Change", "OpenDoor" }, new[] { 4.5f, 3 }) }) {
            // Each case starts again from the menu, so buttons from an earlier case do not count.
            Play.Start ();
            Run (line, "");
            for (int i = 0; i < buttons.Length; i++) {
                // One line after the scene has loaded, each button's alpha is 0.02, the start of
                // its fade-in.
                Assert.Equal (0.02f, Get<Image> (buttons[i]).color.a, 3);
                Assert.Equal (x[i], Play.Find (buttons[i]).transform.position.x, 3);
            }
        }
    }

    [Fact]
    public void KeyHintsFadeAndGo () {
        Run ("Level1.goToCorrespondScene", "", "D W touch:NO3:Player touch:NO4:Player", "20");
        Assert.True (Get<SpriteRenderer> ("NO1").color.a < 1 && Get<SpriteRenderer> ("NO3").color.a > 0);
        Run ("30", "Space");
        Assert.False (Shown ("NO1") || Shown ("NO2"));
        Run ("60");
        Assert.False (Shown ("NO4"));
        Run ("R", "");
        // Two NO3 after R: the one from before the reload is still there beside the reloaded
        // scene's own.
        Assert.Equal (2, Count ("NO3"));
        // R while NO3 still fades in: it fades out and goes, leaving the next scene's own.
        Run ("60", "touch:NO3:Player", "10", "R", "60");
        Assert.Equal (1, Count ("NO3"));
    }

    [Fact]
    public void LeavesStayUntilTheirScene () {
        Run ("Level1.goToCorrespondScene", "");
        Assert.True (Shown ("Leaves"));
        // Leaves appears in scene 1 but must not be carried into scene 2 after a restart from the
        // menu.
        Play.Start ();
        Run ("", "Level2.goToCorrespondScene", "");
        Assert.False (Shown ("Leaves"));
    }
}
