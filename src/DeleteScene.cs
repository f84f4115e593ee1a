/*
 * Keeps only the scenery matching the selected level: on levels 2 and 4 RACING objects destroy
 * themselves, on any other level SHIP objects do.
 */
using UnityEngine;

public class DeleteScene : MonoBehaviour
{
    public enum sceneobj
    {
        SHIP,
        RACING
    }

    public sceneobj myType;

    void Start ()
    {
        if(GameManager.GetInstance.selectedLevelNo==2 || GameManager.GetInstance.selectedLevelNo == 4)
        {
            if (myType.Equals(sceneobj.RACING))
            {
                Destroy(this.gameObject);
            }
        }else
        {
            if (myType.Equals(sceneobj.SHIP))
            {
                Destroy(this.gameObject);
            }
        }

    }
}
