using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps static singletons, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, with its settings in a temporary file.</summary>
public abstract class GameTest : IDisposable {
    protected GameTest () {
        PlayerPrefs.path = Path.GetTempFileName ();
        Screen.width = 1920;
        Screen.height = 1080;
        Play.Start ();
    }

    public void Dispose () => File.Delete (PlayerPrefs.path);

    /// <summary>Lines of typed input, as the example reads them.</summary>
    protected static void Run (params string[] lines) {
        foreach (string line in lines) {
            Play.Run (line);
        }
    }

    protected static T Get<T> (string name) where T : Component => Play.Find (name).GetComponent<T> ();

    protected static bool Shown (string name) => Engine.objects.Any (o => o.name == name && o.activeInHierarchy);

    protected static int Count (string name) => Engine.objects.Count (o => o.name == name);

    protected static int ActiveScene => SceneManager.GetActiveScene ().buildIndex;
}
