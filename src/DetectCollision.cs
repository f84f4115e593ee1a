/*
 * Holds inspector links to a boat's BoatManager and BoatLifeBar, with no behaviour of its own.
 */
using UnityEngine;

public class DetectCollision : MonoBehaviour {
	public BoatManager Controler;
    public BoatLifeBar helth;
}
