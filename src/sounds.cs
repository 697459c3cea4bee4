/*
 * Each frame it finds the player and the "attack" objects. Beyond 20 units it clears and stops its
 * own audio and cancels soundplay. Below 18 units it plays attackSound1 once, when some "attack"
 * object's AudioSource has no clip.
 */
using UnityEngine;
using System.Collections;

public class sounds : MonoBehaviour {
	GameObject player;
	public GameObject[] enemies;
	float dist;
	public AudioClip attackSound1;
	public static bool soundstop;
	public static bool sound = false;
	private int i;
	private int soundStarted;
	private int z;
	private int y;
	void Start() {

	}
	void Update() {
		player = GameObject.FindGameObjectWithTag ("Player");
		enemies = GameObject.FindGameObjectsWithTag ("attack");
		if (player != null) {
			dist = Vector3.Distance(transform.position, player.transform.position);
			if (dist > 20F) {
				GetComponent<AudioSource>().clip = null;
				GetComponent<AudioSource> ().Stop ();

				if (y == 0) {
					y = 1;
				}
				StopAllCoroutines ();
				i = 0;
				// Clearing soundStarted lets the sound start at once when the player returns.
				soundStarted = 0;
				z = 0;
			} else if (dist < 18f) {
				y = 0;
				if (z == 0) {
					z = 1;
				}
				// Every object tagged "attack" needs an AudioSource for this check. The
				// soundStarted test stops a second match from starting audio again in the same
				// pass.
				for (int a = 0 ; a < enemies.Length ; a++) {
					if (enemies[a].GetComponent<AudioSource> ().clip == null && soundStarted ==0) {
						StartCoroutine(soundplay());
						GetComponent<AudioSource> ().clip = attackSound1;
						GetComponent<AudioSource> ().Play ();
						soundStarted = 1;
					}
				}
			}

		}
	}
	/// <summary>
	/// Stops after 2 s; soundStarted clears 7 s later.
	/// </summary>
	IEnumerator soundplay(){
		yield return new WaitForSeconds(2);
		GetComponent<AudioSource> ().Stop ();
		yield return new WaitForSeconds(7);
		soundStarted = 0;
	}
}
