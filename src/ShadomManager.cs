using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds recording fields and a static Player reference, but Start and Update are empty, so none of
/// them is used.
/// </summary>
public class ShadomManager : MonoBehaviour {

    public GameObject shadom;

    public List<float> moveX;
    public List<float> moveY;

    private int arrayListIndexMoveX;
    private int arrayListIndexMoveY;

    public List<int> beginIndex;
    public List<int> finalIndex;


    public static Player instance;


    // Use this for initialization
    void Start () {


    }
	
	// Update is called once per frame
	void Update () {
	}
}
