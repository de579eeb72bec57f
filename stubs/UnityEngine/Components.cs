// A stand-in for the Unity engine: the physics, sprite, animation, sound and UI components that the scripts use.
// No renderer, no sound output, and no physics beyond moving bodies by their velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    /// <summary>Engine.Frame moves a body that is not kinematic by its velocity; no gravity, no collisions.</summary>
    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public class Collider2D : Component {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class EdgeCollider2D : Collider2D { }

    /// <summary>A contact, made by the host and delivered with SendMessage.</summary>
    public class Collision2D {
        public Collider2D collider;

        public Collision2D (Collider2D collider) {
            this.collider = collider;
        }
    }

    public class SpriteRenderer : Component {
        public Color color = new Color (1, 1, 1, 1);
    }

    public class Animator : Component {
        /// <summary>The values set, readable for the host's view.</summary>
        public Dictionary<string, int> integers = new Dictionary<string, int> ();

        public void SetInteger (string name, int value) {
            integers[name] = value;
        }

        internal override void Copied () {
            integers = new Dictionary<string, int> (integers);
        }
    }

    public class AudioClip : Object {
        public float length;

        public AudioClip (string name, float length) {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component {
        public AudioClip clip;
        public bool loop;
        float _volume = 1;
        bool played;
        double playedAt;

        public float volume {
            get => _volume;
            set => _volume = Math.Clamp (value, 0, 1);
        }

        public void Play () {
            played = true;
            playedAt = Engine.time;
        }

        /// <summary>True while looping, or until the clip's length has passed since Play.</summary>
        public bool isPlaying => played && clip != null && (loop || Engine.time - playedAt < clip.length);
    }
}

namespace UnityEngine.UI {

    public class Text : Component {
        public string text;
    }

    public class Image : Component {
        public Color color = new Color (1, 1, 1, 1);
    }
}
