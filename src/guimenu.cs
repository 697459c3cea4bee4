/*
 * Handles the main menu buttons: starting play, toggling all game audio, opening store pages and a
 * quit confirmation. While the quit panel is shown, ExitGame disables the menu's buttons, and
 * NoPress or ok turns them back on; YesPress quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class guimenu : MonoBehaviour {



	public GameObject Mainmenu;
	public GameObject quitMenu;
	public Button play;
	public Button more;
	public Button rate;
	public Button volumeBtn;
	public Button exit;
	public GameObject rateUs;

	public ads adsObj;




	void Start () {
		adsObj = FindObjectOfType(typeof(ads)) as ads;
		// Time scale may still be 0 from a paused or finished level, so the menu restores it.
		Time.timeScale = 1;
		play = play.GetComponent<Button> ();
		more = more.GetComponent<Button> ();
		rate = rate.GetComponent<Button> ();

		exit = exit.GetComponent<Button> ();
		quitMenu.SetActive (false);

		rateUs.SetActive (false);
		volumeBtn = volumeBtn.GetComponent<Button> ();
	}


	public	void PlayGame () {

		SceneManager.LoadScene ("inap");
        adsObj.ShowRewardedAd();

    }
	
	// Update is called once per frame
	void Update () {

	

	}

	public void triggerAudio(){

		// AudioListener.volume is global, so this mutes or unmutes every sound; the button sprite,
		// "on" or "off", is loaded by name from a Resources folder.
		if(AudioListener.volume >0)
		{
			AudioListener.volume = 0;
			volumeBtn.GetComponent<Image>().sprite = Resources.Load <Sprite>("off");

		}
		else
		{
			AudioListener.volume = 1;
			volumeBtn.GetComponent<Image>().sprite = Resources.Load <Sprite>("on");

		}

	}
	
	public void ExitGame () {

        adsObj.showApplovinAd();
		Mainmenu.SetActive(false);
		quitMenu.SetActive(true);
		play.enabled = false;
		rate.enabled = false;
		more.enabled = false;
		exit.enabled = false;
		volumeBtn.enabled = false;

	}

	public void NoPress(){
        adsObj.showApplovinAd();
        quitMenu.SetActive (false);
		Mainmenu.SetActive (true);
		play.enabled = true;
		rate.enabled = true;
		more.enabled = true;
		volumeBtn.enabled = true;
		exit.enabled = true;
	}

	public void YesPress(){
		Application.Quit ();
	}

	public void rateWindow() {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.Dalbero.Wild.Dragon.Animals.Hunter&hl=en");

	}



	public void moreApps() {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=CyraVo");
	}

	/// <summary>
	/// Shows the quit panel in place of both the rating prompt and the main menu.
	/// </summary>
	public void noRate() {

		Mainmenu.SetActive (false);
		rateUs.SetActive (false);
		quitMenu.SetActive (true);
	}

	public void rateNow() {

		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.Dalbero.Wild.Dragon.Animals.Hunter&hl=en");

	}
	/// <summary>
	/// Re-enables the menu buttons without changing which panels are active.
	/// </summary>
	public void ok() {
		play.enabled = true;
		rate.enabled = true;
		more.enabled = true;
		volumeBtn.enabled = true;
		exit.enabled = true;
	}

}
