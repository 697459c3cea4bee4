using UnityEngine;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour {


	public ads admb;
	// Use this for initialization
	void Start () {
		admb = FindObjectOfType(typeof(ads)) as ads;

		// This scene moves straight on to build index 3 on its first frame.
		SceneManager.LoadScene (3);
	}

	// Update is called once per frame
	void Update () {

	}
}
