/*
 * Reaches Android features through the Prime31 Etcetera plugin: toasts, alerts with one OK button,
 * and sharing a screenshot with shareText. Sharing runs as a coroutine so the capture has a frame
 * to finish before the file goes to the share intent.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class NativeFunctionalityIntegration : MonoBehaviour
{
    private static NativeFunctionalityIntegration _instance = null;
    public static NativeFunctionalityIntegration SharedInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(NativeFunctionalityIntegration)) as NativeFunctionalityIntegration;
            }
            return _instance;
        }
    }

    public string shareText = "Can you beat my score? Play now on Google Play!";

    public void showToastMessage(string text)
    {
        EtceteraAndroid.showToast(text, true);
    }

    public void showPopup(string title, string text)
    {
        EtceteraAndroid.showAlert(title, text, "OK");
    }

    public void ShareScreenshotWithText()
    {
        StartCoroutine(shareScreenshot());
    }

    IEnumerator shareScreenshot()
    {
        string path = System.IO.Path.Combine(Application.persistentDataPath, "screenshot.png");
        ScreenCapture.CaptureScreenshot(path);
        // CaptureScreenshot writes the file at the end of the frame, so the share waits one frame
        // for it to exist.
        yield return null;
        EtceteraAndroid.shareImageWithNativeShareIntent(path, shareText);
    }
}
