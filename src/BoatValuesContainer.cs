/*
 * Holds a boat's stats, where health.x is the current health that ApplyDamage lowers but never
 * below zero, plus a speed cap and a lookup that searches the object and its parents.
 */
using UnityEngine;

public class BoatValuesContainer : MonoBehaviour
{
    public Vector2 health = new Vector2(100, 100);
    public float maxMovementSpeed = 1000;

    public void ApplyDamage(float amount)
    {
        health.x = Mathf.Max(0, health.x - amount);
    }

    public static BoatValuesContainer Find(Transform trans)
    {
        return trans.GetComponentInParent<BoatValuesContainer>();
    }
}
