/*
 * Declares an empty MonoBehaviour with no fields or behavior of its own.
 */
using UnityEngine;

public class KakinAppCWindow : MonoBehaviour {
}
