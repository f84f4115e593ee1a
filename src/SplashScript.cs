/*
 * Shows the splash for a second, then opens the loading panel. After another second it loads
 * MainMenu asynchronously, and Update copies the load progress into the bar's fill amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;  
using DG.Tweening;  

public class SplashScript : MonoBehaviour {

	public Transform splashImage;
	public GameObject loadingPanel;
	AsyncOperation async = null;
	Image progressBar=null;
	bool isLoadingScene = false;

	void Start () {
		// The bar must exist at this path under the loading panel, since Update reads it every
		// frame once loading starts.
		progressBar = loadingPanel.transform.Find ("LoadingBarBackground/LoadingBar").GetComponent<Image> ();
		StartCoroutine (waitAndLoadScene ());

	}

	IEnumerator waitAndLoadScene(){
		yield return new WaitForSeconds (1);
		loadScene ("MainMenu");
	}
		
	void Update () {
		if (isLoadingScene && async != null) {
			progressBar.fillAmount = async.progress;
		}

	}

	//Scene Loading Functions
	public void loadScene(string sceneName){
		loadingPanel.SetActive (true);
		StartCoroutine (sceneLoader (sceneName));
	}

	IEnumerator sceneLoader(string sceneName){
		yield return new WaitForSeconds (1);
		// The bar is set to 0 before the load starts, and Update begins copying progress once
		// async is assigned.
		isLoadingScene = true;
		progressBar.fillAmount = 0;
		async = SceneManager.LoadSceneAsync (sceneName);
		yield return async;
	}
		
}
