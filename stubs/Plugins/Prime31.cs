// Stand-in for the Prime31 Etcetera Android plug-in: native permissions, toast, alert and share are printed.
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static void requestPermissions(string[] permissions, int requestCode) { Engine.Print("permissions: " + string.Join(", ", permissions) + " (" + requestCode + ")"); }
        public static void showToast(string text, bool useShortDuration) { Engine.Print("toast: " + text); }
        public static void showAlert(string title, string message, string positiveButton) { Engine.Print("alert: " + title + " | " + message); }
        public static void shareImageWithNativeShareIntent(string pathToImage, string chooserText) { Engine.Print("share: " + pathToImage + " | " + chooserText); }
    }
}
