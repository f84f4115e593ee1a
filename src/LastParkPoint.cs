/*
 * Marks the end of a level. Its animator starts once the registered ship comes within 500 units,
 * and the first trigger entry reports a win. The ship is held in a static field, so all instances
 * share it, and it is set through SetShipObject.
 */
using GameBrain.InGame;
using UnityEngine;

public class LastParkPoint : MonoBehaviour
{
    Animator Anim;
    static GameObject Ship;
    bool callOnse;

    // Use this for initialization
    void Start()
    {
        this.Anim = this.gameObject.GetComponent<Animator>();
        // The animator stays off until the ship is near. Once enabled, it is never disabled again.
        this.Anim.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!Ship)
        {
            return;
        }
        if (Vector3.Distance(this.transform.position, Ship.transform.position) <= 500 && !this.Anim.enabled)
        {
            this.Anim.enabled = true;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Any collider entering the trigger counts, but only the first one reports.
        if (!callOnse)
        {
            callOnse = true;
            BoatInGameController.GetInstance.SetResult(true);
        }
    }

    /// <summary>
    /// Keeps an object only when its name matches the level: "boat" on level 4, "cruise" on level
    /// 2. Other names and levels leave Ship unchanged.
    /// </summary>
    public static void SetShipObject(GameObject obj)
    {
        if(GameManager.GetInstance.selectedLevelNo == 4)
        {
            if(obj.name == "cruise")
            {
                return;
            }
            else if(obj.name == "boat")
            {
                LastParkPoint.Ship = obj;
            }
        }
        else if (GameManager.GetInstance.selectedLevelNo == 2)
        {
            if (obj.name == "cruise")
            {
                LastParkPoint.Ship = obj;
            }
            else if (obj.name == "boat")
            {
                return;
            }
        }
    }
}
