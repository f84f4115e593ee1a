/*
 * Shakes its own transform sideways for a short time, then puts it back. The last instance to run
 * Awake is reachable through Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake Instance;

    public float magnitude = 0.25f;
    public float duration = 0.2f;

    void Awake()
    {
        Instance = this;
    }

    IEnumerator Shake()
    {
        Vector3 originalPos = this.transform.localPosition;

        float delta = 0f;

        while (delta < duration)
        {
            float x = Random.Range(-0.5f, 0.5f) * magnitude;
            float y = 0f;

            // The offset replaces the position instead of adding to it. x ranges within
            // ±magnitude/2, so ±0.125 at the default, and y stays 0.
            this.transform.localPosition = new Vector3(x, y, originalPos.z);

            delta += Time.deltaTime;

            yield return null;
        }

        this.transform.localPosition = originalPos;
    }

    public void ShakeCamera()
    {
        StartCoroutine(Shake());
    }
}
