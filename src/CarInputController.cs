/*
 * Each frame passes the steering wheel, pedal and gear values to the CarController in target.
 * Instane holds the last instance to wake so others, such as the follow camera, can reach that
 * target.
 */
using UnityEngine;

namespace CARCONTROLLERENGINE
{
    public class CarInputController : MonoBehaviour
    {
        public static CarInputController Instane;
        public CarController target;

        void Awake()
        {
            Instane = this;
        }

        void Update()
        {
            target.SetInputs(SteeringWheel.GetClampedValue(), SteeringWheel.instance.accelerationvalue, SteeringWheel.instance.breakValue, GearController.instance.getGear());
        }
    }
}
