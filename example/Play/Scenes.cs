// The start's scenes: one setup a build index, making the objects that loading that scene would, with
// their fields set as a designer sets them in the editor. Sounds and sprites are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register maps build indices 0 to 3 to the menu, the two levels and the end screen. Engine runs
/// the matching method whenever that scene loads. Each method builds its objects through Obj,
/// Character, Labels and Button, and wires the scripts' public fields to one another. Because the
/// objects are made while Engine is loading, no script's Awake runs until the whole scene exists.
/// The audio clips are made once and shared by every load.
/// </summary>
public static class Scenes {

    /// <summary>
    /// The numbers are clip lengths in seconds, which AudioSource.isPlaying compares with Engine
    /// time since Play.
    /// </summary>
    static readonly AudioClip jumpUp = new AudioClip ("jumpUp", 0.3f), jumpDown = new AudioClip ("jumpDown", 0.3f),
        walk = new AudioClip ("walk", 0.5f), timeBack = new AudioClip ("timeBack", 1), boxBoom = new AudioClip ("boxBoom", 1),
        openSwitch = new AudioClip ("openSwitch", 0.5f);

    public static void Register () {
        // The indices the scripts pass to SceneManager.LoadScene must be registered here; an
        // unknown index throws there.
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = RewindLevel;
        Engine.scenes[2] = BoyAndGirlLevel;
        Engine.scenes[3] = End;
    }

    static void Menu () {
        // GameController's Awake destroys the controller kept from the previous scene, so each
        // scene's own controller takes over.
        Obj ("GameController", 0, 0).AddComponent<GameController> ();
        Obj ("Transiton", 0, 0).AddComponent<Transiton> ();
        Obj ("English", -1, 3).AddComponent<ButtonEnglish> ();
        Obj ("Chinese", 1, 3).AddComponent<ButtonChinese> ();
        ButtonBegin begin = Obj ("Begin", 0, 2).AddComponent<ButtonBegin> ();
        (begin.engText, begin.chiText) = Labels (begin.gameObject, "Begin", "开始");
        ButtonContinue goOn = Obj ("Continue", 0, 1).AddComponent<ButtonContinue> ();
        (goOn.engText, goOn.chiText) = Labels (goOn.gameObject, "Continue", "继续");
        ButtonFullVersion full = Obj ("FullVersion", 0, 0).AddComponent<ButtonFullVersion> ();
        (full.engText, full.chiText) = Labels (full.gameObject, "Full version", "完整版");
        for (int level = 1; level <= 2; level++) {
            // Level 1 is placed at x = -1 and level 2 at x = 1.
            ButtonChooseLevel choose = Obj ("Level" + level, level * 2 - 3, -1).AddComponent<ButtonChooseLevel> ();
            choose.correspondScene = level;
            (choose.engText, choose.chiText) = Labels (choose.gameObject, "Level " + level, "第" + (level == 1 ? "一" : "二") + "关");
        }
        // The two numbers become the script's buttonX and buttonY fields, not a world position;
        // Obj places the object at the origin.
        Button<ButtonQuit> ("Quit", 800, 400);
        GameObject panel = Obj ("Panel", 0, -3);
        panel.AddComponent<Image> ();
        // Cross is a child of the panel, so it counts as active only while the panel is active.
        // Its panel field points back to its parent.
        Obj ("Cross", 2, -3, parent: panel).AddComponent<ButtonCross> ().panel = panel;
        // 2 is the build index Register gives BoyAndGirlLevel.
        Obj ("Leaves", 0, 4).AddComponent<LeafEffect> ().specificSceneBuildIndex = 2;
    }

