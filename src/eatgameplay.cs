/*
 * Runs the player's eating, drinking and picking of a dead animal tagged "ragdol". Each frame it
 * finds the player and the carcass by tag and shows the eat button within 5 units, or the pick
 * button on level 1 of scene selection "M2". It plays the Eating animation while eat.press holds.
 * When the static end flag is raised, it steps through eatStep: raise popshow, turn on the
 * carcass's gravity, heal the player and start ragdolDestroy, which removes the carcass after a
 * second and clears the flags. Pick.PickAnimal starts a separate one-shot removal that sets
 * deadEnemy.
 */
using UnityEngine;
using System.Collections;

public class eatgameplay : MonoBehaviour {

	private GameObject ragdol ;
	private GameObject player;

	public Animation anim;
	float dist;
	public GameObject eatbtn ;
	public GameObject pickbtn ;

	 public static bool deadEnemy;

	public eat eatscript;

	public static bool popshow;

	private int level;
	public AudioClip attackSound;
	private int pickStarted;
	private int eatStep;

	// Use this for initialization
	void Start () {

		// Time scale persists across scene loads, and gameplay sets it to 0 on pause and success,
		// so it is restored here.
		Time.timeScale = 1;
		deadEnemy = false;
		anim = this.GetComponent <Animation> ();
		eatscript=FindObjectOfType(typeof(eat)) as eat; 
    }
	
	// Update is called once per frame
	void Update () {
        
        level = PlayerPrefs.GetInt("Level1");
		ragdol = GameObject.FindGameObjectWithTag ("ragdol");
		player = GameObject.FindGameObjectWithTag ("Player");

		if (player != null) {

			if(show_eatbtn.showeatbtn) {

				eatbtn.SetActive(true);

			}else if(show_eatbtn.showeatbtn == false && ragdol == null) {


				eatbtn.SetActive(false);
			}




			if(ragdol != null) {
				 dist = Vector3.Distance (player.transform.position, ragdol.transform.position);
				if(dist <= 5 && level == 1 && PlayerPrefs.GetString("SceneSelection") == "M2") {
					pickbtn.SetActive(true);
				} else if (dist <= 5) {
					eatbtn.SetActive(true);
				} else {
					eatbtn.SetActive(false);
					pickbtn.SetActive(false);
				}
			} else {
				pickbtn.SetActive(false);
			}
		} else {
			eatbtn.SetActive(false);
			pickbtn.SetActive(false);
		}
        Screen.lockCursor = false;
        if (eat.press) {

			if(show_eatbtn.showeatbtn) {
				anim.Play("Eating");

			}

			if (ragdol != null && end == false) {

                anim.Play("Eating");
			} 

			if(end) {
				// eatStep raises popshow, then the heal and the carcass's removal, once per
				// eat; ragdolDestroy resets eatStep, end and eat.press after one second.
				if(eatStep ==0){
					popshow = true;
					eatStep=1;
				}

				eatbtn.SetActive(false);
				if(ragdol != null && eatStep == 1) {
					ragdol.GetComponent <Rigidbody>().useGravity = true;
					eatStep = 2;

					StartCoroutine(ragdolDestroy());



					// The check is made before adding, so 180 becomes 220 and health can end above
					// 200.
					if(player.GetComponent<StatusC>().health < 200) {

						player.GetComponent<StatusC>().health += 40;
                    }
				}
			}
		} else {

			this.transform.localRotation = Quaternion.Euler(0,0,0);
			
		}

		if (water.drinkWater) {
			anim.Play("Eating");
			// Mana grows per frame, not per second: at 60 frames a second it rises 3.6 per second,
			// and the <= check lets it pass 100 by up to 0.06.
			if(player.GetComponent<StatusC>().mana <= 100){
				player.GetComponent<StatusC>().mana += 0.06f;

			}
		}

		// pickStarted keeps the pick coroutine from starting again on later frames; this class never
		// resets it.
		if (Pick.PickAnimal && pickStarted == 0) {
			anim.Play("Eating");
			StartCoroutine(ragdolPickDestroy());
			pickStarted = 1;
		}



		}




	 IEnumerator ragdolDestroy() {
		

		yield return new WaitForSeconds(1);
		Destroy(ragdol);
		end = false;
		eat.press = false;
		eatStep = 0;
	}
	IEnumerator ragdolPickDestroy() {
		

		yield return new WaitForSeconds(1);
		Destroy(ragdol);
		deadEnemy = true;
	}




	public static bool end = false;
}
