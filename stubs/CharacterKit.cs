// A plain stand-in of the third-party character kit, not the kit: the game's scripts read the
// player's health and mana and switch the health bar and the companion's AI on and off, so these
// hold only those members.
using UnityEngine;

public class StatusC : MonoBehaviour {
	public int health;
	public float mana;
}

public class HealthBarC : MonoBehaviour { }
public class AIsetC : MonoBehaviour { }
public class PatrollingAiC : MonoBehaviour { }
