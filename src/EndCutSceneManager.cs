/*
 * Plays the closing cutscene: a timed coroutine walks the boy and girl to child markers of their
 * target transforms and switches their animator state integers, while DOTween moves, rotates and
 * zooms the camera. Near the end the camera orbits on a parent pivot, a transition and a scaling
 * logo appear, and the text is typed out. The callback passed to startScene runs only after typing
 * finishes, and then the object destroys itself.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class EndCutSceneManager : MonoBehaviour
{
    public AudioSource typingSound;
    public GameObject transitionEffect;
    public GameObject logo;

    public float typeDelay;
    public Transform camTarget;
    public Transform girlTarget;
    public Transform boyTarget;
    public Animator boyAnimator;
    public Animator girlAnimator;

    public Transform girlTransform;
    public Transform boyTransform;
    public Transform camTransform;
    public Transform camParent;

    BOY_STATE boyState;
    GIRL_STATE girlState;

    Camera cam;

    System.Action onAnimationCompleted;

    public string textToShow;
    public Text textToShowText;

    private void Start()
    {
        boyState = BOY_STATE.IDLE;
        girlState = GIRL_STATE.IDLE;
        cam = camTransform.GetComponent<Camera>();
        textToShowText.text = string.Empty;

        // Destroys the object carrying DeleteVehiclesinCutScene, if one exists, before this scene
        // plays.
        if (DeleteVehiclesinCutScene.GetInstance != null)
        {
            Destroy(DeleteVehiclesinCutScene.GetInstance.gameObject);
        }
    }

    public void startScene(System.Action callBack)
    {
        onAnimationCompleted = callBack;
        StartCoroutine(showCutScene());
    }

    IEnumerator showCutScene()
    {
        // Each target's children are waypoints: child 0 is the first stop and boy child 1 the
        // walk-back spot; the camera uses children 1 and 2.
        boyTransform.LookAt(boyTarget.GetChild(0));
        boyAnimator.SetInteger("state", (int)BOY_STATE.WALKING);
        boyTransform.DOMove(boyTarget.GetChild(0).position, 2.0f);

        yield return new WaitForSeconds(2);
        boyAnimator.SetInteger("state", (int)BOY_STATE.IDLE);

        girlAnimator.SetInteger("state", (int)GIRL_STATE.WALKING);
        girlTransform.DOMove(girlTarget.GetChild(0).position, 2.0f).SetEase(Ease.Linear);

        camTransform.DOMove(camTarget.GetChild(1).position, 2.0f);
        camTransform.DORotateQuaternion(camTarget.GetChild(1).rotation, 2.0f);

        yield return new WaitForSeconds(1.5f);

        boyAnimator.SetInteger("state", (int)BOY_STATE.BREATH);
        yield return new WaitForSeconds(0.5f);

        girlAnimator.SetInteger("state", (int)GIRL_STATE.IDLE);

        camTransform.DORotateQuaternion(camTarget.GetChild(2).rotation, 1.0f);

        yield return new WaitForSeconds(1);
        girlAnimator.SetInteger("state", (int)GIRL_STATE.BREATH);

        // With the camera parented to camParent, the pivot's 180-degree, 5-second rotation orbits
        // the camera while it zooms to 30.
        cam.DOFieldOfView(30.0f, 2.0f).SetEase(Ease.OutCirc);
        cam.transform.parent = camParent;
        camParent.DORotate(Vector3.up * 180,5.0f);

        boyTransform.DOMove(boyTarget.GetChild(1).position, 2.0f);
        boyAnimator.SetInteger("state", (int)BOY_STATE.WALKING_BACK);

        yield return new WaitForSeconds(2);
        // Widening to 150 over 3 seconds overlaps the transition effect enabled 2 seconds later.
        cam.DOFieldOfView(150.0f, 3.0f);
        boyAnimator.SetInteger("state", (int)BOY_STATE.BREATH);
        yield return new WaitForSeconds(2);
        transitionEffect.SetActive(true);
        yield return new WaitForSeconds(1);
        logo.transform.DOScale(Vector3.one * 2f, 2).SetEase(Ease.OutCirc);
        yield return new WaitForSeconds(1.5f);
        // Typing is the last step, and its coroutine carries the callback and the destruction.
        StartCoroutine(showText());
    }

    IEnumerator showText()
    {
        string writtenText = string.Empty;
        for (int i = 0; i < textToShow.Length; i++)
        {
            writtenText += textToShow[i];
            // Same uneven typing as the opening: each character waits 40% to 100% of typeDelay.
            float waitingTime = UnityEngine.Random.Range(typeDelay * 0.4f, typeDelay);
            yield return new WaitForSeconds(waitingTime);
            textToShowText.text = writtenText;

            typingSound.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
            if (textToShow[i] != ' ' && GameManager.GetInstance.soundStatus)
            {
                typingSound.Play();
            }
        }

        if (onAnimationCompleted != null)
        {
            onAnimationCompleted();
        }
        Destroy(gameObject);
    }
}

/// <summary>
/// Ordinals are what the animator's state integer receives, e.g. WALKING_BACK sends 3.
/// </summary>
public enum BOY_STATE
{
    IDLE,
    WALKING,
    BREATH,
    WALKING_BACK
}

public enum GIRL_STATE
{
    IDLE,
    WALKING,
    BREATH
}
