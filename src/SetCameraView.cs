/*
 * Keeps one of camViews active at a time. The C key or ChangeViewpoint moves to the next view and
 * wraps after the last.
 */
using GameBrain.InGame;
using UnityEngine;

public class SetCameraView : MonoBehaviour {

    public Transform[] camViews;
    int currentViewPoint;

    // Use this for initialization
    void Start () {
        currentViewPoint = 0;
        foreach (Transform cam in camViews)
        {
            cam.gameObject.SetActive(false);
        }
        // camViews needs at least one entry, or this index fails.
        camViews[currentViewPoint].gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.C))
        {
           ChangeViewpoint();
        }
    }

    public void ChangeViewpoint()
    {
        // With 3 views the order is 0, 1, 2, 0.
        if (currentViewPoint < camViews.Length - 1)
        {
            currentViewPoint++;
        }
        else
        {
            currentViewPoint = 0;
        }

        // Detaches the CameraManagerInGame object from its parent before the view changes.
        CameraManagerInGame.mInstance.transform.parent = null;

        foreach (Transform cam in camViews)
        {
            cam.gameObject.SetActive(false);
        }
        camViews[currentViewPoint].gameObject.SetActive(true);
    }
}
