    /*
     * Splash startup: requests two Android permissions, then after 1.5 s picks a graphics quality
     * level from the device's memory, and a second later loads the scene at build index 1.
     */
    using UnityEngine;
    using System.Collections;

    public class SplashScene : MonoBehaviour
    {
        
        private int memorySize;
        public string namaste_england_movie_game = "#namaste #england #movie #game";
        public string ship_simulator_game = "#ship #simulator #game";
        public string shipsimulatorgame = "#shipsimulatorgame";
        public string simulatorgame = "#simulatorgame";
        public string shipsimulator = "#shipsimulator";
        public string googleplay = "#googleplay";
        public string google_play = "#google #play";
        public string android = "#android";
        public string google_play_games = "#google #play #games";
        public string truck_simulator = "#truck #simulator";
        public string truck_simulator_games = "#truck #simulator #games";
        public string namaste_england = "#namaste #england";
        public string bus_simulator_games = "#bus #simulator #games";
        public string boat_simulator = "#boat #simulator";
        public string boat_simulator_games = "#boat #simulator #games";
        public string boatsimulator = "#boatsimulator";


        // Use this for initialization
        void Start()
        {
            try
            {
                // Any exception is swallowed, so the splash carries on wherever the request cannot
                // run.
                Prime31.EtceteraAndroid.requestPermissions(new string[] { "android.permission.READ_PHONE_STATE", "android.permission.WRITE_EXTERNAL_STORAGE" }, 575757);
            }
            catch (System.Exception)
            {

            }
            StartCoroutine(ChangeLevel());
        }

        IEnumerator ChangeLevel()
        {
            yield return new WaitForSeconds(1.5f);
            // SystemInfo.systemMemorySize is reported in megabytes.
            memorySize = SystemInfo.systemMemorySize;

            // Over 3000 MB gets quality 3, 2001 to 3000 gets 2, and below 2000 gets 0; exactly
            // 2000 matches no branch and keeps the current level.
            if (memorySize > 3000)
            {
                QualitySettings.SetQualityLevel(3);
            }
            else if (memorySize <= 3000 && memorySize >= 2001)
            {
                QualitySettings.SetQualityLevel(2);
            }
            else if (memorySize < 2000)
            {
                QualitySettings.SetQualityLevel(0);
            }
            yield return new WaitForSeconds(1);
            // Build index 1 is the second scene listed in the build settings.
            Application.LoadLevel(1);
        }

}
