/*
 * Drives an AI car around a loop of waypoints with four wheel colliders, working on a timer
 * through gameLoop rather than every frame. On each tick it sets motor torque from a set of boost
 * and slow-down flags. It then steers toward the current waypoint, unless the sensor rays found an
 * obstacle on the previous tick, and moves on to the next waypoint when close. A separate
 * ten-second check switches the car to rear-wheel reverse when it has barely moved, and a static
 * flag lets outside code hold every AI car on light brakes. Trigger zones tagged Speed_Down,
 * Speed_Up and Bus_End change the speed cap, start a torque boost, and start a countdown that
 * moves the car several waypoints back.
 */
using UnityEngine;
using System;

public class AICarController : MonoBehaviour {

    /// <summary>
    /// Static, so every AI car reads the same value; while it is true each car's gameLoop only
    /// brakes and then returns.
    /// </summary>
    public static bool isPlayerMovingReverse = false;
    public bool isNeedmaxtorque;
    public bool isUseWheelEffect;
    public Transform dummyGameobjet;
    public float maxSteerAngle;
    public float maxTorque;
    public float maxBreakTorque;
    public float turningSpeed;
    public float maxSpeed;
    public float minSpeed;
    public float rayDistance;
    public float currentSpeed;
    public float maxReverseTorque;
    public float gameLoopTimeDelay;
    public WheelCollider frontLeft;
    public WheelCollider frontRight;
    public WheelCollider backLeft;
    public WheelCollider backRight;
    public Transform sesnoresParentTransform; 
    public Transform wayPointParent; 
    public int currentPathIndex = 0;
    public int maxPathCount;
    private float targetSteerAngle;
    private Vector3 targetPos;
    private Transform middleSensor;
    private Transform leftSensor;
    private Transform rightSensor;
    private Transform leftAngleSensor;
    private Transform rightAngleSensor;
    private bool isAvoidingObstacles = false;
    private bool isReverseMoving = false;
    private bool isSpeedDown = false;
    private Vector3 deltaPos;

    /// <summary>
    /// Lowered centre of mass, applied to the Rigidbody in Start.
    /// </summary>
    private Vector3 centerofMass = new Vector3(0f, -0.5f, 0f);
    /// <summary>
    /// Rests below zero; incrementCountDown sets it to 2, each waypoint reached counts it down, and
    /// onBusPass acts only when it reaches exactly 0.
    /// </summary>
    private int countDownToChangeLane = -1;
    private Rigidbody rb;
    private const int MAX_COUNT_DOWN_TO_CHANGE_POS = 2;
    private Transform frontLeftWheelRotation;
    private Transform frontRightWheelRotation;
    private Transform backLeftWheelrotation;
    private Transform backRightWheelRotation;

    private float minTorque;
    private float originalTorque;

    private const float MAX_FORCE_APPLY_TIME_LIMIT = 2f;
    private bool isUseMaxForce = false;
    private bool isUseFullTorque = false;

    private bool isBreakApplied = false;

	// Use this for initialization
	void Start () {

        // originalTorque keeps the inspector value because drive() overwrites maxTorque with
        // boosted multiples on every tick.
        minTorque = maxTorque * 0.4f;
        originalTorque = maxTorque;

        if (isUseWheelEffect) {
            frontLeftWheelRotation = transform.Find("Wheels/fl").gameObject.transform;
            frontRightWheelRotation = transform.Find("Wheels/fr").gameObject.transform;
            backLeftWheelrotation = transform.Find("Wheels/bl").gameObject.transform;
            backRightWheelRotation = transform.Find("Wheels/br").gameObject.transform;
        }

        // Renames every waypoint to its child index, so the eighth child is named "7".
        for (int i = 0; i < wayPointParent.childCount; i++){
            wayPointParent.GetChild(i).gameObject.name = "" + i;
        }

        rb = GetComponent<Rigidbody>();
        maxPathCount = wayPointParent.childCount;
        // currentPathIndex must be a valid child index here, because GetChild is called before any
        // loop starts.
        targetPos = wayPointParent.GetChild(currentPathIndex).gameObject.transform.position;
        GetComponent<Rigidbody>().centerOfMass = centerofMass;
        middleSensor = sesnoresParentTransform.Find("Middle");
        leftSensor = sesnoresParentTransform.Find("Left");
        rightSensor = sesnoresParentTransform.Find("Right");
        leftAngleSensor = sesnoresParentTransform.Find("Left_Angle");
        rightAngleSensor = sesnoresParentTransform.Find("Right_Angle");
        // Baseline position for the first crash check.
        deltaPos = this.transform.position;

        // Falls back to 0.2 s so the repeating gameLoop always gets a positive interval.
        if (gameLoopTimeDelay <= 0f) {
            gameLoopTimeDelay = 0.2f;
        }

        // gameLoop first runs at 0.1 s and then every gameLoopTimeDelay seconds; the crash check
        // first runs at 10 s and then every 10 s. The car starts with a torque boost.
        InvokeRepeating("gameLoop", 0.1f, gameLoopTimeDelay);
        InvokeRepeating("checkifCrash", 10f, 10f);
        applyMaxTorque();
	}

