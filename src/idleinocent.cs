/*
 * Each frame it looks up the player and every "attack" object, then acts on its own distance to
 * the player. Beyond 20 units it cross-fades anim, turns off the enemy's AIsetC and PatrollingAiC,
 * and silences its own audio. Within 20 units those components are turned back on. Below 18 units
 * it plays attackSound1 once, and soundplay governs when it may play again.
 */
using UnityEngine;
using System.Collections;

public class idleinocent : MonoBehaviour {
    public AnimationClip anim;
    GameObject player;
	GameObject mate;
	public GameObject enemy;
	public GameObject[] enemies;
    float dist;
    float dist1;
    AudioClip attackSound;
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
		// These lookups run every frame, so tagged objects that appear or vanish are picked up on
		// the next frame.
		player = GameObject.FindGameObjectWithTag ("Player");
		mate = GameObject.FindGameObjectWithTag ("Ally");
		enemies = GameObject.FindGameObjectsWithTag ("attack");
        if (player != null) {
            dist = Vector3.Distance(transform.position, player.transform.position);
            if (dist > 20F) {
			
                GetComponent<Animation>().CrossFade(anim.name);
                if (enemy.GetComponent<AIsetC> ()) {
					enemy.GetComponent<AIsetC> ().enabled = false;
				}
				if (enemy.GetComponent<PatrollingAiC> ()) {
					enemy.GetComponent<PatrollingAiC> ().enabled = false;
				}

				GetComponent<AudioSource>().clip =null;
				GetComponent<AudioSource> ().Stop ();
				if (y == 0) {
					y = 1;
				}

				// Cancelling soundplay and zeroing soundStarted together means a pending timer
				// cannot stop audio later, and the next approach can play at once.
				StopAllCoroutines ();
				i = 0;
				soundStarted = 0;
				z = 0;
				} else {
				// Between 18 and 20 units the audio is left as it is. For example, at 19 the AI
				// stays enabled and nothing starts or stops.
				if (dist < 18f) {
					y = 0;
					if (z == 0) {
						z = 1;
					}
					for (int a = 0 ; a < (enemies.Length) ; a++) {
							// Starts only if some "attack" object has no clip; soundStarted allows one
							// start per cycle.
							if (enemies[a].GetComponent<AudioSource> ().clip == null && soundStarted ==0) {
							StartCoroutine(soundplay());
							GetComponent<AudioSource> ().clip = attackSound1;
							GetComponent<AudioSource> ().Play ();
							soundStarted = 1;
						}
					}
				}
                if (enemy.GetComponent<AIsetC>()) {
                    enemy.GetComponent<AIsetC>().enabled = true;
                }
                if (enemy.GetComponent<PatrollingAiC>()) {
                    enemy.GetComponent<PatrollingAiC>().enabled = true;
                }
            }
        }
	}
	/// <summary>
	/// The first start of attackSound1 sets this timeline: audio stops after 2 s and soundStarted
	/// clears 7 s later. A repeat therefore waits at least 9 s.
	/// </summary>
	IEnumerator soundplay(){
		yield return new WaitForSeconds(2);
		GetComponent<AudioSource> ().Stop ();
		yield return new WaitForSeconds(7);
		soundStarted = 0;
	}
}
