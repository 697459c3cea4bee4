/*
 * Runs one level of the hunting scene: it picks which enemies are active, tracks level progress in
 * a fill image, and shows the success, fail and pause screens. Level number, total score, restart
 * flag and chosen texture all live in PlayerPrefs and are reread every frame, so the character
 * screen and other scripts steer this one through those keys. Other code signals kills and the
 * player's death through the static Isdead and playerdead flags, which Update consumes and clears.
 * A full progress bar starts successwait, and CompleteMission then raises the stored level and
 * reloads the scene, where Start and the enemy setup run again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class gameplay : MonoBehaviour {

	public int Currentlevel =1;
	public int startlevel = 1;

	public static bool playerdead;
	public float myTimer;
	public int EnemyLeft;
	public GameObject Success;
	public GameObject fail;
	public static bool Isdead = false;


	public GameObject pause;
	public Image lvlimg;
	public Text lvltxt;
	public GameObject AllCanvases;
	public int TotalScore ;
	public GameObject cfpp;
	public Text totalScoreScene;
	public static bool pickFox;
	public static bool pickGazelle;
	private GameObject mainModel;


	public GameObject[] Enemy;
	public GameObject Leaves;
	public GameObject Map;
	public GameObject HealthTimerCanvas;
	public Renderer[] SnakeForText;
	public Texture2D[] texture;

	private indexinfo indexscript;

	public GameObject SceneCam;

	public Transform[] Snake; 
	int setTexture;
	float dist;

	bool skybox = true;

	public static bool find;
	public static int restart;
	int enemiesSet = 0, j=0 , m = 0;
	public static bool leaf;
	public ads ads;

	float sec =0;

	private Color col;
	private int sky;
	private int time;
	private float x;
	private float y;
	private float z;


	// Use this for initialization
	void Start () {
		ads = FindObjectOfType(typeof(ads)) as ads;

		col = new Color();

		// successwait and exit set the time scale to 0 and that value outlives a scene reload, so
		// each load restores it here.
		Time.timeScale = 1;
	



		 

		ads.showChartboost();


		
		// All enemies start hidden, and Update turns on only the group for the stored level.
		for(int a =0; a < Enemy.Length; a++){
			Enemy[a].SetActive(false);
		}
			
		Map.SetActive (true);

		SceneCam.SetActive (true);

		TotalScore = PlayerPrefs.GetInt ("Totalscore");
		totalScoreScene.text = TotalScore.ToString();

		Success.SetActive (false);
		fail.SetActive (false);
		pause.SetActive(false);

		startlevel = PlayerPrefs.GetInt ("StartLevel");
		Currentlevel = PlayerPrefs.GetInt ("Level");

		
		
		// StartLevel is 0 when it was never saved, so the first session forces Level to 1 and
		// marks StartLevel as 2; later sessions keep whatever Level was stored.
		if (startlevel < 2) {
			
			Currentlevel = PlayerPrefs.GetInt("Level");
			PlayerPrefs.SetInt("Level",1);
			Currentlevel = PlayerPrefs.GetInt("Level");
			PlayerPrefs.SetInt("StartLevel",2);
		} else if (startlevel == 2) {
			
			Currentlevel = PlayerPrefs.GetInt("Level");
			Debug.Log(Currentlevel);
			PlayerPrefs.SetInt("Level", Currentlevel);
			Currentlevel = PlayerPrefs.GetInt("Level");
		}

	}
	
	// Update is called once per frame
	void Update () {
        sec += Time.deltaTime;
        
        Currentlevel = PlayerPrefs.GetInt("Level");
		restart = PlayerPrefs.GetInt ("Restart");
		TotalScore = PlayerPrefs.GetInt ("Totalscore");
		totalScoreScene.text =TotalScore.ToString();
		setTexture = PlayerPrefs.GetInt("setTexture");

		// setTexture is the character index saved by inappurchase.playscene, so texture must have
		// an entry for every selectable character.
		for(int b =0;  b < SnakeForText.Length; b++){
			SnakeForText[b].material.mainTexture = texture[setTexture];
		}


		// enemiesSet limits enemy activation to once per scene load. Every index listed must exist
		// in Enemy, so level 1 needs at least 22 entries.
		if(Currentlevel == 1 && enemiesSet == 0){

			int[] enemyNo = new int[]{2,3,4,5,8,9,21};
			for (int k = 0;k < enemyNo.Length; k++){

				Enemy[enemyNo[k]].SetActive(true);
			}


			enemiesSet = 1;
		}

		if (Currentlevel == 2 && enemiesSet == 0) {

			int[] enemyNo = new int[]{13,14,15,16};
			for (int k = 0;k < enemyNo.Length; k++){
				
				Enemy[enemyNo[k]].SetActive(true);
			}
			enemiesSet = 1;
		}
		if (Currentlevel == 3 && enemiesSet == 0) {

			int[] enemyNo = new int[]{0,1,6,7,10,11,12};
			for (int k = 0;k < enemyNo.Length; k++){
				
				Enemy[enemyNo[k]].SetActive(true);
			}
			enemiesSet = 1;
		}
		if (Currentlevel == 4 && enemiesSet == 0) {

			int[] enemyNo = new int[]{15,16,17,18,19,20};
			for (int k = 0;k < enemyNo.Length; k++){
				
				Enemy[enemyNo[k]].SetActive(true);
			}
			enemiesSet = 1;
		}
		if (Currentlevel == 5 && enemiesSet == 0) {

			int[] enemyNo = new int[]{6,7,10,11,12};
			for (int k = 0;k < enemyNo.Length; k++){
				
				Enemy[enemyNo[k]].SetActive(true);
			}
			enemiesSet = 1;
		}
		// Levels 6 and 7 turn on every enemy from index 10 or 5 up to the end of the array, and
		// levels 8 to 10 turn on all of them; any other level activates none.
		if (Currentlevel == 6 && enemiesSet == 0) {

			for (int k = 10;k < Enemy.Length; k++){
				
				Enemy[k].SetActive(true);
			}
			enemiesSet = 1;
		}
		if (Currentlevel == 7 && enemiesSet == 0) {

			for (int k = 5;k < Enemy.Length; k++){
				
				Enemy[k].SetActive(true);
			}
			enemiesSet = 1;
		}
		if (Currentlevel == 8 && enemiesSet == 0) {

			for (int k = 0;k < Enemy.Length; k++){
				
				Enemy[k].SetActive(true);
			}
			enemiesSet = 1;
		}
		if (Currentlevel == 9 && enemiesSet == 0) {

			for (int k = 0;k < Enemy.Length; k++){
				
				Enemy[k].SetActive(true);
			}
			enemiesSet = 1;
		}
		if (Currentlevel == 10 && enemiesSet == 0) {

			for (int k = 0;k < Enemy.Length; k++){
				
				Enemy[k].SetActive(true);
			}
			enemiesSet = 1;
		}
		// Each consumed Isdead adds the level's share to the bar and 300 to the stored score. On
		// level 2 each kill adds 0.5, so the text reads "50%" after one kill and the bar reaches 1
		// after two.
		if (Isdead) {

			if (Currentlevel ==1) {

				lvlimg.fillAmount += 0.8f;
				lvltxt.text = ((lvlimg.fillAmount)*100).ToString() + "%";
			} else if (Currentlevel ==2) {

				lvlimg.fillAmount += 0.5f;
				lvltxt.text = ((lvlimg.fillAmount)*100).ToString() + "%";
			}
			else if (Currentlevel ==3) {

				lvlimg.fillAmount += 0.3f;
				lvltxt.text = ((lvlimg.fillAmount)*100).ToString() + "%";
			}
			else if (Currentlevel ==4) {

				lvlimg.fillAmount += 0.3f;
				lvltxt.text = ((lvlimg.fillAmount)*100).ToString() + "%";
			}
			else if (Currentlevel ==5) {

				lvlimg.fillAmount += 0.3f;
				lvltxt.text = ((lvlimg.fillAmount)*100).ToString() + "%";
			}
			else if (Currentlevel ==6) {

				lvlimg.fillAmount += 0.3f;
				lvltxt.text = ((lvlimg.fillAmount)*100).ToString() + "%";
			}
			else if (Currentlevel ==7) {

				lvlimg.fillAmount += 0.2f;
				lvltxt.text = ((lvlimg.fillAmount)*100).ToString() + "%";
			}
			else if (Currentlevel ==8) {

				lvlimg.fillAmount += 0.3f;
				lvltxt.text = ((lvlimg.fillAmount)*100).ToString() + "%";
			}
			else if (Currentlevel ==9) {

				lvlimg.fillAmount += 0.2f;
				lvltxt.text = ((lvlimg.fillAmount)*100).ToString() + "%";
			}
			else if (Currentlevel ==10) {

				lvlimg.fillAmount += 0.1f;
				lvltxt.text = ((lvlimg.fillAmount)*100).ToString() + "%";
			}

			PlayerPrefs.SetInt ("Totalscore", PlayerPrefs.GetInt ("Totalscore") + 300);
			TotalScore = PlayerPrefs.GetInt ("Totalscore");
			totalScoreScene.text = TotalScore.ToString();
			
			Isdead =false;
		}

		if (playerdead == true) {
			StartCoroutine("failwind");
			playerdead = false;

		}
		// Success follows from the bar reaching 1; successwait waits 3 seconds of scaled time
		// before showing the panel and freezing time.
		if(lvlimg.fillAmount >= 1) {

				StartCoroutine("successwait");
		}



	}

    public void rateWindow() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Dalbero.Wild.Dragon.Animals.Hunter&hl=en");
    }


    /// <summary>
    /// The Level key is read, raised by one and saved before the reload, so the new scene instance
    /// starts on the next level; for example, Level 3 becomes 4 and Update then activates the level
    /// 4 group.
    /// </summary>
    public void CompleteMission () {


		Currentlevel= PlayerPrefs.GetInt ("Level");
        ads.unityAdsWithAdmob();
        
        Currentlevel++;
		PlayerPrefs.SetInt ("Level",Currentlevel);

		Currentlevel= PlayerPrefs.GetInt ("Level");
		Success.SetActive (false);

		SceneManager.LoadScene (Application.loadedLevel);
		find = false;

		enemiesSet = 0;
		j = 0;
		m = 0;



	}

	IEnumerator successwait() {

		yield return new WaitForSeconds(3);
		// Adds 300 to the stored score on top of the 300 that each kill already added.
		TotalScore = PlayerPrefs.GetInt ("Totalscore");
		PlayerPrefs.SetInt ("Totalscore",TotalScore+300);
		Success.SetActive (true);
		Map.SetActive (false);
		cfpp.SetActive(false);
		AllCanvases.SetActive (false);

		Time.timeScale =0;
	}
	
	
	/// <summary>
	/// Runs 2 seconds after playerdead is seen; unlike successwait, it leaves time running.
	/// </summary>
	IEnumerator failwind() {
		yield return new WaitForSeconds(2);
		fail.SetActive (true);
		Map.SetActive (false);
		cfpp.SetActive(false);
		AllCanvases.SetActive (false);
		
	}

	/// <summary>
	/// leaf stays true for 40 seconds from the moment Leaves is shown.
	/// </summary>
	IEnumerator Activeleaves() {
		leaf = true;
		Leaves.SetActive (true);
		yield return new WaitForSeconds(40);
		leaf = false;

	}

	IEnumerator infogame() {
		yield return new WaitForSeconds(3);
	}
	


	/// <summary>
	/// Opens the pause screen: it hides the play canvases and the map, disables the HealthBarC on
	/// Snake[0] and stops time, and Resume undoes each of these steps.
	/// </summary>
	public void exit () {

		TotalScore = PlayerPrefs.GetInt ("Totalscore");
		pause.SetActive (true);
		cfpp.SetActive(false);
		AllCanvases.SetActive (false);
		Snake [0].GetComponent<HealthBarC>().enabled = false;
		Map.SetActive (false);

		Time.timeScale = 0;

	}
	
	
	public void Resume () {

		ads.ShowStartappInterst();
		Time.timeScale = 1;

		pause.SetActive (false);
		cfpp.SetActive(true);
		AllCanvases.SetActive (true);
		Snake [0].GetComponent<HealthBarC>().enabled = true;
    
		Map.SetActive (true);

	}

	/// <summary>
	/// Sets the Restart key to 1, which the reloaded scene's Update copies into the static restart,
	/// then loads build index 3.
	/// </summary>
	public void Restart () {
        ads.showApplovinAd();
		Currentlevel = PlayerPrefs.GetInt("Level");
		PlayerPrefs.SetInt ("Restart", 1);
		SceneManager.LoadScene (3);
	}

    

    public void mainmenu () {
                
        SceneManager.LoadScene(0);
        ads.ShowInterstitial();
	}

}
