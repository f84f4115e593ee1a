/*
 * Drives the boat each frame from the on-screen controls. The wheel value turns it, speed eases
 * toward accelerator minus brake clamped to 0..1, and the result sets the rigidbody's velocity
 * along the heading.
 */
using UnityEngine;

public class BoatManager : MonoBehaviour
{
    public BoatValuesContainer mStats;
    public float steering;
    public float speed;
    public float turnSpeed = 20f;
    public float speedChange = 0.5f;

    private Rigidbody rb;

    void Awake()
    {
        mStats = BoatValuesContainer.Find(transform);
        rb = GetComponent<Rigidbody>();
    }

    void Start()
    {
        LastParkPoint.SetShipObject(gameObject);
    }

    void Update()
    {
        steering = SteeringWheel.GetClampedValue();
        float target = Mathf.Clamp01(SteeringWheel.instance.accelerationvalue - SteeringWheel.instance.breakValue);
        // With speedChange 0.5, going from a stop to full speed (0 to 1) takes two seconds.
        speed = Mathf.MoveTowards(speed, target, speedChange * Time.deltaTime);
        transform.Rotate(Vector3.up * steering * turnSpeed * Time.deltaTime);
        // Speed is a 0..1 fraction of the cap: full speed with maxMovementSpeed 1000 gives 1 *
        // 1000 / 100 = 10 units per second.
        rb.velocity = transform.forward * speed * mStats.maxMovementSpeed / 100f;
    }
}