    static void RewindLevel () {
        GameController controller = Obj ("GameController", 0, 0).AddComponent<GameController> ();
        // These match where Player (x = 0) and Shadom (x = -2) are made below.
        controller.pStartPos = new Vector3 (0, 0, 0);
        controller.sStartPos = new Vector3 (-2, 0, 0);
        Obj ("ControllerOfMoblie", 0, 0).AddComponent<ControllerOfMoblie> ();
        Obj ("Ground", 0, -1, "Ground").AddComponent<BoxCollider2D> ();

        // Prefab takes Boom out of Engine.objects, so it neither runs nor appears in the view.
        // Player and BoxSwitch both hold this same template.
        GameObject boom = Engine.Prefab (Obj ("Boom", 0, 0));
        // Boom is no longer a running object, so this AddComponent does not trigger Awake.
        boom.AddComponent<SpriteRenderer> ();

        // Shadom is made before Player so that player.Shadom can refer to it.
        GameObject shadom = Character ("Shadom", -2, "Shadom", "ShadomHat", "Shadom_Hat", "ShadomFoot", "Shadom_Foot");
        // The hat and foot children are taken out of the running objects too. The scripts added
        // below still attach, but they only run in copies made with Instantiate.
        Engine.Prefab (shadom);
        // Child 0 is the hat and child 1 the foot, in the order Character creates them.
        shadom.transform.GetChild (0).gameObject.AddComponent<ShadomHat> ();
        shadom.transform.GetChild (1).gameObject.AddComponent<ShadomFoot> ();
        PlayerShadom replay = shadom.AddComponent<PlayerShadom> ();
        replay.speed = 5;
        replay.musicVolumeConstant = 0.1f;
        replay.hatCollision = shadom.transform.GetChild (0).gameObject;
        replay.footCollision = shadom.transform.GetChild (1).gameObject;
        (replay.jumpUpAudio, replay.jumpDownAudio, replay.walkAudio) = (jumpUp, jumpDown, walk);

        GameObject body = Character ("Player", 0, "Player", "PlayerHat", "Player_Hat", "PlayerFoot", "Player_Foot");
        GameObject hat = body.transform.GetChild (0).gameObject;
        // The time-back sound plays from the hat's AudioSource, not the body's.
        hat.AddComponent<AudioSource> ().clip = timeBack;
        hat.AddComponent<Hat> ();
        Player player = body.AddComponent<Player> ();
        player.life = 3;
        player.jumpSpeed = 8;
        player.speed = 5;
        player.musicVolumeConstant = 0.1f;
        player.hatCollision = hat;
        player.footCollision = body.transform.GetChild (1).gameObject;
        player.Shadom = shadom;
        player.boomEffect = boom;
        (player.jumpUpAudio, player.jumpDownAudio, player.walkAudio, player.timeBackAudio) = (jumpUp, jumpDown, walk, timeBack);

        GameObject lever = Obj ("Lever", 5, 0);
        lever.AddComponent<BoxCollider2D> ().isTrigger = true;
        lever.AddComponent<AudioSource> ();
        BoxSwitch boxSwitch = lever.AddComponent<BoxSwitch> ();
        // The handle sits 0.5 above the lever as its child.
        boxSwitch.handle = Obj ("Handle", 5, 0.5f, parent: lever);
        // Two boxes stacked at x = 7: Box1 at y = 0 and Box2 at y = 1.
        boxSwitch.box = new[] { Obj ("Box1", 7, 0), Obj ("Box2", 7, 1) };
        foreach (GameObject box in boxSwitch.box) {
            box.AddComponent<BoxCollider2D> ();
            box.AddComponent<SpriteRenderer> ();
        }
        boxSwitch.boomEffect = boom;
        (boxSwitch.boxBoomAudio, boxSwitch.openSwitchAudio) = (boxBoom, openSwitch);
        boxSwitch.isHaveAnotherSwitch = true;
        boxSwitch.anotherSwitch = Obj ("Switch2", 9, 3);
        // Being kinematic, Switch2 is not moved by Engine.Frame, and the view prints "kinematic"
        // instead of a velocity.
        boxSwitch.anotherSwitch.AddComponent<Rigidbody2D> ().isKinematic = true;

        for (int i = 0; i < 4; i++) {
            // The hints NO1 to NO4 sit at x = -3, 0, 3 and 6, all at y = 2.
            GameObject hint = Obj ("NO" + (i + 1), i * 3 - 3, 2);
            SpriteRenderer sprite = hint.AddComponent<SpriteRenderer> ();
            // NO3 and NO4 are triggers that start fully transparent; NO1 and NO2 start opaque with
            // no collider.
            if (i >= 2) {
                hint.AddComponent<BoxCollider2D> ().isTrigger = true;
                sprite.color = new Color (1, 1, 1, 0);
            }
            ShowButton show = hint.AddComponent<ShowButton> ();
            show.fadeSpeed = 1;
            // The cast picks the enum member whose value is i.
            show.buttonPicture = (ShowButton.ButtonPicture) i;
        }

        Button<ButtonLeft> ("Left", -800, -400);
        Button<ButtonRight> ("Right", -600, -400);
        Button<ButtonJump> ("Jump", 800, -400);
        Button<ButtonRestart> ("Restart", 800, 400);
        Button<ButtonReturn> ("Return", -800, 400);
    }

