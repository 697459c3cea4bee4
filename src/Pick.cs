using UnityEngine;

/// <summary>
/// The pick button: PickAnimal starts the pick in eatgameplay.
/// </summary>
public class Pick : MonoBehaviour {

	public static bool PickAnimal;

	public void pick () {
		PickAnimal = true;
	}
}
