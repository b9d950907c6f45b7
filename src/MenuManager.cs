/*
 * Runs the main menu. Start restores audio, the chosen car and lock states from PlayerPrefs;
 * buttons then call Next and Previous to cycle cars, SaveSelectedVehicleAndAds to select or unlock
 * one, and SaveSelectedLevel to pick a level. Unlocks are stored as non-empty PlayerPrefs strings
 * under keys such as Vehicle1 or Level2, and CarsLocker and Locker read them back to set the lock
 * icon and the buttons. The Select button's label also serves as the lock state that
 * SaveSelectedVehicleAndAds tests.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class MenuManager : MonoBehaviour {
    
    
    [Header("Menu GameObjects")]
    [Space(10)]
    public GameObject CarsSelection;
    public GameObject LevelSelection;    
    public GameObject ModeSelection;

    [Header("Hello There !! ")]
    [Space(10)]
    public GameObject Ad;
    /// <summary>
    /// Static, so it outlives this scene; Start clears it and Trial sets it before loading scene 1.
    /// </summary>
    public static bool Trialbool;

    [Header("Car Selection GameObjects")]
    [Space(10)]
    [SerializeField] private int CurrentActiveCarIndex;
    public GameObject LockIcon;
    public GameObject SelectButton;
    public GameObject[] AdsResult;
    public GameObject[] Cars;
    public Sprite Selectb;
    public Sprite wachadd;


    private ADManager admanager;



    [Header("Level Selection GameObjects")]
    [Space(10)]
    public GameObject[] Levels;

    public GameObject[] LockedLevels;


    [Header("LoadingScreen")]
    [Space(10)]
    public GameObject LoadingScreen;
    void Start () {

        admanager = FindObjectOfType<ADManager>();

        Trialbool = false;
        // An empty Start key marks a first launch, so audio defaults to on.
        if (PlayerPrefs.GetString("Start") == string.Empty)
        {
            PlayerPrefs.SetString("Audio", "On");
            PlayerPrefs.SetString("Start", "On");
        }
        
        
            if (PlayerPrefs.GetString("Audio") != "On")
            {
                GetComponent<AudioSource>().mute=true;
            }
            else
            {
                GetComponent<AudioSource>().mute = false;

            }
        

        // Restores normal time, since the time scale carries over between scene loads.
        Time.timeScale = 1f;
         
        // GetInt returns 0 when the key is absent, so a fresh install shows the first car; a saved
        // index must stay below Cars.Length.
        CurrentActiveCarIndex =PlayerPrefs.GetInt("SelectedVehicle");
        Cars[CurrentActiveCarIndex].SetActive(true);
        Locker ();
        CarsLocker ();
    }

    void Update () {
        if (CarsSelection.activeInHierarchy)
        {
            // Hides Next at the last car and Previous at the first, so with 4 cars, index 3 shows
            // only Previous.
            if (CurrentActiveCarIndex >= Cars.Length - 1) {
                CarsSelection.transform.Find("Next").gameObject.SetActive(false);
            } else {
                CarsSelection.transform.Find("Next").gameObject.SetActive(true);
            }
            if (CurrentActiveCarIndex <= 0)
            {

                CarsSelection.transform.Find("Previous").gameObject.SetActive(false);
            }
            else
            {

                CarsSelection.transform.Find("Previous").gameObject.SetActive(true);
            }

        }
    }
    void HideInactiveCarsAndShowActiveOnly () {
        
        for (int i = 0; i < Cars.Length; i++) {
            if (i != CurrentActiveCarIndex) {
                Cars[i].SetActive (false);
            }
        }
        Cars[CurrentActiveCarIndex].SetActive (true);
    }

    void CarsLocker(){

        // Car 0 needs no unlock and always reads Select.
        if (CurrentActiveCarIndex == 0) {
            SelectButton.transform.Find("Text").GetComponent<Text>().text = "Select";
            SelectButton.GetComponent <Image>().sprite = Selectb;
            LockIcon.SetActive(false);

        }

        // For any car i above 0, an empty Vehicle+i key means locked and any stored text means
        // unlocked.
        for (int i = 1; i < Cars.Length; i++) {
            if (CurrentActiveCarIndex == i && PlayerPrefs.GetString("Vehicle" + i) == string.Empty) {
                SelectButton.transform.Find("Text").GetComponent<Text>().text = "Watch Ad To Unlock";
                SelectButton.GetComponent<Image>().sprite = wachadd;

                LockIcon.SetActive(true);
            }
        }
        for (int i = 1; i < Cars.Length; i++) {
            if (CurrentActiveCarIndex == i && PlayerPrefs.GetString("Vehicle" + i) != string.Empty) {
                SelectButton.transform.Find("Text").GetComponent<Text>().text = "Select";
                SelectButton.GetComponent<Image>().sprite = Selectb;
               
                LockIcon.SetActive(false);
            }
        }


    }

    public void Next () {
        // Keeps the index between 0 and Cars.Length - 1, then refreshes the button and the shown
        // car.
        if (CurrentActiveCarIndex < Cars.Length - 1) {
            CurrentActiveCarIndex++;
      }
        CarsLocker ();
        HideInactiveCarsAndShowActiveOnly ();
    }

    public void Previous () {
        if (CurrentActiveCarIndex > 0) {
            CurrentActiveCarIndex--;
      } 
        CarsLocker ();
        HideInactiveCarsAndShowActiveOnly ();
    }

    void Locker () {
        for (int i = 0; i < Levels.Length; i++) {
            // Levels[i] uses the key Level(i+2), so Levels[0] opens with Level2; LockedLevels
            // needs at least as many entries as Levels.
            if (PlayerPrefs.GetString ("Level" + (i+2)) == string.Empty) {
                LockedLevels[i].SetActive (true);
                Levels[i].SetActive (false);

            }
            if (PlayerPrefs.GetString ("Level" + (i + 2)) != string.Empty)
            {
                LockedLevels[i].SetActive (false);
                Levels[i].SetActive (true);

                
            }
        }
    }

    public void SaveSelectedVehicleAndAds () {

        // A Select label means the car is unlocked, so the index is saved and the menu moves on to
        // mode selection.
        if (SelectButton.transform.Find("Text").GetComponent<Text>().text == "Select")
        {
            PlayerPrefs.SetInt("SelectedVehicle", CurrentActiveCarIndex);
            CarsSelection.SetActive (false);
            ModeSelection.SetActive (true);
            print("hello");
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // When offline, turning AdsResult[0] off and on fires its OnEnable again even if it is
            // already showing.
            AdsResult[0].SetActive(false);
            AdsResult[0].SetActive(true);


        }

        else
        {
            // The car is marked unlocked right after the ad is requested, and CarsLocker then
            // switches the button to Select.
            admanager.GameplayAd();

            PlayerPrefs.SetString("Vehicle" + CurrentActiveCarIndex, "Unlocked");
            AdsResult[2].SetActive(false);
            AdsResult[2].SetActive(true);
            CarsLocker();
        }

        
    }

    public void SaveSelectedLevel () {
        // The clicked button's name becomes the Level value, which ParkingLot later parses as an
        // integer, so level buttons must be named by number.
        PlayerPrefs.SetString ("Level", EventSystem.current.currentSelectedGameObject.name);
        LevelSelection.SetActive (false);
        LoadingScreen.SetActive (true);


    }

    public void Backad()
    {
        admanager.ShowInterstitial();
    }

    public void privacy()
    {
        Application.OpenURL("https://privacy.example/");
    }

    /// <summary>
    /// Started by Trial; waits six seconds, then loads scene 1.
    /// </summary>
    IEnumerator loadwait()
    {
        print("hello444");
        yield return new WaitForSeconds(6);
        print("hello333");
        SceneManager.LoadScene(1);


    }

    public void Quitad()
    {
        admanager.GameplayAd();







    }
   
   
    public void Exit()
    {
        
        Application.Quit();
    }

    public void no()
    {
        print("no");

    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.exampleapps.Multistory.Car.Crazy.Parking.Smart.Car.Parking");
    }

    public void more()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleDeveloper");
    }

    public void Trial()
    {
            Trialbool = true;
            StartCoroutine(loadwait());
      
    }

}
