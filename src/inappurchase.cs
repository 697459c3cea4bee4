/*
 * Runs the character selection screen. index is static, so it survives scene loads; it picks the
 * shown character and its price from playerprices, and next and Bck step it with wrap-around.
 * Ownership is stored in PlayerPrefs under each character object's ToString() key, with 1 for
 * owned and 0 or missing for locked, and Update shows the buy or play button from it each frame.
 * Buying spends Totalscore when it covers the price, and otherwise a rewarded video worth 1000
 * points is offered. playscene saves index as setTexture for the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class inappurchase : MonoBehaviour {

    public GameObject buyy;
    public GameObject watchVideo;
    public GameObject buyPanel;
    public GameObject play;
    public GameObject[] player;
    public static int index;
    public GameObject[] other;
    bool playAnim;

    public Text scoretxt;
    public Text price;

    public string[] playerprices;

    public ads ad;

    int scorecount;

    public static int count = 0;
    public static int set;
    

    int prices;


    // Use this for initialization
    void Start () {
        
        buyy.SetActive(false);
        play.SetActive(true);
        ad = FindObjectOfType(typeof(ads)) as ads;

        scorecount = PlayerPrefs.GetInt("Totalscore");
        scoretxt.text = scorecount.ToString();
        count = 0;
        player[index].SetActive(true);
        price.text = playerprices[index];
        // The first character is marked owned on every Start, so at least one can be played.
        PlayerPrefs.SetInt(player[0].ToString(), 1);
    }

	// Update is called once per frame
	void Update () {
        scorecount = PlayerPrefs.GetInt("Totalscore");
        scoretxt.text = scorecount.ToString();
        

        // GetInt returns 0 for a key that was never saved, so characters not yet bought show as
        // locked.
        if (PlayerPrefs.GetInt(player[index].ToString()) == 0)
        {
            buyy.SetActive(true);
            play.SetActive(false);
            price.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt(player[index].ToString()) == 1)
        {
            buyy.SetActive(false);
            play.SetActive(true);
            price.gameObject.SetActive(false);
        }


        if (playAnim == true)
        {

            playAnim = false;
        }

 
        

	}


    //next button
    public void next()
    {

        // With 3 characters and index 2, next makes index 3, which fails the bound check and wraps
        // to 0, hiding the last character and showing the first.
        index++;
        playAnim = true;
        if (index < player.Length)
        {
            player[index].SetActive(true);
            player[index - 1].SetActive(false);
            if (index > 0)
            {
                price.text = "$:" + playerprices[index];
            }
            else
            {
                price.text = playerprices[index];
            }
        }
        else

        {
            index = 0;
            player[player.Length - 1].SetActive(false);
            player[index].SetActive(true);
            price.text = playerprices[index];
        }

    }

    //back button
    public void Bck()
    {
        // Going back from index 0 gives -1, which wraps to the last character and hides the first.
        index--;
        playAnim = true;
        if (index >= 0)
        {
            player[index].SetActive(true);
            player[index + 1].SetActive(false);
            price.text = playerprices[index];

        }
        else
        {
            index = player.Length - 1;
            player[0].SetActive(false);
            player[index].SetActive(true);
            price.text = playerprices[index];


        }
    }

    public void buy()
    {
        // Each playerprices entry must parse as an integer, or int.Parse throws. The other objects
        // stay hidden until buyCAr, NoCarBuy, watch or Nowatch shows them again.
        prices = int.Parse(playerprices[index]);
        if (prices <= scorecount)
        {
            buyPanel.SetActive(true);
        }
        else {

            watchVideo.SetActive(true);
        }
        for (int i = 0; i < other.Length; i++)
        {
            other[i].SetActive(false);
        }
    }

    public void buyCAr()
    {
        prices = int.Parse(playerprices[index]);
        PlayerPrefs.SetInt(player[index].ToString(), 1);
        buyPanel.SetActive(false);
        // scorecount is the total read in Update, so a score of 1500 and a price of 1000 leave
        // 500.
        PlayerPrefs.SetInt("Totalscore", (scorecount - prices));
        for (int i = 0; i < other.Length; i++)
        {
            other[i].SetActive(true);
        }
    }

    public void NoCarBuy()
    {
        buyPanel.SetActive(false);
        for (int i = 0; i < other.Length; i++)
        {
            other[i].SetActive(true);
        }
    }

    public void watch() {
        ShowRewardedAd();
        watchVideo.SetActive(false);
        for (int i = 0; i < other.Length; i++)
        {
            other[i].SetActive(true);
        }
    }

    public void Nowatch() {
        watchVideo.SetActive(false);
        for (int i = 0; i < other.Length; i++)
        {
            other[i].SetActive(true);
        }
        ad.ShowInterstitial();
    }

	//Play
	public void playscene(){
        PlayerPrefs.SetInt("setTexture", index);
        SceneManager.LoadScene(2);
        ad.ShowStartappSplash();
    }

    //Below code is for unityads.
    public void ShowRewardedAd()
    {
        // Returns without showing anything if the Unity Ads "rewardedVideo" placement is not
        // ready, so no reward is given.
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log(string.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
            return;
        }

        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Only a finished video adds 1000 to the score read in Update; skipped or failed
                // views add nothing.
                PlayerPrefs.SetInt("Totalscore", (scorecount + 1000));
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
