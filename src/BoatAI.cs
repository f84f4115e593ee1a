/*
 * Drives a boat around a loop of waypoints, taken from the children of wayPoint, and turns it away
 * from obstacles that five raycast sensors detect. On each physics step it turns toward the
 * current target unless the previous step was avoiding something. It then casts the sensor rays,
 * which may add an avoidance turn, and moves to the next waypoint once the boat is close enough.
 * Update moves the boat forward every frame. castSensorRays sets isAvoidingObstacles, and
 * FixedUpdate reads it, so an avoidance turn suppresses target steering on the next step.
 */
using UnityEngine;

public class BoatAI : MonoBehaviour
{
    
	/**************************************
	 * 	PUBLIC
	 * ***********************************/

	public int currenTargetIndex;
	public float maxSteerAngle;
	public float turningSpeed;
	public float rayDistance;
	public float MIN_DISTANSE_BETWEEN_TARGET;
	
	
	public Transform wayPoint;
    public Transform sesnoresParentTransform;
    
	public float speed;
	/**************************************
	 * 	PRIVATE
	 * ***********************************/

    private const float GAME_LOOP_TIME = .1f;
	
	private float targetSteerAngle;
	private float currentBoatAngle;
    
    private Vector3 targetPos;
    
	private Transform middleSensor;
	private Transform leftSensor;
	private Transform rightSensor;
	private Transform leftAngleSensor;
	private Transform rightAngleSensor;
    
    private bool isAvoidingObstacles;
    

	void Start(){
		// currenTargetIndex must be a valid child index of wayPoint here, and the sensor children
		// must exist under these exact names.
		targetPos = wayPoint.GetChild(currenTargetIndex).gameObject.transform.position;
        transform.rotation = Quaternion.identity;
		
		middleSensor = sesnoresParentTransform.Find("Middle");
		leftSensor = sesnoresParentTransform.Find("Left");
		rightSensor = sesnoresParentTransform.Find("Right");
		leftAngleSensor = sesnoresParentTransform.Find("Left_Angle");
		rightAngleSensor = sesnoresParentTransform.Find("Right_Angle");
	}

	void FixedUpdate()
	{
		if (!isAvoidingObstacles)
		{			
			steerAngle();
		}
		
		castSensorRays();
		
		checkPos();
	}
	
	// Update is called once per frame
	void Update ()
	{
			
		moveBoat();
	}
	
	void gameLoop(){
		

	}
	
	void castSensorRays(){		
		
		float avoidanceAngle = 0f;
        RaycastHit hit;
		
		// Only the first sensor that hits counts, in this order: left (+1), right (-1), left angle
		// (+0.5), right angle (-0.5), then middle.
		if ( Physics.Raycast (leftSensor.position, leftSensor.forward, out hit, rayDistance) )
		{
			avoidanceAngle = 1f;
		}
		else if ( Physics.Raycast (rightSensor.position, rightSensor.forward, out hit, rayDistance) )
		{
			avoidanceAngle = -1f;
		}
		else if ( Physics.Raycast (leftAngleSensor.position, leftAngleSensor.forward, out hit, rayDistance) )
		{
			avoidanceAngle = .5f;
		}
		else if ( Physics.Raycast (rightAngleSensor.position, rightAngleSensor.forward, out hit, rayDistance) )
		{
			avoidanceAngle = - .5f;
		}
		else if ( Physics.Raycast (middleSensor.position, middleSensor.forward, out hit, rayDistance) )
		{
			// The middle sensor picks a side from the sign of the hit surface's world-space normal
			// x.
			if (hit.normal.x < 0)
			{
				avoidanceAngle = (- 1f);
			}
			else
			{
				avoidanceAngle = (+1f);
			}
		}


		
		if (avoidanceAngle != 0 )
		{
			isAvoidingObstacles = true;
			targetSteerAngle = (avoidanceAngle * maxSteerAngle);
			// The turn is applied on every step while a hit persists, so with maxSteerAngle 30 a
			// left hit turns the boat 30 degrees per FixedUpdate.
			transform.Rotate(Vector3.up * targetSteerAngle);
		}
		else
		{
			isAvoidingObstacles = false;	
		}
	}
	
	void moveBoat(){
		// The boat moves along its own facing at speed units per second.
		transform.Translate(Vector3.forward * speed * Time.deltaTime );


	}
	
	void steerAngle()
	{
		Vector3 transPos = transform.InverseTransformPoint(targetPos);
		
		// x over distance gives a value from -1 to 1, so a target at local (3,0,4) gives 0.6 ×
		// maxSteerAngle each step.
		targetSteerAngle = (transPos.x / transPos.magnitude) * maxSteerAngle;
		transform.Rotate(Vector3.up * targetSteerAngle);
	}
    
    void checkPos(){
		if (Vector3.Distance(transform.position, targetPos)< MIN_DISTANSE_BETWEEN_TARGET)
		{
			currenTargetIndex++;
			// Past the last child the index wraps to 0, so the route loops.
			if(currenTargetIndex>=wayPoint.childCount)
			{
				currenTargetIndex = 0;
			}
			
			targetPos = wayPoint.GetChild(currenTargetIndex).position;
            
		}
    }
	
}
