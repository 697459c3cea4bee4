using UnityEngine;

/// <summary>
/// On food: showeatbtn tells each frame whether the player is within 5 units, the reach eatgameplay
/// uses for a carcass.
/// </summary>
public class show_eatbtn : MonoBehaviour {

	public static bool showeatbtn;

	void Update () {
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		showeatbtn = player != null && Vector3.Distance (transform.position, player.transform.position) <= 5;
	}
}
