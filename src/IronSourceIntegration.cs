/*
 * Wraps the IronSource ad SDK. Start initialises it with appKey, subscribes to the rewarded and
 * closed events and preloads an interstitial, and OnDestroy unsubscribes. A rewarded video is
 * shown only when one is available. rewardType records which reward the later rewarded event
 * grants, and GameManager's isvideoadclicked stays set from showing until the video closes.
 */
using UnityEngine;

public class IronSourceIntegration : MonoBehaviour
{
    private static IronSourceIntegration _instance = null;
    public static IronSourceIntegration SharedInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(IronSourceIntegration)) as IronSourceIntegration;
            }
            return _instance;
        }
    }

    public string appKey = "YOUR_IRONSOURCE_APP_KEY";
    private int rewardType;

    void Start()
    {
        IronSource.Agent.init(appKey);
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSource.Agent.loadInterstitial();
    }

    void OnDestroy()
    {
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
    }

    public bool isVideoAvailable()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    public void ShowInterstitialButtonClicked()
    {
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
        // A new interstitial is requested after every attempt, shown or not, so a later call can
        // find one ready.
        IronSource.Agent.loadInterstitial();
    }

    public void ShowRewardedVideoButtonClicked(int reward)
    {
        // When no video is available nothing is shown, rewardType keeps its old value and the flag
        // is not set.
        if (isVideoAvailable())
        {
            // The reward arrives later through the event, so the kind must be stored before the
            // video starts.
            rewardType = reward;
            GameManager.GetInstance.isvideoadclicked = true;
            IronSource.Agent.showRewardedVideo();
        }
    }

    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        // 0 calls gotoRewardedAgain, 1 adds 50 coins, 2 raises the boat's maximum speed, and 3
        // reports a finished ad to the car game when GameContol has an instance, otherwise to the
        // boat game. Any other value grants nothing.
        switch (rewardType)
        {
            case 0:
                GameManager.GetInstance.gotoRewardedAgain();
                break;
            case 1:
                GameManager.GetInstance.updateCoins(50);
                break;
            case 2:
                BoatInGameController.GetInstance.increaseMaxSpeedofBoat();
                break;
            case 3:
                if (GameContol.Insatnce)
                {
                    GameContol.Insatnce.watchAdComplete();
                }
                else
                {
                    BoatInGameController.GetInstance.watchAdComplete();
                }
                break;
        }
    }

    void RewardedVideoAdClosedEvent()
    {
        // The flag is cleared on close whether or not a reward was granted.
        GameManager.GetInstance.isvideoadclicked = false;
    }
}
