/*
 * Registers this object with GameManager under its own name during Awake, if a manager exists.
 */
using UnityEngine;

public class AssignUIScreenInstance : MonoBehaviour {
    private void Awake()
    {
        if (GameManager.GetInstance)
        {
            GameManager.GetInstance.assignInstanceToObject(this.gameObject.name, this.gameObject);
        }
    }
}
