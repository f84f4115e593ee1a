/*
 * Forwards analytics events to Firebase from a Unity component, but only after the SDK's
 * dependency check has reported success. Start launches that asynchronous check and stores its
 * outcome in isReady. Each LogEvent overload reads the flag and drops the event while it is false,
 * including any calls made before the check finishes. Callers reach the component through a lazily
 * located scene instance.
 */
using UnityEngine;
using Firebase.Analytics;

public class FireBaseAnalyticsIntegration : MonoBehaviour {

	private static FireBaseAnalyticsIntegration _instance =null;
	/// <summary>
	/// Searches the scene on first access and caches the result. If no component is found it
	/// returns null and searches again on the next access.
	/// </summary>
	public static FireBaseAnalyticsIntegration SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(FireBaseAnalyticsIntegration)) as FireBaseAnalyticsIntegration;
			}
			return _instance;
		}
	}

	public const string MainMenu = "MainMenu";
	public const string LevelSelectionClick = "LevelSelectionClick";
	public const string Win = "win";
	public const string Lose = "lose";
	public const string MenuAd = "MenuAd";
	public const string StoreAd = "StoreAd";
	public const string InterstitialAd = "InterstitialAd";
	public const string Purchase10RS = "Purchase10RS";
	public const string Purchase50RS = "Purchase50RS";

	/// <summary>
	/// Stays false until the continuation in Start runs and sees Available, so events logged
	/// earlier are lost rather than queued.
	/// </summary>
	bool isReady;

	void Start () 
	{
		Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
			{
				var dependencyStatus = task.Result;
				if (dependencyStatus == Firebase.DependencyStatus.Available) {
					// Set a flag here indicating that Firebase is ready to use by your
					// application.
					isReady = true;
				} else {
					isReady = false;
					UnityEngine.Debug.LogError(System.String.Format(
						"Could not resolve all Firebase dependencies: {0}", dependencyStatus));
					
					// Firebase Unity SDK is not safe to use here.
				}
			});
	}

	public void LogEvent() 
	{
		if (isReady)
		{
			// Log an event with no parameters.
			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
		}
	}

	/// <summary>
	/// Sends a "progress" event with a "percent" parameter, and the float is passed as Firebase's
	/// double value.
	/// </summary>
	public void LogEvent(float value)
	{
		if (isReady)
		{
			// Log an event with a double parameter.
			FirebaseAnalytics.LogEvent("progress", "percent", value);
		}
	}

	/// <summary>
	/// Uses Firebase's predefined post-score event and score parameter names.
	/// </summary>
	public void LogEvent(int value)
	{
		if (isReady)
		{
			// Log an event with an int parameter.
			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore, FirebaseAnalytics.ParameterScore, value);
		}
	}

    public void LogEvent(string eventname, string parametername, string value)
    {
        if (isReady)
        {
            FirebaseAnalytics.LogEvent(eventname, parametername, value);
        }
    }

    /// <summary>
    /// All fourteen parameters are attached on every call, even those left at their defaults. For
    /// example, LogEvent("win", Param_1: "L3") still sends Param_2 through Param_10 as empty
    /// strings, with Currency_Id 1, Currency_Value 0 and Account_Balance 0.
    /// </summary>
    public void LogEvent(string Event="",
        string Parameter = "", 
        string Param_1 = "", string Param_2 = "", string Param_3 = "", string Param_4 = "", string Param_5 = "", string Param_6 = "", string Param_7 = "", string Param_8 = "", string Param_9 = "", string Param_10 = "",
        int Currency_Id = 1, int Currency_Value = 0, int Account_Balance = 0)
    {
        if (isReady)
        {
            FirebaseAnalytics.LogEvent(Event, new Parameter[] {

            new Parameter("Parameter", Parameter),
            new Parameter("Param_1", Param_1),
            new Parameter("Param_2", Param_2),
            new Parameter("Param_3", Param_3),
            new Parameter("Param_4", Param_4),
            new Parameter("Param_5", Param_5),
            new Parameter("Param_6", Param_6),
            new Parameter("Param_7", Param_7),
            new Parameter("Param_8", Param_8),
            new Parameter("Param_9", Param_9),
            new Parameter("Param_10", Param_10),

            new Parameter("Currency_Id", Currency_Id),
            new Parameter("Currency_Value", Currency_Value),
            new Parameter("Account_Balance", Account_Balance)
        });
        }
    }

}
