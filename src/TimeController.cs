using UnityEngine;

public class TimeController : MonoBehaviour {

	// Set by ParkingLot when the car is parked.
	public static bool parktest;
	// Set by levelcontroller when the level fails.
	public static bool isTimeOver;
}
