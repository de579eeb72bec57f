using UnityEngine;

/// <summary>
/// Made in the menu and kept across scene loads until ButtonReturn destroys it.
/// </summary>
public class Transiton : MonoBehaviour {

    public static Transiton instance;

    void Awake () {
        instance = this;
        DontDestroyOnLoad (gameObject);
    }
}
