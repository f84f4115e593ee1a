/*
 * Picks the canvas scaler's width-or-height match from the main camera aspect once at start;
 * aspects between 1.3 and 2.0 keep the inspector value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraAspect : MonoBehaviour
{
    float aspectratio;
    void Start()
    {
        aspectratio = Camera.main.aspect;
        if (aspectratio <= 1.3f)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight=0.0f;
        }
        else if(aspectratio>=2.0f)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0.55f;
        }
        Debug.Log(Camera.main.aspect);

    }

}
