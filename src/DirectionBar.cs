/*
 * Keeps this transform pointed at the current waypoint, taken from the children of
 * wayPointTransform. It moves to the next child once the ship is within 20 units. After the last
 * child it starts over at the first, so the route loops forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DirectionBar : MonoBehaviour {

	public Transform wayPointTransform;
    float timeCount;
    Transform targetTransform;

    public Transform ship;
    /// <summary>
    /// Starts at -1 so the first getNextTarget picks child 0.
    /// </summary>
    int currentIndex = -1;

    // Use this for initialization
    void Start () {
        getNextTarget();
        StartCoroutine(waitAndRotateTarget());
    }

    IEnumerator waitAndRotateTarget()
    {
        while (true)
        {
            this.transform.LookAt(targetTransform);
            if (Vector3.Distance(ship.position, targetTransform.position) <= 20)
            {
                getNextTarget();
            }
            // A zero wait resumes on a later frame, so the aim and distance check repeat about
            // once per frame.
            yield return new WaitForSeconds(0f);
        }
    }

    void getNextTarget() {
        this.currentIndex++;
        // With 3 children the index runs 0, 1, 2, 0. At least one child is needed for GetChild to
        // succeed.
        if (this.currentIndex >= this.wayPointTransform.childCount)
        {   
            this.currentIndex = 0;
        }
        timeCount = 0f;
        this.targetTransform = this.wayPointTransform.GetChild(this.currentIndex).gameObject.transform;
    }
}
