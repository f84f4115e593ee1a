/*
 * Watches the health behind lifeBar and, when it first reaches zero, opens the ad panel once.
 * isEmpty blocks repeats until btn_watchAdYes refills the bar, and btn_watchAdNo passes false to
 * the boat controller's SetResult.
 */
using UnityEngine;

public class GameHealthManager : MonoBehaviour
{
    private static GameHealthManager _instance;
    public static GameHealthManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameHealthManager)) as GameHealthManager;
            }
            return _instance;
        }
    }

    public BoatLifeBar lifeBar;
    private bool isEmpty;

    void Start()
    {
        // Level 4 is played with the boat, the other ship of the scene.
        if (GameManager.GetInstance.selectedLevelNo == 4)
        {
            // On level 4 lifeBar is replaced by the one on the ship, whatever the inspector held.
            lifeBar = BoatInGameController.GetInstance.ship.GetComponent<BoatLifeBar>();
        }
    }

    void Update()
    {
        // Health is read from the BoatValuesContainer on the lifeBar object or the nearest parent
        // that has one.
        if (!isEmpty && BoatValuesContainer.Find(lifeBar.transform).health.x <= 0)
        {
            isEmpty = true;
            BoatInGameController.GetInstance.OnWatchAdpannal();
        }
    }

    public void btn_watchAdYes()
    {
        lifeBar.fullHelth();
        isEmpty = false;
    }

    public void btn_watchAdNo()
    {
        BoatInGameController.GetInstance.SetResult(false);
    }
}