    private void gameLoop() {

        // While the shared flag is set, the car brakes once (isBreakApplied guards this) and skips
        // driving, steering and sensors.
        if (isPlayerMovingReverse) {
            if (!isBreakApplied) {
                isBreakApplied = true;
                applyBreaks();
            }
            return;
        } else if (isBreakApplied){
            // On the first tick after the flag clears, the brakes are released and drive() uses
            // five times the original torque for 2 s; the IsInvoking check stops a second timer
            // from being queued.
            isBreakApplied = false;
            releaseBreak();
            isUseFullTorque = true;
            if (!IsInvoking("useFullTorque"))
                Invoke("useFullTorque", MAX_FORCE_APPLY_TIME_LIMIT);
        }

        // While reversing, only reverse torque is applied; waypoints, steering and sensors stay
        // frozen until checkifCrash clears the mode.
        if (isReverseMoving) {
            reverseMove();
        } else {
            drive();
            // isAvoidingObstacles comes from castSensorRays on the previous tick, so while an
            // obstacle is in view the waypoint steering does not overwrite the avoidance angle.
            if (!isAvoidingObstacles) {
                steerAngle();
            }
            smoothTurnWheel();
            checkPos();
            castSensorRays();
        }

        if (isUseWheelEffect) {
            updateWheel();
        }
    }

    /// <summary>
    /// Reverse mode always ends here. It starts again for the next 10 s only if the car moved less
    /// than 2 units since the previous check, and the front wheels are straightened first.
    /// </summary>
    private void checkifCrash() {
        isReverseMoving = false;
        if (Vector3.Distance(transform.position, deltaPos) < 2f) {
            frontLeft.steerAngle = 0;
            frontRight.steerAngle = 0;
            isReverseMoving = true;
        }
        deltaPos = this.transform.position;
    }

    private void drive() {
        // Circumference times rpm is distance per minute. For example, radius 0.5 and 300 rpm give
        // 2π·0.5·300 ≈ 942 per minute, and ×60/1000 ≈ 56.5, which is km/h when units are metres.
        currentSpeed = 2 * Mathf.PI * backLeft.radius * backLeft.rpm * 60 / 1000;
        float curMaxSpeed = maxSpeed;

        // In a slow zone only the cap drops to minSpeed, and maxTorque keeps whatever the last
        // tick set. Otherwise a boost raises torque to 3× the original while isNeedmaxtorque is
        // set, or 1.4× without it, and with no boost torque goes back to the original.
        if (isSpeedDown) {
            curMaxSpeed = minSpeed;
        } else if (isUseMaxForce) {
            if (isNeedmaxtorque)
                maxTorque = originalTorque * 3;
            else
                maxTorque = originalTorque * 1.4f;
        } else {
            maxTorque = originalTorque;
        }

        // The full-torque window after braking overrides every other choice with 5× the original.
        if (isUseFullTorque) {
            maxTorque = originalTorque * 5f;
        }

        // Torque is written only below the cap; above it the wheels keep the last torque written,
        // because nothing here sets it to zero.
        if (currentSpeed < curMaxSpeed) {
            backLeft.motorTorque = maxTorque;
            backRight.motorTorque = maxTorque;
            frontLeft.motorTorque = maxTorque;
            frontRight.motorTorque = maxTorque;
        }
    }

