using UnityEngine;

/// <summary>
/// A component with empty Start and Update; it does nothing.
/// </summary>
public class ShadomFoot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
