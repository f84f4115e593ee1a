/*
 * When isShowAniomation is set, flies the camera to target_Transform's pose over three seconds at
 * start, then enables the car camera manager and sets the steering acceleration to 1.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CameraMove : MonoBehaviour
{
    private Transform m_prevTarget;
    private Rigidbody m_targetRigidbody;
    private Vector3 m_localTargetOffset;
    private Vector3 m_targetOffset;

    public bool isShowAniomation;
    public Transform target_Transform;

    private void Start()
    {
        if(isShowAniomation)
            StartCoroutine("showCamAnimation");
    }

    IEnumerator showCamAnimation()
    {
        transform.DOMove(target_Transform.position,3.0f);
        transform.DORotateQuaternion(target_Transform.rotation,3.0f);
        // Waits slightly past the 3-second tweens so both finish before the car camera manager
        // takes over this transform.
        yield return new WaitForSeconds(3.1f); 
        isShowAniomation = false;
        GetComponent<CARCONTROLLERENGINE.CarCameraManager>().enabled = true;
        SteeringWheel.instance.accelerationvalue = 1;
        StopCoroutine("showCamAnimation");
    }

    private void Update()
    {

    }
}
