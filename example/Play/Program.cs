// The start: the host's part for the game's scripts. It loads scene 0, reads typed input a frame at a
// time and prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main calls Start once and prints the view, then for each input line calls Run and prints the
/// view again, until input ends or a script sets Application.quitRequested. Run applies a line's
/// words to Input, to an object's messages or to Engine.contacts, then advances Engine one frame at
/// a time. View reads back every active object's transform and components. An error in a word or in
/// a frame is printed, and the loop goes on.
/// </summary>
public static class Play {

    public static void Main () {
        Start ();
        Console.WriteLine (View ());
        string line;
        // ReadLine returns null at the end of input, which ends the run just as a quit request
        // does.
        while (!Application.quitRequested && (line = Console.ReadLine ()) != null) {
            Run (line);
            Console.WriteLine (View ());
        }
    }

    public static void Start () {
        Scenes.Register ();
        Engine.Begin (0);
    }

    /// <summary>
    /// One line of input. Its words happen in one frame: a key pressed (D), held (+D) or let go (-D),
    /// a click (English.changeLanguage), a contact (touch:A:B, leave:A:B, hit:A:B, stay:A:B). A whole
    /// number N runs N frames; an empty line, one.
    /// </summary>
    public static void Run (string line) {
        // Words are read in order and each number overwrites this, so the last one wins: "D 3 5"
        // presses D and runs 5 frames. Zero or a negative number runs no frame.
        int frames = 1;
        foreach (string word in line.Split (' ', StringSplitOptions.RemoveEmptyEntries)) {
            try {
                // Numbers are tested first because Enum.TryParse also accepts numeric strings, so
                // "5" would otherwise be taken as a KeyCode.
                if (int.TryParse (word, out int n)) {
                    frames = n;
                }
                else if (!Word (word)) {
                    Console.WriteLine ("error: unknown word " + word);
                }
            }
            catch (Exception e) {
                Console.WriteLine ("error: " + e.Message);
            }
        }
        // The quit flag is checked before each frame, so a quit stops the frames left in the
        // count. A frame that throws is reported, and the next frame still runs.
        for (int i = 0; i < frames && !Application.quitRequested; i++) {
            try {
                Engine.Frame ();
            }
            catch (Exception e) {
                Console.WriteLine ("error: " + e.Message);
            }
        }
    }

    static bool Word (string word) {
        // The forms are tried in this order: a contact (exactly two colons), then a click (a dot
        // after the first character), then a key. For example, "touch:Player:Lever" gives
        // contact[0] = "touch", a = the active Player and b = the Lever's collider.
        string[] contact = word.Split (':');
        if (contact.Length == 3) {
            GameObject a = Find (contact[1]);
            // Both objects are looked up now, while the word is read. A missing object or collider
            // fails this word before any frame runs.
            Collider2D b = Find (contact[2]).GetComponent<Collider2D> () ?? throw new ArgumentException (contact[2] + " has no collider");
            (string message, object value) = contact[0] switch {
                "touch" => ("OnTriggerEnter2D", (object) b),
                "leave" => ("OnTriggerExit2D", b),
                "hit" => ("OnCollisionEnter2D", new Collision2D (b)),
                "stay" => ("OnCollisionStay2D", new Collision2D (b)),
                _ => throw new ArgumentException ("unknown contact " + contact[0])
            };
            // The delivery is added to Engine.contacts, which Engine.Frame invokes in its physics
            // step and then clears. The contact therefore reaches a only in the first frame this
            // line runs. With DontRequireReceiver, an object that has no handler is not an error.
            Engine.contacts += () => a.SendMessage (message, value, SendMessageOptions.DontRequireReceiver);
            return true;
        }
        int dot = word.IndexOf ('.');
        // dot > 0 needs a name before the dot. The message is sent at once, before any frame. It
        // uses RequireReceiver, so a method that no script has throws, and the error is printed.
        if (dot > 0) {
            Find (word.Substring (0, dot)).SendMessage (word.Substring (dot + 1));
            return true;
        }
        // "+D" holds D, "-D" lets it go, and a bare "D" presses it for one frame.
        if (Enum.TryParse (word.TrimStart ('+', '-'), out KeyCode key)) {
            if (word[0] == '+') {
                Input.Hold (key);
            }
            else if (word[0] == '-') {
                Input.Release (key);
            }
            else {
                Input.Press (key);
            }
            return true;
        }
        return false;
    }

    /// <summary>The first active object of that name.</summary>
    public static GameObject Find (string name) =>
        Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy) ?? throw new ArgumentException ("no active object " + name);

    /// <summary>The frame and the scene, then each active object: where it is and what is seen or heard of it.</summary>
    public static string View () {
        var view = new StringBuilder ($"frame {Engine.frameCount}, scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex}\n");
        foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy)) {
            Transform t = o.transform;
            view.Append ($"  {o.name} ({F (t.position.x)}, {F (t.position.y)})");
            if (t.rotation.z != 0) {
                // For a turn about z only, z = sin(θ/2) and w = cos(θ/2), so 2·atan2(z, w)
                // recovers θ. For example, z = w = 0.7071 gives 90.
                view.Append (" turned " + F (2 * MathF.Atan2 (t.rotation.z, t.rotation.w) * 180 / MathF.PI));
            }
            Rigidbody2D body = o.GetComponent<Rigidbody2D> ();
            if (body != null) {
                view.Append (body.isKinematic ? " kinematic" : $" velocity ({F (body.velocity.x)}, {F (body.velocity.y)})");
            }
            // Without an Animator, this loops over an empty dictionary and appends nothing.
            foreach (var value in o.GetComponent<Animator> ()?.integers ?? new()) {
                view.Append ($" {value.Key}={value.Value}");
            }
            // A SpriteRenderer's color takes precedence over an Image's. The alpha is clamped into
            // 0..1 only for display.
            Color? color = o.GetComponent<SpriteRenderer> ()?.color ?? o.GetComponent<Image> ()?.color;
            if (color != null) {
                view.Append (" alpha " + F (Math.Clamp (color.Value.a, 0, 1)));
            }
            if (o.GetComponent<Collider2D> ()?.isTrigger == true) {
                view.Append (" trigger");
            }
            AudioSource audio = o.GetComponent<AudioSource> ();
            if (audio != null && audio.isPlaying) {
                view.Append ($" playing {audio.clip.name} at {F (audio.volume)}");
            }
            if (o.GetComponent<Text> () != null) {
                view.Append ($" \"{o.GetComponent<Text> ().text}\"");
            }
            view.Append ('\n');
        }
        // TrimEnd drops the newline after the last object.
        return view.ToString ().TrimEnd ();
    }

    /// <summary>
    /// Up to two decimals, with invariant culture so the separator is always a dot: 1.25 prints
    /// "1.25" and 1.0 prints "1".
    /// </summary>
    static string F (float f) => f.ToString ("0.##", CultureInfo.InvariantCulture);
}