    static void BoyAndGirlLevel () {
        // No start positions are set, so this level's controller keeps zero vectors for both.
        Obj ("GameController", 0, 0).AddComponent<GameController> ();
        Obj ("ControllerOfMoblie", 0, 0).AddComponent<ControllerOfMoblie> ();
        Obj ("Ground", 0, -1, "Ground").AddComponent<BoxCollider2D> ();

        GameObject boyBody = Character ("Boy", -2, "Boy", "BoyHat", "Boy_Hat", "BoyFoot", "Boy_Foot");
        Boy boy = boyBody.AddComponent<Boy> ();
        (boy.jumpSpeed, boy.walkSpeed, boy.musicVolumeConstant) = (8, 4, 0.1f);
        boy.hatCollision = boyBody.transform.GetChild (0).gameObject;
        boy.footCollision = boyBody.transform.GetChild (1).gameObject;
        (boy.jumpUpAudio, boy.jumpDownAudio, boy.walkAudio) = (jumpUp, jumpDown, walk);

        // The girl has no hat, so her foot is child 0 and not child 1.
        GameObject girlBody = Character ("Girl", 2, "Girl", null, null, "GirlFoot", "Girl_Foot");
        Girl girl = girlBody.AddComponent<Girl> ();
        (girl.jumpSpeed, girl.walkSpeed, girl.musicVolumeConstant) = (7, 4, 0.1f);
        girl.footCollision = girlBody.transform.GetChild (0).gameObject;
        (girl.jumpUpAudio, girl.jumpDownAudio, girl.walkAudio) = (jumpUp, jumpDown, walk);

        GameObject gate = Obj ("Gate", 8, 0);
        gate.AddComponent<BoxCollider2D> ().isTrigger = true;
        gate.AddComponent<Gate> ();

        Button<ButtonChange> ("Change", 600, -400);
        Button<ButtonOpenDoor> ("OpenDoor", 400, -400);
        Button<ButtonLeft> ("Left", -800, -400);
        Button<ButtonRight> ("Right", -600, -400);
        Button<ButtonJump> ("Jump", 800, -400);
    }

    static void End () {
        ButtonEnd end = Obj ("End", 0, 0).AddComponent<ButtonEnd> ();
        end.endForm = ButtonEnd.EndForm.storyEnd;
        (end.endStoryEngText, end.endStoryChiText) = Labels (end.gameObject, "The end", "完", "EndStory");
        (end.continueStoryEngText, end.continueStorChiText) = Labels (end.gameObject, "To be continued", "未完待续", "ContinueStory");
    }

    /// <summary>
    /// Obj sets the position after the parent, so x and y are world coordinates. For example,
    /// Handle at (5, 0.5) under the lever at (5, 0) ends with a local position of (0, 0.5).
    /// </summary>
    static GameObject Obj (string name, float x, float y, string tag = "Untagged", GameObject parent = null) {
        var o = new GameObject (name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.transform.position = new Vector3 (x, y, 0);
        return o;
    }

    /// <summary>A body with its sprite's animator and sound, a hat part (when named) and a foot part.</summary>
    static GameObject Character (string name, float x, string tag, string hat, string hatTag, string foot, string footTag) {
        // Every character stands at y = 0. Its hat is at +0.5 and its foot at -0.5, both as
        // children that move with the body.
        GameObject body = Obj (name, x, 0, tag);
        body.AddComponent<Rigidbody2D> ();
        body.AddComponent<BoxCollider2D> ();
        body.AddComponent<Animator> ();
        body.AddComponent<AudioSource> ();
        if (hat != null) {
            Obj (hat, x, 0.5f, hatTag, body).AddComponent<EdgeCollider2D> ();
        }
        Obj (foot, x, -0.5f, footTag, body).AddComponent<BoxCollider2D> ();
        return body;
    }

    /// <summary>An English and a Chinese label under the button, hidden until the button shows one.</summary>
    static (Text, Text) Labels (GameObject button, string english, string chinese, string name = null) {
        Vector3 at = button.transform.position;
        // Both labels sit at the button's own position and are named from name, or from the
        // button's name when name is null; for example, "BeginEnglish".
        Text eng = Obj ((name ?? button.name) + "English", at.x, at.y, parent: button).AddComponent<Text> ();
        Text chi = Obj ((name ?? button.name) + "Chinese", at.x, at.y, parent: button).AddComponent<Text> ();
        (eng.text, chi.text) = (english, chinese);
        eng.gameObject.SetActive (false);
        chi.gameObject.SetActive (false);
        return (eng, chi);
    }

    /// <summary>An on-screen button: an image that fades in, placed at buttonX and buttonY.</summary>
    static T Button<T> (string name, float buttonX, float buttonY) where T : MonoBehaviour, new() {
        // The object stays at the origin; the script's buttonX and buttonY fields carry the
        // placement.
        GameObject o = Obj (name, 0, 0);
        o.AddComponent<Image> ();
        T button = o.AddComponent<T> ();
        // T must declare public float fields named fadeSpeed, buttonX and buttonY. GetField
        // returns null for a missing one, and then the SetValue call throws.
        foreach ((string field, float value) in new[] { ("fadeSpeed", 1f), ("buttonX", buttonX), ("buttonY", buttonY) }) {
            typeof (T).GetField (field).SetValue (button, value);
        }
        return button;
    }
}
