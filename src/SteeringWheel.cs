/*
 * Turns an on-screen steering wheel from touch drags and exposes its angle, along with the
 * throttle and brake values that the pedal buttons write. On press it records the wheel's screen
 * centre and the touch's angle from straight up. Each drag adds the change in that angle, signed
 * by which side of centre the touch is on, and clamps the total to ±maximumSteeringAngle. After
 * release, Update returns the wheel to zero in 50-degree steps per frame and draws the angle as UI
 * rotation. wheelAngle is static, so all instances share one value and it persists across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SteeringWheel : MonoBehaviour
{

	public static SteeringWheel instance;
	/// <summary>
	/// Static so that GetClampedValue can use it; Start sets it to 35 on bonus levels and to 200
	/// otherwise.
	/// </summary>
	public static float maximumSteeringAngle = 200f;
	public static float wheelReleasedSpeed = 200f;
	public float speed;
    public Graphic UI_Element;

    private RectTransform rectT;
    private Vector2 centerPoint;
    private static float wheelAngle = 0f;
    private static float wheelPrevAngle = 0f;
    private bool wheelBeingHeld = false;
	public float accelerationvalue = 0;
	public float breakValue = 0;

	void Awake(){
		instance = this;
	}

	// for getting the value that shows how much the steering wheel has been turned
	public static float GetClampedValue()
	{
		// Ratio of the current turn to the limit, from -1 to 1; 100 out of 200 gives 0.5.
		return wheelAngle / maximumSteeringAngle;
	}

	public float GetAngle()
	{
		return wheelAngle;
	}

	public float getSteeringAxis(){
		// rotation.z is the quaternion's z component, not degrees: a 30° turn about z gives sin
		// 15° ≈ 0.26, so with speed 10 this returns about -2.6, and the result is clamped to ±5.
		float new_Pos = -transform.rotation.z * speed;
		new_Pos = Mathf.Clamp (new_Pos, -5, 5);
		return new_Pos;
	}


    void Start()
    {
		
		// setting the maximum angle to which the wheel can be steerd
		if (GameManager.GetInstance.isBonusLevel) {
			// Bonus levels use a smaller limit and swap the visuals: the first child's image is
			// hidden, this object's own image is made transparent, and the second child's image is
			// shown.
			maximumSteeringAngle = 35f;
			transform.GetChild (0).GetComponent<Image>().enabled = false;
			GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
			transform.GetChild (1).GetComponent<Image>().enabled = true;
		} else {
			maximumSteeringAngle = 200f;
		}
        rectT = UI_Element.rectTransform;
        InitEventsSystem();
    }


    void Update()
    {

        
		// The step is a fixed 50 degrees per frame and is not scaled by time, so 120 goes to 70,
		// then 20, then 0.
		if((!wheelBeingHeld) && (!Mathf.Approximately(0f, wheelAngle)))
		{
			float deltaAngle = 50f;

			if(Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle)){
				wheelAngle = 0f; //avoid overshooting from 0 back to the same sign it came
			}
			else if(wheelAngle > 0){
				wheelAngle -= deltaAngle;
			}
			else{
				wheelAngle += deltaAngle;
			}
		}       
			

		// apply the UI rotation
        rectT.localEulerAngles = Vector3.back * wheelAngle;
    }

    /// <summary>
    /// Adds pointer-down, drag and pointer-up entries to the wheel graphic's EventTrigger, creating
    /// the component if it is missing; each call appends another set, and Start calls it once.
    /// </summary>
    private void InitEventsSystem()
    {
        // TRYING TO FIND TRIGGER COMPONENT
        EventTrigger eventTrigger = UI_Element.gameObject.GetComponent<EventTrigger>();
        // IF IT'S NULL, CREATE ONE
        if (eventTrigger == null)
            eventTrigger = UI_Element.gameObject.AddComponent<EventTrigger>();

        // CREATING AN ENTRY FOR ONCLICK EVENT
        if (eventTrigger.triggers == null)
            eventTrigger.triggers = new System.Collections.Generic.List<EventTrigger.Entry>();

        EventTrigger.Entry onPress = new EventTrigger.Entry();
        EventTrigger.TriggerEvent tEventPress = new EventTrigger.TriggerEvent();


        UnityEngine.Events.UnityAction<BaseEventData> callBackPress = new UnityEngine.Events.UnityAction<BaseEventData>(PressEvent);
        tEventPress.AddListener(callBackPress);
        onPress.eventID = EventTriggerType.PointerDown;
        onPress.callback = tEventPress;


        eventTrigger.triggers.Add(onPress);

        EventTrigger.Entry onDrag = new EventTrigger.Entry();
        EventTrigger.TriggerEvent tEventDrag = new EventTrigger.TriggerEvent();


        UnityEngine.Events.UnityAction<BaseEventData> callBackDrag = new UnityEngine.Events.UnityAction<BaseEventData>(DragEvent);
        tEventDrag.AddListener(callBackDrag);
        onDrag.eventID = EventTriggerType.Drag;
        onDrag.callback = tEventDrag;

        eventTrigger.triggers.Add(onDrag);

        EventTrigger.Entry onRelease = new EventTrigger.Entry();
        EventTrigger.TriggerEvent tEventRelease = new EventTrigger.TriggerEvent();


        UnityEngine.Events.UnityAction<BaseEventData> callBackRelease = new UnityEngine.Events.UnityAction<BaseEventData>(ReleaseEvent);
        tEventRelease.AddListener(callBackRelease);
        onRelease.eventID = EventTriggerType.PointerUp;
        onRelease.callback = tEventRelease;

        eventTrigger.triggers.Add(onRelease);
    }

    public void PressEvent(BaseEventData eventData)
    {
        
		// centerPoint is the wheel's screen position, found through the press camera, and
		// wheelPrevAngle is the unsigned angle from straight up to the touch; every drag measures
		// against both.
		Vector2 clickPoint = ((PointerEventData)eventData).position;

        wheelBeingHeld = true;
        centerPoint = RectTransformUtility.WorldToScreenPoint(((PointerEventData)eventData).pressEventCamera, rectT.position);
        wheelPrevAngle = Vector2.Angle(Vector2.up, clickPoint - centerPoint);
    }

    public void DragEvent(BaseEventData eventData)
    {
        Vector2 dragPoint = ((PointerEventData)eventData).position;
        // Vector2.Angle is unsigned (0 to 180), so the side of centre gives the sign: on the
        // right, moving from 30° to 50° from up adds 20, and on the left the same change subtracts
        // 20.
        float newAngle = Vector2.Angle(Vector2.up, dragPoint - centerPoint);

        // Within 20 pixels of centre the angle is not added, but wheelPrevAngle still updates, so
        // leaving that zone causes no jump.
        if (Vector2.Distance(dragPoint, centerPoint) > 20f)
        {
            if (dragPoint.x > centerPoint.x)
                wheelAngle += (newAngle - wheelPrevAngle);
            else
                wheelAngle -= (newAngle - wheelPrevAngle);
        }
        wheelAngle = Mathf.Clamp(wheelAngle, -maximumSteeringAngle, maximumSteeringAngle);
        wheelPrevAngle = newAngle;
    }
		

    public void ReleaseEvent(BaseEventData eventData)
    {
        // The release point counts as a last drag before the wheel is let go and starts returning.
        DragEvent(eventData);

        wheelBeingHeld = false;
        print("drag steer 1");
		// Tutorial stage 1 ends on the first wheel release: the stage becomes 2 and is saved, and
		// the panel's second child is hidden while the third is shown.
		if (GameContol.Insatnce && GameContol.Insatnce.tutorialCount == 1) {
			GameContol.Insatnce.tutorialCount = 2;
			PlayerPrefs.SetInt ("tutorialCount", GameContol.Insatnce.tutorialCount);
			GameContol.Insatnce.TutorialPannal.transform.GetChild (2).gameObject.SetActive (true);
			GameContol.Insatnce.TutorialPannal.transform.GetChild (1).gameObject.SetActive (false);

		}
    }

}
