/*
 * Turns this hat's collider into a trigger while a player or shadow foot above it stays in
 * contact, so that body stops colliding with it.
 */
using UnityEngine;

public class ShadomHat : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void OnCollisionStay2D(Collision2D col)
    {
        if (col.collider.tag == "Player_Foot" || col.collider.tag == "Shadom_Foot")
        {
            print("this:" + gameObject.transform.position.y);
            print(col.collider.gameObject.transform.position.y);
            // Compares object positions, not collider bounds.
            if (gameObject.transform.position.y < col.collider.gameObject.transform.position.y)
            {
                print("done");
                GetComponent<Collider2D>().isTrigger = true;
            }
        }
    }
}
