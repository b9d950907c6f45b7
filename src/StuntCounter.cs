/*
 * Counts one checkpoint when an object tagged "body" enters this trigger, unless this object is
 * tagged "Destination", then has the level's CheckpointController refresh.
 */
using UnityEngine;
public class StuntCounter : MonoBehaviour {
public static int a;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider col)
    {
        if (this.gameObject.tag != "Destination")
        {
            if (col.gameObject.tag == "body")
            {
                // Turning off this box collider keeps later entries from counting the same
                // checkpoint again.
                this.GetComponent<BoxCollider>().enabled = false;
                CheckpointController.currentcheckpoint += 1;
                GameObject.FindWithTag("level").GetComponent<CheckpointController>().updatecheckpoint();
            }
        }
    }
}
