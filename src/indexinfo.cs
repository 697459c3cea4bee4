/*
 * Declares an empty MonoBehaviour, indexinfo, with no fields or methods of its own.
 */
using UnityEngine;

public class indexinfo : MonoBehaviour {
}
