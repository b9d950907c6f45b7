/*
 * Sits on the car and runs a scripted tire change. Touching the TirePoint object stops the car,
 * disables controls, snaps it to CarPos and enables the stand and changer animators. TireChange
 * then steps the animators through a 26-second timeline of 5, 7, 9 and 5 second waits, swapping
 * the visible tire objects. Afterwards it restores controls, shows the go-park prompt for 3
 * seconds and brings rain back if GameManager.env is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
public class TireShop : MonoBehaviour {

	// Use this for initialization
	public GameObject dummies;
	public GameObject tirepoint;
	public GameObject stand;
	public GameObject changer;
	public GameObject changer1;
	public GameObject CarPos;
	public GameObject Tire1;
	public GameObject TireCar;
	public GameObject Tire2;
	public GameObject TireShop1;
	public GameObject rain;
	public GameObject Controls;
	public GameObject gopark;
	void Start () {

		Tire1.SetActive (false);
		Tire2.SetActive (false);
		TireShop1.SetActive (false);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Entering the TireRain trigger turns rain off until raincontinue brings it back.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.gameObject.name == "TireRain") {
			rain.SetActive (false);
		}
	}
	void OnCollisionEnter (Collision other){
		if (other.gameObject.name =="TirePoint") {
			// Velocity is zeroed before the transform is moved to CarPos, so the car does not
			// carry its motion into the shop.
			gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			Controls.SetActive (false);
			TireShop1.SetActive (true);
			StartCoroutine (position ());
			StartCoroutine (enableAnimators ());
			tirepoint.SetActive (false);
			StartCoroutine (TireChange ());
		}
	}
	IEnumerator TireChange(){
		yield return new WaitForSeconds (5f);
		Tire2.SetActive (true);
		Tire1.SetActive (true);
		TireCar.SetActive (false);
		// Both changers get the same flags in the order Changebool1, Changebool2, Changebool3,
		// each only after the previous wait.
		changer1.GetComponent<Animator> ().SetBool ("Changebool1", true);
		changer.GetComponent<Animator> ().SetBool ("Changebool1", true);

		yield return new WaitForSeconds (7f);
		changer.GetComponent<Animator> ().SetBool ("Changebool2", true);
		changer1.GetComponent<Animator> ().SetBool ("Changebool2", true);

		yield return new WaitForSeconds (9f);
		Tire1.SetActive (false);
		TireCar.SetActive (true);
		Tire2.SetActive (false);
		changer.GetComponent<Animator> ().SetBool ("Changebool3", true);
		changer1.GetComponent<Animator> ().SetBool ("Changebool3", true);
		yield return new WaitForSeconds (5f);
		stand.GetComponent<Animator> ().SetBool ("TireChange", true);
		TireShop1.SetActive (false);
		Controls.SetActive (true);
		StartCoroutine (GoPark ());
		StartCoroutine (raincontinue());
	}
	IEnumerator GoPark(){
		gopark.SetActive (true);
		yield return new WaitForSeconds (3f); 
		gopark.SetActive (false);
	}

	IEnumerator raincontinue(){
		yield return new WaitForSeconds (5f);
		// Rain comes back only when GameManager.env is true.
		if (GameManager.env) {
			rain.SetActive (true);
		}
	}
	IEnumerator position()
	{
		yield return new WaitForSeconds (0f);

		tirepoint.SetActive (false);
		transform.position = CarPos.transform.position;
		transform.rotation = CarPos.transform.rotation;
		dummies.SetActive (true);



	}
	IEnumerator enableAnimators(){
		yield return new WaitForSeconds (0f);
		stand.GetComponent<Animator> ().enabled = true;
		changer.GetComponent<Animator> ().enabled = true;
		changer1.GetComponent<Animator> ().enabled = true;


	}
}
