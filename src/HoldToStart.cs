/*
 * Runs the hold-to-start screen. Start reads PlayerPrefs flags and may skip straight to the
 * loading screen. Down, called from a UI press, starts drainFill, which fades the group and
 * empties the image, then opens the loading screen and banners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class HoldToStart : MonoBehaviour
{

    public Image img;
    public bool Pressed;

    public CanvasGroup start;
    public GameObject LoadingScreen;

    /// <summary>
    /// Used by drainFill as both the alpha and the fill value; Start resets it to 1.
    /// </summary>
    public float i=1;
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetString("Loader") =="no")
        {
            PlayerPrefs.SetString("Hold", "Yes");
            PlayerPrefs.SetString("Loader", "Yes");
            PlayerPrefs.SetInt("SelectedVehicle", 0);
        }
        if (PlayerPrefs.GetString("Hold") == "no")
        {
            LoadingScreen.SetActive(true);
            PlayerPrefs.SetString("Hold", "Yes");
            this.gameObject.SetActive(false);
           

        }
    i =1;
        Pressed = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

   
    IEnumerator drainFill()
    {
        while (img.fillAmount > 0)
        {
            // Each step removes 0.02 about every 0.01 seconds, so a full image empties in about 50
            // steps; fillAmount is clamped to 0 through 1, which ends the loop.
            i -= 0.02f;
            start.alpha = i;
            img.fillAmount = i;
            

                yield return new WaitForSeconds(0.01f);

            
        }

        LoadingScreen.SetActive(true);
        gameObject.SetActive(false);
        ADManager.ShowBannerBottom_Right();
        ADManager.ShowBannerLarge_Left();

    }

    
    public void Down()
    {
        StartCoroutine(drainFill());
    }

    public void UP()
    {
       

    }

   

}
