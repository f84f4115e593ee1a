/*
 * Sets the camera's far clip distance once at Start from two inputs: the value GameManager reports
 * through systemMemory and the selected level. Higher reported values allow longer distances.
 * Levels 2 and 4 always get a longer distance than other levels in the same band.
 */
using UnityEngine;

public class CameraClippingDevice : MonoBehaviour
{
    private Camera currentCamera;

    private void Start()
    {
        currentCamera = GetComponent<Camera>();
        // The bands are above 3000, 2001 to 3000, 1001 to 2000, and 1000 or below. For example,
        // 2500 on level 4 gives 600, and 2500 on level 1 gives 350.
        if (GameManager.GetInstance.systemMemory() > 3000)
        {
            if (GameManager.GetInstance.selectedLevelNo == 2 || GameManager.GetInstance.selectedLevelNo == 4)
            {
                currentCamera.farClipPlane = 800;
            }
            else
            {
                currentCamera.farClipPlane = 450;
            }
        }
        else if (GameManager.GetInstance.systemMemory() <= 3000 && GameManager.GetInstance.systemMemory() >= 2001)
        {
            if (GameManager.GetInstance.selectedLevelNo == 2 || GameManager.GetInstance.selectedLevelNo == 4)
            {
                currentCamera.farClipPlane = 600;
            }
            else
            {
                currentCamera.farClipPlane = 350;
            }
        }
        else if (GameManager.GetInstance.systemMemory() <= 2000 && GameManager.GetInstance.systemMemory() > 1000)
        {
            if (GameManager.GetInstance.selectedLevelNo == 2 || GameManager.GetInstance.selectedLevelNo == 4)
            {
                currentCamera.farClipPlane = 500;
            }
            else
            {
                currentCamera.farClipPlane = 250;
            }
        }
        else if (GameManager.GetInstance.systemMemory() <= 1000)
        {
            if (GameManager.GetInstance.selectedLevelNo == 2 || GameManager.GetInstance.selectedLevelNo == 4)
            {
                currentCamera.farClipPlane = 300;
            }
            else
            {
                currentCamera.farClipPlane = 200;
            }
        }
    }
}