    /// <summary>
    /// Only the rear wheels are driven in reverse; the front wheels let go of drive's torque.
    /// </summary>
    private void reverseMove() {
        backLeft.motorTorque = -maxReverseTorque;
        backRight.motorTorque = -maxReverseTorque;
        frontLeft.motorTorque = 0;
        frontRight.motorTorque = 0;
    }

    private void checkPos() {
        // Within 10 units the target moves to the next waypoint and wraps from the last one to 0
        // (index 19 of 20 becomes 0); onBusPass then counts down its move.
        if (Vector3.Distance(transform.position, targetPos) < 10f) {
            currentPathIndex++;
            if (currentPathIndex >= maxPathCount) {
                currentPathIndex = 0;
            }
            targetPos = wayPointParent.GetChild(currentPathIndex).gameObject.transform.position;
            onBusPass();
        }
    }

    private void castSensorRays() {
        // Rays are tried in a fixed order and the first hit wins: left, right, left angle, right
        // angle, middle. Left-side hits give a positive value, which steers right, and right-side
        // hits give a negative one.
        float outValue = 0f;
        RaycastHit hit;
        if (Physics.Raycast(leftSensor.position, leftSensor.forward, out hit, rayDistance)) {
            outValue = 1f;
        }
        else if (Physics.Raycast(rightSensor.position, rightSensor.forward, out hit, rayDistance)) {
            outValue = -1f;
        }
        else if (Physics.Raycast(leftAngleSensor.position, leftAngleSensor.forward, out hit, rayDistance)) {
            outValue = 0.5f;
        }
        else if (Physics.Raycast(rightAngleSensor.position, rightAngleSensor.forward, out hit, rayDistance)) {
            outValue = -0.5f;
        }
        else if (Physics.Raycast(middleSensor.position, middleSensor.forward, out hit, rayDistance)) {
            // For the middle ray, the side comes from the sign of the x component of the hit
            // surface's world-space normal.
            if (hit.normal.x < 0) {
                outValue = -1f;
            } else {
                outValue = 1f;
            }
        }

        // outValue stays 0 when nothing was hit, so the short-circuit never reads hit.collider
        // without a hit. Zones with these three tags are not treated as obstacles. With
        // maxSteerAngle 30, a left-angle hit sets a target of 15.
        if (outValue != 0f && !hit.collider.gameObject.CompareTag("Speed_Up") && 
            !hit.collider.gameObject.CompareTag("Bus_End") && !hit.collider.gameObject.CompareTag("Speed_Down")) {
            isAvoidingObstacles = true;
            targetSteerAngle = (outValue * maxSteerAngle);
        } else {
            isAvoidingObstacles = false;
        }
    }

    private void steerAngle() {
        // This is the waypoint in the car's local space, and x over length is the sideways share
        // of the direction. Local (5, 0, 5) gives 5 / 7.07 ≈ 0.71, and times maxSteerAngle 30
        // gives about 21.
        Vector3 relativeVector = transform.InverseTransformPoint(wayPointParent.GetChild(currentPathIndex).gameObject.transform.position);
        targetSteerAngle = (relativeVector.x / relativeVector.magnitude) * maxSteerAngle;
    }

    private void smoothTurnWheel() {
        // Time.deltaTime is the frame's delta, not gameLoopTimeDelay, so each tick moves only part
        // of the way. With a delta of 0.02 and turningSpeed 5, t is 0.1 and an angle of 0 heading
        // toward 30 becomes 3.
        frontLeft.steerAngle = Mathf.Lerp(frontLeft.steerAngle, targetSteerAngle, Time.deltaTime * turningSpeed);
        frontRight.steerAngle = Mathf.Lerp(frontRight.steerAngle, targetSteerAngle, Time.deltaTime * turningSpeed);
    }

    /// <summary>
    /// Light braking on all four wheels, held until releaseBreak runs.
    /// </summary>
    private void applyBreaks() {
        frontLeft.brakeTorque = 0.05f;
        frontRight.brakeTorque = 0.05f;
        backLeft.brakeTorque = 0.05f;
        backRight.brakeTorque = 0.05f;
    }

