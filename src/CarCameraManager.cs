using UnityEngine;

namespace CARCONTROLLERENGINE
{
    /// <summary>
    /// Follows the car from behind. While this object's ShakeCamera shakes, the camera holds the
    /// place where the shake began; the camera itself is a child, free for CameraShake's jitter.
    /// </summary>
    public class CarCameraManager : MonoBehaviour
    {
        public float distance = 8f;
        public float height = 4f;

        void LateUpdate()
        {
            if (GetComponent<ShakeCamera>().Shaking)
            {
                return;
            }
            Transform vehicle = CarInputController.Instane.target.transform;
            transform.position = vehicle.position - vehicle.forward * distance + Vector3.up * height;
            transform.LookAt(vehicle);
        }
    }
}
