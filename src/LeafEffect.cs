/*
 * Keeps this object alive across scene loads and destroys it once the active scene's build index
 * reaches specificSceneBuildIndex.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LeafEffect : MonoBehaviour {

    public Scene scene;
    public int specificSceneBuildIndex;

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
        scene = SceneManager.GetActiveScene();
    }
	
	// Update is called once per frame
	void Update () {
	    // Refreshes the cached scene after a load, since Start runs only once.
	    if(scene.buildIndex != SceneManager.GetActiveScene().buildIndex)
        {
            scene = SceneManager.GetActiveScene();
        }
        
        if(scene.buildIndex >= specificSceneBuildIndex)
        {
            DestroyImmediate(gameObject);
        }
	}
}
