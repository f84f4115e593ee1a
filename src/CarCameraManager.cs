using UnityEngine;

namespace CARCONTROLLERENGINE
{
    public class CarCameraManager : MonoBehaviour
    {
        public float distance = 8f;
        public float height = 4f;

        void LateUpdate()
        {
            Transform vehicle = CarInputController.Instane.target.transform;
            transform.position = vehicle.position - vehicle.forward * distance + Vector3.up * height;
            transform.LookAt(vehicle);
        }
    }
}
