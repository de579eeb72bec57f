/*
 * Checks the narrower rules the jobs depend on, using the same typed-input helpers and sometimes
 * setting fields directly to reach a state. AssertGuards runs one fixed sequence of state changes
 * through three delegates, so the player, its shadow, the boy and the girl all go through the same
 * trace. The last fact builds scenes 17 and 18 in code to cover a gate with only the boy present.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest {

    /// <summary>States as numbers: 0 Idle, 1 Walk, 2 JumpUp, 3 JumpDown, the same in every character.</summary>
    static void AssertGuards (Func<int> state, Action<int> set, Action<int> change) {
        // From JumpUp (2), both Idle and Walk are refused and the state stays 2.
        set (2);
        change (0);
        change (1);
        Assert.Equal (2, state ());
        // JumpDown is taken from JumpUp, then going back to JumpUp is refused, so the state ends
        // at 3.
        change (3);
        change (2);
        Assert.Equal (3, state ());
        // From Idle, JumpDown is refused and the state stays 0.
        set (0);
        change (3);
        Assert.Equal (0, state ());
        // Idle to Walk is taken, and from Walk JumpDown is taken, ending at 3. Had Walk been
        // refused, the state would have stayed 0.
        change (1);
        change (3);
        Assert.Equal (3, state ());
    }

    [Fact]
    public void JumpUpIsNotCutShortAndIdleNeverFallsStraightAway () {
        Run ("Level1.goToCorrespondScene", "", "Space", "");
        Player p = Player.instance;
        // The casts to and from int only work because every character numbers its states the same
        // way.
        AssertGuards (() => (int) p.playerState, v => p.playerState = (Player.PlayerState) v, v => p.checkWhenChangeState ((Player.PlayerState) v));
        PlayerShadom s = Play.Find ("Shadom(Clone)").GetComponent<PlayerShadom> ();
        AssertGuards (() => (int) s.shadomState, v => s.shadomState = (PlayerShadom.ShadomState) v, v => s.checkWhenChangeState ((PlayerShadom.ShadomState) v));
        // A fresh start from the menu, so the boy and girl come from scene 2.
        Play.Start ();
        Run ("Level2.goToCorrespondScene", "");
        Boy b = Get<Boy> ("Boy");
        AssertGuards (() => (int) b.boyState, v => b.boyState = (Boy.BoyState) v, v => b.checkWhenChangeState ((Boy.BoyState) v));
        Girl g = Get<Girl> ("Girl");
        AssertGuards (() => (int) g.girlState, v => g.girlState = (Girl.GirlState) v, v => g.checkWhenChangeState ((Girl.GirlState) v));
    }

    [Fact]
    public void FacingStaysWhenTheInputStops () {
        // Two lines after A is released the player is idle but still faces left, with a scale of
        // -1.
        Run ("Level1.goToCorrespondScene", "", "+A", "-A", "2");
        Assert.Equal (-1, Player.instance.transform.localScale.x);
        Assert.Equal (Player.PlayerState.Idle, Player.instance.playerState);
    }

    [Fact]
    public void LandingSoundIsAsLoudAsTheFallIsFast () {
        Run ("Level1.goToCorrespondScene", "", "W");
        Player player = Player.instance;
        // The fall speed is set by hand to -5 so the landing has a known speed.
        player.rig.velocity = new Vector2 (0, -5);
        Run ("");
        Assert.Equal (Player.PlayerState.JumpDown, player.playerState);
        Run ("hit:Player:Ground");
        Assert.Equal (player.jumpDownAudio, player.aud.clip);
        // A fall at speed 5 gives a landing volume of 0.5.
        Assert.Equal (0.5f, player.aud.volume, 3);
    }

    [Fact]
    public void NoLivesLeftMeansNoTimeBackAndNoLeverReset () {
        Run ("Level1.goToCorrespondScene", "", "touch:Lever:Player", "40", "+D", "-D");
        // Lives are set to 0 directly after the lever has opened the boxes and the player has
        // walked.
        Player.instance.life = 0;
        Run ("Space");
        Assert.Equal (0, Count ("Shadom(Clone)"));
        // The player is not sent home, the boxes stay open and the hat plays no sound.
        Assert.NotEqual (0, Player.instance.transform.position.x);
        Assert.True (Get<BoxCollider2D> ("Box1").isTrigger);
        Assert.False (Get<AudioSource> ("PlayerHat").isPlaying);
    }

    [Fact]
    public void LeverWithoutAHandleIgnoresATouch () {
        Run ("Level1.goToCorrespondScene", "");
        BoxSwitch lever = Get<BoxSwitch> ("Lever");
        // The handle is removed before any touch, so a touch must leave isTouch false.
        lever.handle = null;
        Run ("touch:Lever:Player");
        Assert.False (lever.isTouch);
    }

    [Fact]
    public void InScene17TheBoyAloneOpensTheGate () {
        // Scene 17 holds a controller, a gate and a tagged boy with a collider, but no girl; scene
        // 18 is empty and only needs to be loadable.
        Engine.scenes[17] = () => {
            new GameObject ("GameController").AddComponent<GameController> ();
            new GameObject ("Gate").AddComponent<Gate> ();
            new GameObject ("Boy") { tag = "Boy" }.AddComponent<BoxCollider2D> ();
        };
        Engine.scenes[18] = () => { };
        Engine.Begin (17);
        Run ("touch:Gate:Boy", "Q");
        // The boy touching the gate and pressing Q is enough to reach scene 18.
        Assert.Equal (18, ActiveScene);
    }
}