    void OnTriggerEnter(Collider other) {
        // A speed-down zone caps the speed and taps the brakes for 0.5 s; the cap lasts until a
        // Speed_Up zone clears it and restarts the torque boost.
        if (other.gameObject.CompareTag("Speed_Down")) {
            isSpeedDown = true;
            frontLeft.brakeTorque = 0.03f;
            frontRight.brakeTorque = 0.03f;
            backLeft.brakeTorque = 0.03f;
            backRight.brakeTorque = 0.03f;
            Invoke("releaseBreak", 0.5f);
        } else if (other.gameObject.CompareTag("Speed_Up")) {
            isSpeedDown = false;
            applyMaxTorque();
        } else if (other.gameObject.CompareTag("Bus_End")) {
            incrementCountDown();
        }
    }

    private void releaseBreak() {
        frontLeft.brakeTorque = 0f;
        frontRight.brakeTorque = 0f;
        backLeft.brakeTorque = 0f;
        backRight.brakeTorque = 0f;
    }

    private void incrementCountDown() {
        // Starts a countdown only when none is pending, so more Bus_End zones before the move do
        // not push it back.
        if (countDownToChangeLane <= 0) {
            countDownToChangeLane = MAX_COUNT_DOWN_TO_CHANGE_POS;
        }
    }

    /// <summary>
    /// The countdown rests below zero and only reaches 0 on the second waypoint after a Bus_End.
    /// The car then jumps back 4–7 waypoints (the upper bound of Random.Range is exclusive). With
    /// 20 waypoints and index 2 minus 5: -3 + 20 = 17.
    /// </summary>
    public void onBusPass() {
        countDownToChangeLane--;
        if (countDownToChangeLane == 0){

            currentPathIndex -= UnityEngine.Random.Range(4, 8);
            while (currentPathIndex < 0) {
                currentPathIndex += wayPointParent.childCount;
            }

            targetPos = wayPointParent.GetChild(currentPathIndex).gameObject.transform.position;
            // The car is placed 1 unit above the chosen waypoint, then turned to face the next one
            // with all velocity cleared, so it starts from rest on the path.
            transform.position = new Vector3(targetPos.x, targetPos.y + 1, targetPos.z);
            currentPathIndex++;
            if (currentPathIndex >= wayPointParent.childCount) {
                currentPathIndex = 0;
            }
            targetPos = wayPointParent.GetChild(currentPathIndex).gameObject.transform.position;
            transform.LookAt(targetPos);
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Copies each wheel collider's simulated pose onto its visible wheel; these wheel transforms
    /// exist only if isUseWheelEffect was set at Start.
    /// </summary>
    private void updateWheel() {
        Vector3 position;
        Quaternion rotation;
        // front left
        frontLeft.GetWorldPose(out position, out rotation);
        frontLeftWheelRotation.position = position;
        frontLeftWheelRotation.rotation = rotation;

        //front right
        frontRight.GetWorldPose(out position, out rotation);
        frontRightWheelRotation.position = position;
        frontRightWheelRotation.rotation = rotation;

        //back left
        backLeft.GetWorldPose(out position, out rotation);
        backLeftWheelrotation.position = position;
        backLeftWheelrotation.rotation = rotation;

        //back right
        backRight.GetWorldPose(out position, out rotation);
        backRightWheelRotation.position = position;
        backRightWheelRotation.rotation = rotation;
    }

    /// <summary>
    /// If isNeedmaxtorque is set, the first boost lasts 10 seconds and clears the flag when it ends.
    /// Every later boost lasts 2 seconds from its own start.
    /// </summary>
    private void applyMaxTorque() {
        isUseMaxForce = true;
        // Cancelling first restarts the timer, so a new Speed_Up zone makes the boost last longer
        // instead of stacking it.
        CancelInvoke("useOriginalTorque");
        if (isNeedmaxtorque) {
            Invoke("useOriginalTorque", MAX_FORCE_APPLY_TIME_LIMIT * 5);
        }
        else {
            Invoke("useOriginalTorque", MAX_FORCE_APPLY_TIME_LIMIT);
        }
    }

    /// <summary>
    /// Ends the boost; clearing isNeedmaxtorque makes every later boost the shorter 1.4× kind.
    /// </summary>
    private void useOriginalTorque() {
        isUseMaxForce = false;
        isNeedmaxtorque = false;
    }

    /// <summary>
    /// Ends the 2-second full-torque window started in gameLoop.
    /// </summary>
    private void useFullTorque() {
        isUseFullTorque = false;
    }
}
