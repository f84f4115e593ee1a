/*
 * Switches the main menu between its panels, one at a time, and starts loading the InGame scene.
 * Each Call method hides all five panels before showing its own, so only one is ever active
 * afterwards. Buttons go through ButtonClick by name, and Escape toggles between the main menu and
 * the exit panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuContoller : MonoBehaviour {

    public static MainMenuContoller Instance;

    public GameObject loadingPannal;
    public GameObject MainMenuPannal;
    public GameObject LevelSelectionPannal;
    public GameObject SettingPannal;
    public GameObject ExitPannal;

    public ScrollRect LevelSelectionScrollrect;

    private void Awake()
    {
        // Static handle for other scripts; the most recent instance to run Awake replaces any
        // earlier one.
        Instance = this;
    }

    private void Start()
    {
        CallMainMenuPannal();
    }

    public void ShowLoading(bool isShow)
    {
        loadingPannal.SetActive(isShow);
    }

    public void CallLevelSelectionPannal()
    {
        DeactiveAllPannal();
        LevelSelectionPannal.SetActive(true);
    }

    public void CallMainMenuPannal()
    {
        DeactiveAllPannal();
        MainMenuPannal.SetActive(true);
    }

    public void CallExitPannal()
    {
        DeactiveAllPannal();
        ExitPannal.SetActive(true);
    }

    public void CallIngame()
    {
        DeactiveAllPannal();
        // The loading panel is shown after everything is hidden, and it stays up while the scene
        // loads asynchronously.
        ShowLoading(true);
        SceneManager.LoadSceneAsync("InGame");
    }

    public void DeactiveAllPannal()
    {
        loadingPannal.SetActive(false);
        MainMenuPannal.SetActive(false);
        SettingPannal.SetActive(false);
        LevelSelectionPannal.SetActive(false);
        ExitPannal.SetActive(false);

    }

    public void ButtonClick(string ButonName){
		// Names other than these two cases are ignored.
		switch (ButonName) {
		case "MainMenuPlay":
			CallLevelSelectionPannal ();
			// Resets the level list scroll to its start each time the list opens.
			LevelSelectionScrollrect.horizontalScrollbar.value = 0;
			break;
		case "LevelSectionClick":
				CallIngame ();
			break;
		}
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape acts only in these two states; while the level selection or settings panel is
            // open it does nothing.
            if (MainMenuPannal.activeInHierarchy == true && ExitPannal.activeInHierarchy == false)
            {
                CallExitPannal();
            }
            else if (MainMenuPannal.activeInHierarchy == false && ExitPannal.activeInHierarchy == true)
            {
                CallMainMenuPannal();
            }
        }
    }

}
