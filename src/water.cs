using UnityEngine;

/// <summary>
/// On water: drinkWater tells each frame whether the player is within 5 units.
/// </summary>
public class water : MonoBehaviour {

	public static bool drinkWater;

	void Update () {
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		drinkWater = player != null && Vector3.Distance (transform.position, player.transform.position) <= 5;
	}
}
