/*
 * Hides the object tagged things at start, then shows it and enables the startanim animator when a
 * collider tagged body enters this trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class levecontrol : MonoBehaviour {

	// Use this for initialization
	public GameObject things;



    public Animator startanim;
    public GameObject AiCars;
	void Start () {
		// FindWithTag skips inactive objects, so the reference must be taken before the object is
		// hidden here.
		things = GameObject.FindWithTag ("things");
		things.SetActive (false);
        
        startanim = GameObject.FindWithTag("startanim").GetComponent<Animator>();



        



    }
	
	// Update is called once per frame
	void Update () {
		

    }	


	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "body") {
			things.SetActive (true);
            startanim.enabled= true;
            StartCoroutine(wait());



        }	
	}

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);

        
    }

}
