using UnityEngine;

public class GameManager : MonoBehaviour {

	// On while the level's rain is on; TireShop turns the rain back on after the tire change only then.
	public static bool env;
}
