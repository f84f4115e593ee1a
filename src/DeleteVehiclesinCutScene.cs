/*
 * Lazily finds and caches the scene's DeleteVehiclesinCutScene so other code can reach its object;
 * returns null when none exists.
 */
using UnityEngine;

public class DeleteVehiclesinCutScene : MonoBehaviour
{
    private static DeleteVehiclesinCutScene _instance = null;

    public static DeleteVehiclesinCutScene GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(DeleteVehiclesinCutScene)) as DeleteVehiclesinCutScene;
            }
            return _instance;
        }
    }
}
