/*
 * Moves the player car from inputs that CarInputController stores through SetInputs. FixedUpdate
 * moves speed toward zero, the forward cap or the reverse cap, turns by a share of speed, sets the
 * velocity, and reports speed and reverse state to GameContol and AICarController. Collisions
 * lower the health bar by impact speed, shake the camera and offer the ad panel at zero.
 * ResetVehicle restores the start pose, full health and the off-road check.
 */
using UnityEngine;

namespace CARCONTROLLERENGINE
{
    public enum GEAR
    {
        FRONT,
        BACK
    }

    public class CarController : MonoBehaviour
    {
        public float accelerationPower = 4f;
        public float brakePower = 10f;
        public float turnSpeed = 60f;
        public float speed;

        /// <summary>
        /// Latest inputs from SetInputs. They are only read in FixedUpdate, so values set during
        /// Update take effect on the next physics step.
        /// </summary>
        private float steering, acceleration, brake;
        private GEAR gear;
        private Rigidbody rb;
        private Vector3 startPosition;
        private Quaternion startRotation;

        void Start()
        {
            rb = GetComponent<Rigidbody>();
            startPosition = transform.position;
            startRotation = transform.rotation;
        }

        public void SetInputs(float steer, float accel, float brakeValue, GEAR currentGear)
        {
            steering = steer;
            acceleration = accel;
            brake = brakeValue;
            gear = currentGear;
        }

        void FixedUpdate()
        {
            float maxSpeed = GameContol.Insatnce.MaxSpeed;
            // Brake wins over throttle: with both pressed only braking applies, and with neither
            // the speed is left as it is.
            if (brake > 0)
            {
                // Example: brake 1 and brakePower 10 remove 10 per second, so a speed of 20
                // reaches zero in two seconds.
                speed = Mathf.MoveTowards(speed, 0, brake * brakePower * Time.deltaTime);
            }
            else if (acceleration > 0)
            {
                // In reverse gear the target is -maxSpeed, so throttle while rolling forward first
                // slows the car through zero. Inside FixedUpdate Time.deltaTime is the fixed step,
                // so accel 1 with power 4 adds 4 per second.
                speed = Mathf.MoveTowards(speed, gear == GEAR.FRONT ? maxSpeed : -maxSpeed, acceleration * accelerationPower * Time.deltaTime);
            }
            // Turning scales with speed / maxSpeed, so a stopped car does not turn and steering is
            // mirrored in reverse. At half the cap, steering 1 and turnSpeed 60 give 30 degrees
            // per second.
            transform.Rotate(Vector3.up * steering * turnSpeed * (speed / maxSpeed) * Time.deltaTime);
            rb.velocity = transform.forward * speed;

            // The factor 3.6 turns metres per second into kilometres per hour, so 10 m/s shows as
            // 36.
            GameContol.Insatnce.VehicalSpeedValue = Mathf.Abs(speed) * 3.6f;
            GameContol.Insatnce.backMove = speed < 0;
            // The flag is static, so every AI car reads the same player reverse state.
            AICarController.isPlayerMovingReverse = speed < 0;
        }

        void OnCollisionEnter(Collision col)
        {
            // Damage is impact speed over damageConstant: a 10 m/s hit with damageConstant 50
            // removes 0.2. Image clamps fillAmount to 0..1, so the bar stops at zero.
            GameContol.Insatnce.Helthbar.fillAmount -= col.relativeVelocity.magnitude / GameContol.Insatnce.damageConstant;
            GameContol.Insatnce.CheckBusDamage();
            CameraShake.Instance.ShakeCamera();
            if (GameContol.Insatnce.Helthbar.fillAmount <= 0)
            {
                GameContol.Insatnce.OnWatchAdpannal();
            }
        }

        /// <summary>
        /// Returns the car to the pose recorded in Start, with speed and velocity zero and a full
        /// health bar.
        /// </summary>
        public void ResetVehicle()
        {
            GameContol.Insatnce.Helthbar.fillAmount = 1;
            speed = 0;
            rb.velocity = Vector3.zero;
            transform.position = startPosition;
            transform.rotation = startRotation;
            // The off-road check stopped when it offered the ad; play goes on, so it starts again.
            CheckBusPosition check = GetComponentInChildren<CheckBusPosition>();
            // The IsInvoking test keeps a second repeating Check from being scheduled while one is
            // still running.
            if (!check.IsInvoking("Check"))
            {
                check.InvokeRepeating("Check", 0.1f, 2f);
            }
        }
    }
}
