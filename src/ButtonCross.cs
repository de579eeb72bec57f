/*
 * Closes the given panel by deactivating its GameObject.
 */
using UnityEngine;

public class ButtonCross : MonoBehaviour {

    public GameObject panel;

	void Start () {
		
	}
	
	
	void Update () {
		
	}

    //关闭面板
    public void crossPanel () {
        panel.SetActive (false);
    }
}
