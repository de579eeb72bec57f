// A stand-in for the Unity engine: the host's frame and the scene loads that the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    /// <summary>
    /// The host's side of the stand-in: the running objects, one frame at a time, and a setup a scene.
    /// </summary>
    public static class Engine {
        public static readonly List<GameObject> objects = new List<GameObject> ();
        /// <summary>The host's setup for each build index: it makes that scene's objects, as loading it would.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
        internal static readonly List<Object> doomed = new List<Object> ();
        internal static bool loading;
        internal static int activeScene, pendingScene = -1;
        internal static double time;
        public static int frameCount;
        /// <summary>The host's contacts for this frame, reported in the physics step as a physics engine would.</summary>
        public static Action contacts;

        /// <summary>Clears everything and loads the scene at once: the start of a run.</summary>
        public static void Begin (int buildIndex) {
            objects.Clear ();
            doomed.Clear ();
            contacts = null;
            time = frameCount = 0;
            Input.EndFrame (true);
            Application.quitRequested = false;
            Application.openedURL = null;
            Load (buildIndex);
        }

        /// <summary>A prefab is an object that the engine does not run; Instantiate makes running copies of it.</summary>
        public static GameObject Prefab (GameObject gameObject) {
            foreach (Transform child in gameObject.transform.children) {
                Prefab (child.gameObject);
            }
            objects.Remove (gameObject);
            return gameObject;
        }

        /// <summary>
        /// The Starts that are due, FixedUpdate, the physics step, Update, the invokes that are due, LateUpdate;
        /// then the destroys and a scene load, the keys pressed this frame let go, and time moves on.
        /// </summary>
        public static void Frame () {
            List<MonoBehaviour> scripts = Scripts ();
            try {
                foreach (MonoBehaviour b in scripts) {
                    if (b.running && !b.started) {
                        b.started = true;
                        b.Call ("Start");
                    }
                }
                Send (scripts, "FixedUpdate");
                foreach (GameObject o in objects.ToList ()) {
                    Rigidbody2D body = o.GetComponent<Rigidbody2D> ();
                    if (body != null && !body.isKinematic && o.activeInHierarchy) {
                        o.transform.position += (Vector3) (body.velocity * Time.deltaTime);
                    }
                }
                contacts?.Invoke ();
                Send (scripts, "Update");
                foreach (MonoBehaviour b in scripts) {
                    b.RunInvocations ();
                }
                Send (scripts, "LateUpdate");
            }
            finally {
                foreach (Object o in doomed.ToList ()) {
                    Object.DestroyImmediate (o);
                }
                doomed.Clear ();
                contacts = null;
                if (pendingScene >= 0) {
                    foreach (GameObject o in objects.Where (o => o.transform.parent == null && !o.kept).ToList ()) {
                        o.Remove ();
                    }
                    Load (pendingScene);
                }
                Input.EndFrame ();
                time += Time.deltaTime;
                frameCount++;
            }
        }

        static void Send (List<MonoBehaviour> scripts, string message) {
            foreach (MonoBehaviour b in scripts) {
                if (b.running && b.started) {
                    b.Call (message);
                }
            }
        }

        static void Load (int buildIndex) {
            pendingScene = -1;
            activeScene = buildIndex;
            loading = true;
            try {
                scenes[buildIndex] ();
            }
            finally {
                loading = false;
            }
            Awake ();
        }

        static List<MonoBehaviour> Scripts () => objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

        /// <summary>Awake, once, for each script of the running objects.</summary>
        internal static void Awake () {
            foreach (MonoBehaviour b in Scripts ()) {
                if (!b.awoken) {
                    b.awoken = true;
                    b.Call ("Awake");
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement {

    public struct Scene {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager {
        /// <summary>Loads at the end of the frame, as the engine does; an index with no setup is an error.</summary>
        public static void LoadScene (int sceneBuildIndex) {
            if (!Engine.scenes.ContainsKey (sceneBuildIndex)) {
                throw new ArgumentException ("Scene with build index " + sceneBuildIndex + " is not in the build");
            }
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene () => new Scene { buildIndex = Engine.activeScene };
    }
}
