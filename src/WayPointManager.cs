/*
 * Declares WayPointManager, an empty component with no fields or methods.
 */
using UnityEngine;

public class WayPointManager : MonoBehaviour {
}
