/*
 * Pauses physics globally: setting pause zeroes every active Rigidbody and makes each kinematic,
 * and clearing it makes them dynamic again from rest.
 */
using UnityEngine;

namespace CARCONTROLLERENGINE
{
    public class RigidbodyPause : MonoBehaviour
    {
        public static RigidbodyPause Instance;
        private bool paused;

        void Awake()
        {
            Instance = this;
        }

        public bool pause
        {
            get { return paused; }
            set
            {
                paused = value;
                // FindObjectsOfType finds only active objects, so bodies that are inactive or
                // created later are not changed.
                foreach (Rigidbody rb in FindObjectsOfType<Rigidbody>())
                {
                    rb.velocity = Vector3.zero;
                    // Resuming sets isKinematic false on every body found, including bodies that
                    // were kinematic before the pause.
                    rb.isKinematic = value;
                }
            }
        }
    }
}
