/*
 * Tracks how much of a car sits inside this trigger by counting wheel colliders named FL, FR, RR
 * and RL, each worth 0.25, and shows that share on a progress image. When all four are inside,
 * Update hides the controls, shows the first child of the UI-tagged object, unlocks the next level
 * and requests an ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ParkingLot : MonoBehaviour {

    public GameObject controls;
    float parkedShare;
    public bool stay;
    public bool exit;

    public Image progress;
    public GameObject FullImage;



    private ADManager admanager;

    void Start ()

    {

        admanager = FindObjectOfType<ADManager>();


	
	}

    void Update()
    {
        progress.fillAmount = parkedShare;
        

       
            // Sums of 0.25 are exact in binary floating point, so comparing directly with 0 and 1
            // works.
            if (parkedShare==0)
            {
            FullImage.SetActive(false);
            }
            else if (parkedShare > 0)
            {
            FullImage.SetActive(true);
            }
        

        if (progress.fillAmount == 1)
        {
            controls.SetActive(false);
            FullImage.SetActive(false);

            GameObject.FindGameObjectWithTag("UI").transform.GetChild(0).gameObject.SetActive(true);
            // Level holds the current level number as text; for example, "3" unlocks Level4, which
            // MenuManager.Locker reads as non-empty.
            PlayerPrefs.SetString("Level"+( int.Parse(PlayerPrefs.GetString("Level"))+1), "unlocked");
            TimeController.parktest = true;

            // Resetting the share empties the bar on the next Update, so this block runs once per
            // fill.
            parkedShare = 0;
            print("hello");
            admanager.GameplayAd();
        }
    }

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.name == "FL")
        {
            parkedShare = parkedShare + 0.25f;

        }
        if (col.gameObject.name == "FR")
        {
            parkedShare = parkedShare + 0.25f;

        }
        if (col.gameObject.name == "RR")
        {
            parkedShare = parkedShare + 0.25f;


        }
        if (col.gameObject.name == "RL")
        {
            parkedShare = parkedShare + 0.25f;

        }
    }



    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name == "FL")
        {
            parkedShare = parkedShare - 0.25f;
        }
        if (col.gameObject.name == "FR")
        {
            parkedShare = parkedShare - 0.25f;

        }
        if (col.gameObject.name == "RR")
        {
            parkedShare = parkedShare - 0.25f;


        }
        if (col.gameObject.name == "RL")
        {
            parkedShare = parkedShare - 0.25f;
        }
    }
}
