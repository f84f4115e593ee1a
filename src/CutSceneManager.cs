/*
 * Plays a scripted opening cutscene as one coroutine: the character walks, turns toward the
 * police, runs and climbs onto a moving bus while DOTween flies the camera between four marker
 * poses. Update copies the x position of three tweened dummy transforms into the camera field of
 * view and two audio volumes while matching flags are set, so tweening a dummy animates that
 * value. The sequence starts from startScene or, with isStartOnAwake, from Start, and ends by
 * invoking the callback, destroying itself and releasing cached cutscene prefabs.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using UnityEngine.UI;

public class CutSceneManager : MonoBehaviour
{
    public bool isStartOnAwake;

    public static CutSceneManager instance;
    public string textToShow;
    public Text textToShowText;

    public GameObject aiCars;

    public Transform policeSoundDummyTransform;
    public Transform backgroundSoundDummyTransform;
    public AudioSource policeSound;
    public AudioSource backGroundSound;
    public AudioSource typingSound;

    /// <summary>
    /// Durations in seconds of each leg; the first leg is split 70/30 around the moment the police
    /// cars and siren appear.
    /// </summary>
    public float firstTargetDelay;
    public float secondTargetDelay;
    public float thirdTargetDelay;
    public float fourthTargetDelay;

  

    public float camViewField;
    public float originalFieldvalue;
    public float fieldDelay;
    public float typeDelay;

    public float busMovingSpeed;

    public Transform firstCameraTarget;
    public Transform secondCameraTarget;
    public Transform thirdCamTarget;
    public Transform fourthCamTarget;
    public GameObject transitionEffect;

    public float tensionWaitingTime;

    public Animator characterAnimator;
    public CUTSCENE_STATE sceneState;
    public CHARACTER_ANIMATION_STATE characterAnimationState;

    bool isAnimationCompleted;

    public Transform firstTarget;
    public Transform secondTarget;

    public Transform characterTransform;
    public Transform camTransform;
    public Transform busTransform;

    Vector3 targetPos;

    /// <summary>
    /// The x position of this transform is the animated field of view; all three axes are tweened
    /// equally.
    /// </summary>
    public Transform dummyTransform;

    public float runningSpeed;
    public float walkingSpeed;
    float characterSpeed;

    bool isChangeCamFielddofView;
    bool isUpdatePoliceSound;
    bool isUpdateBackgroundSound;
    bool isStartBusMoving;

    Camera cam;

    /// <summary>
    /// Null when the scene auto-starts through isStartOnAwake, hence the null checks before
    /// invoking.
    /// </summary>
    System.Action onAnimationCompleted;

    private void Awake()
    {
        instance = this;
    }

    public void startScene(System.Action callBack)
    {
        onAnimationCompleted = callBack;
        StartCoroutine(waitAndMoveTowardsTarget());
    }
    
    private void Start()
    {
        cam = camTransform.gameObject.GetComponent<Camera>();
        characterAnimationState = CHARACTER_ANIMATION_STATE.NULL;
        sceneState = CUTSCENE_STATE.NULL;

        if (isStartOnAwake)
        {
            StartCoroutine(waitAndMoveTowardsTarget());
        }
    }

    private void Update()
    {
        if (isChangeCamFielddofView)
        {
            // Example: originalFieldvalue 60 and camViewField 30 tween the dummy from (60,60,60)
            // to (30,30,30), so the view narrows from 60 to 30 degrees.
            cam.fieldOfView = dummyTransform.position.x;
        }

        if (isUpdatePoliceSound)
        {
            policeSound.volume = policeSoundDummyTransform.position.x;
        }

        if (isUpdateBackgroundSound)
        {
            backGroundSound.volume = backgroundSoundDummyTransform.position.x;
        }

        if (isStartBusMoving)
        {
            // Moves along this manager's forward axis in world space, not the bus's own, at
            // busMovingSpeed units per second.
            busTransform.Translate(transform.forward * busMovingSpeed * Time.deltaTime, Space.World);
        }
    }

    IEnumerator waitAndMoveTowardsTarget()
    {
        if (GameManager.GetInstance.soundStatus)
        {
            backGroundSound.Play();
        }


        targetPos = firstTarget.position;
        isAnimationCompleted = false;

        sceneState = CUTSCENE_STATE.WALKING;
        showAnimation(CHARACTER_ANIMATION_STATE.WALKING);

        characterTransform.DOMove(targetPos, firstTargetDelay).SetEase(Ease.Linear);
        camTransform.DOMove(firstCameraTarget.position, firstTargetDelay);
        camTransform.DORotateQuaternion(firstCameraTarget.rotation, firstTargetDelay);
        // Example: firstTargetDelay 10 waits 7 seconds here and 3 more below, so the second leg
        // starts as the 10-second walk tween ends.
        yield return new WaitForSeconds(firstTargetDelay * 0.7f);

        aiCars.SetActive(true);
        if (GameManager.GetInstance.soundStatus)
        {
            policeSound.Play();
        }
        
        // Volumes start at 0.12 and 0.15 and rise to 1 over 2 and 4 seconds through the dummies'
        // x; the flags are not cleared, so the volumes keep tracking the dummies for the rest of
        // the scene.
        policeSoundDummyTransform.position = Vector3.one * 0.12f;
        backgroundSoundDummyTransform.position = Vector3.one * 0.15f;
        isUpdatePoliceSound = true;
        isUpdateBackgroundSound = true;
        policeSoundDummyTransform.DOMove(Vector3.one, 2.0f);
        backgroundSoundDummyTransform.DOMove(Vector3.one, 4.0f);

        yield return new WaitForSeconds(firstTargetDelay * 0.3f);

        isAnimationCompleted = false;
        targetPos = secondTarget.position;
        sceneState = CUTSCENE_STATE.LOOKING_AT_POLICE;
        showAnimation(CHARACTER_ANIMATION_STATE.LOOKING_AT_POLICE);

        camTransform.DOMove(secondCameraTarget.position, secondTargetDelay * 0.7f);
        // Rotation finishes at half the leg time and position at 70% of it, so the camera settles
        // its aim first.
        camTransform.DORotateQuaternion(secondCameraTarget.rotation, secondTargetDelay * 0.5f).SetEase(Ease.Linear);
        
           
        yield return new WaitForSeconds(secondTargetDelay / 2);

        // The dummy is placed at the starting field of view before the copy is enabled, so
        // Update's first copy begins the zoom from originalFieldvalue.
        dummyTransform.position = Vector3.one * originalFieldvalue;

        dummyTransform.DOMove(Vector3.one * camViewField, fieldDelay).SetEase(Ease.OutCirc);

        isChangeCamFielddofView = true;

        yield return new WaitForSeconds(fieldDelay);
        isChangeCamFielddofView = false;
        yield return new WaitForSeconds(3);

        StartCoroutine(showText());

        characterTransform.position = characterTransform.position;
        characterTransform.LookAt(secondTarget);
        characterTransform.DOMove(secondTarget.position, thirdTargetDelay).SetEase(Ease.Linear);

        camTransform.DOMove(thirdCamTarget.position, thirdTargetDelay * 0.5f);
        camTransform.DORotateQuaternion(thirdCamTarget.rotation, thirdTargetDelay * 0.5f);

        showAnimation(CHARACTER_ANIMATION_STATE.RUNNING);

        yield return new WaitForSeconds(thirdTargetDelay);
        isChangeCamFielddofView = false;

        // Zooms back out from camViewField to originalFieldvalue in 30% of fieldDelay while the
        // camera cuts to the fourth pose.
        dummyTransform.position = Vector3.one * camViewField;
        dummyTransform.DOMove(Vector3.one * originalFieldvalue, fieldDelay * 0.3f).SetEase(Ease.InCirc);
        isChangeCamFielddofView = true;
        camTransform.rotation = fourthCamTarget.rotation;
        camTransform.position = fourthCamTarget.position;
        cam.fieldOfView = 60;

        showAnimation(CHARACTER_ANIMATION_STATE.START_CLIMBING);

        yield return new WaitForSeconds(3);

        isStartBusMoving = true;
        // Parenting to the bus makes the character ride along as the bus translates.
        characterTransform.parent = busTransform;

        isUpdatePoliceSound = true;
        isUpdateBackgroundSound = true;
        // The siren fades to zero over 2 seconds; the background music starts fading 2 seconds
        // later, and the callback fires once both fades end.
        policeSoundDummyTransform.DOMove(Vector3.zero, 2.0f);

        transitionEffect.SetActive(true);

        yield return new WaitForSeconds(2);
        backgroundSoundDummyTransform.DOMove(Vector3.zero, 2.0f);
        yield return new WaitForSeconds(2); 
        if (onAnimationCompleted != null)
        {
            onAnimationCompleted();
        }
        Destroy(gameObject);
        GameContol.Insatnce.cutScene1Prefab = null;
        GameContol.Insatnce.cutScenePrefab = null;
        Destroy(GameContol.Insatnce.cutScene1Prefab);
        Destroy(GameContol.Insatnce.cutScenePrefab);
        GameManager.GetInstance.cleanUnusedResources();
    }

    /// <summary>
    /// Ends the scene at once by invoking the callback and destroying this object, which also halts
    /// the coroutines running on it.
    /// </summary>
    public void skipButtonClicked()
    {
        if (onAnimationCompleted != null)
        {
            onAnimationCompleted();
        }
        Destroy(gameObject);
        GameContol.Insatnce.cutScene1Prefab = null;
        GameContol.Insatnce.cutScenePrefab = null;
        Destroy(GameContol.Insatnce.cutScene1Prefab);
        Destroy(GameContol.Insatnce.cutScenePrefab);
        GameManager.GetInstance.cleanUnusedResources();
    }

    /// <summary>
    /// Sets characterSpeed to the walking or running speed, or zero for any other state, then sends
    /// the enum's ordinal to the animator's state integer, e.g. RUNNING as 3.
    /// </summary>
    void showAnimation(CHARACTER_ANIMATION_STATE state)
    {
        switch (state)
        {
            case CHARACTER_ANIMATION_STATE.WALKING:
                characterSpeed = walkingSpeed;
                break;
            case CHARACTER_ANIMATION_STATE.RUNNING:
                characterSpeed = runningSpeed;
                break;

            default:
                characterSpeed = 0;
                break;
        }

        if (state != CHARACTER_ANIMATION_STATE.NULL)
        {
            characterAnimator.SetInteger("state", (int)state);
        }
    }

    /// <summary>
    /// Reveals textToShow one character at a time; empty text shows nothing.
    /// </summary>
    IEnumerator showText()
    {
        string writtenText = string.Empty;
        for (int i = 0; i < textToShow.Length; i++)
        {
            writtenText += textToShow[i];
            // Random delay between 40% and 100% of typeDelay, e.g. 0.04 to 0.1 seconds for 0.1, so
            // typing feels uneven.
            float waitingTime = UnityEngine.Random.Range(typeDelay * 0.4f, typeDelay);
            yield return new WaitForSeconds(waitingTime);
            textToShowText.text = writtenText;

            typingSound.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
            // Pitch is randomized for every character; spaces, and any character while sound is
            // off, skip the click.
            if (textToShow[i] != ' ' && GameManager.GetInstance.soundStatus)
            {
                typingSound.Play();
            }
        }
    }
}

public enum CUTSCENE_STATE
{
    NULL,
    WALKING,
    LOOKING_AT_POLICE
}

/// <summary>
/// The integer ordinals are what the animator's state parameter receives.
/// </summary>
public enum CHARACTER_ANIMATION_STATE
{
    NULL,
    WALKING,
    LOOKING_AT_POLICE,
    RUNNING,
    START_CLIMBING
}
