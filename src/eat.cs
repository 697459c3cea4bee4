using UnityEngine;
using System.Collections;

/// <summary>
/// The eat button: press starts the eating in eatgameplay, which ends one second later.
/// </summary>
public class eat : MonoBehaviour {

	public static bool press;

	public void eating () {
		press = true;
		StartCoroutine(eatover());
	}

	// eatgameplay.ragdolDestroy resets end and press once the carcass is gone.
	IEnumerator eatover() {
		yield return new WaitForSeconds(1);
		eatgameplay.end = true;
	}
}
