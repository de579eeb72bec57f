using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the next level once both characters stand inside its trigger and Q or the Open-door
/// button is pressed. The load
/// target is always the next scene in build order.
/// </summary>
public class Gate : MonoBehaviour
{
    public bool boyArrive;
    public bool girlArrive;
    public Scene scene;


    void Start()
    {
        scene = SceneManager.GetActiveScene();
    }

    // Update is called once per frame
    void Update()
    {
        if (boyArrive && girlArrive && (Input.GetKeyDown(KeyCode.Q) || GameController.instance.isOpenDoor))
        {
            SceneManager.LoadScene(scene.buildIndex + 1);
        }

        // Build index 17 lets the boy alone open the gate; with both there, the load above is
        // the only one.
        else if(scene.buildIndex == 17 && boyArrive && (Input.GetKeyDown(KeyCode.Q) || GameController.instance.isOpenDoor))
        {
            SceneManager.LoadScene(scene.buildIndex + 1);
        }

        // A tap of the Open-door button counts in its own frame only.
        GameController.instance.isOpenDoor = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Boy")
        {
            boyArrive = true;
        }
        if (other.tag == "Girl")
        {
            girlArrive = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Boy")
        {
            boyArrive = false;
            print("Boy");
        }
        if (other.tag == "Girl")
        {
            girlArrive = false;
            print("Girl");
        }
    }
}
