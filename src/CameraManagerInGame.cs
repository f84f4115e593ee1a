/*
 * Keeps this object at the average position of a static list of targets, in LateUpdate so it reads
 * positions after they moved that frame. Targets are added without duplicates and removed by any
 * caller, and the static list persists across scene loads; mInstance holds the last instance to
 * wake.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameBrain.InGame
{
    public class CameraManagerInGame : MonoBehaviour
    {
        public static CameraManagerInGame mInstance;
        static List<Transform> mTargets = new List<Transform>();

        void Awake()
        {
            mInstance = this;
        }

        public static void AddTarget(Transform target)
        {
            if (!mTargets.Contains(target))
            {
                mTargets.Add(target);
            }
        }

        public static void RemoveTarget(Transform target)
        {
            mTargets.Remove(target);
        }

        void LateUpdate()
        {
            // With no targets the position is left unchanged, which also avoids dividing by a
            // count of zero.
            if (mTargets.Count == 0)
            {
                return;
            }
            Vector3 sum = Vector3.zero;
            foreach (Transform t in mTargets)
            {
                sum += t.position;
            }
            // Example: targets at x 0 and x 10 place the object at x 5.
            transform.position = sum / mTargets.Count;
        }
    }
}
