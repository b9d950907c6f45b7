using UnityEngine;

public class rotater2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// 3 degrees per frame about local Y, so 180 degrees per second at 60 fps.
		transform.Rotate (0, 3, 0,Space.Self);
	}
}
