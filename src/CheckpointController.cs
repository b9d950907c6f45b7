/*
 * Holds a static checkpoint count, zeroed on Start, and writes it into a Text on updatecheckpoint.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckpointController : MonoBehaviour {

	// StuntCounter adds 1 for each gate passed.
	public static int currentcheckpoint;
	public Text CheckpointText;
	void Start () {
		currentcheckpoint = 0;
	}

	public void updatecheckpoint () {
		CheckpointText.text = currentcheckpoint.ToString ();
	}
}
