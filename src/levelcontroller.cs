/*
 * Counts down allowed hits. Each frame it shows totalHit minus the static hitcount, so 5 - 2 shows
 * 3. Once hitcount reaches totalHit, it shows the failed panel, freezes the car and flags time
 * over, just once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class levelcontroller : MonoBehaviour {

	// Use this for initialization
	public static int hitcount;
	public int totalHit;
	public GameObject failedPanel;
	public GameObject controls;
	public Text HitText;
	public bool mission;
    private ADManager admanager;
	void Start () {

        admanager = FindObjectOfType<ADManager>();
        // Static values survive scene loads, so the count is reset here.
        hitcount = 0;
		mission = false;
	}
	
	// Update is called once per frame
	void Update () {


		if (hitcount >= totalHit && !mission) {

            HitText.text = "0";
			failedPanel.SetActive (true);
			controls.SetActive (false);
			
			mission = true;
            GameObject.FindWithTag("car").GetComponent<Rigidbody>().isKinematic =true;
            admanager.GameplayAd();
            TimeController.isTimeOver = true;

        } else {
			HitText.text = (totalHit - hitcount).ToString();
				
		}

	}


}
