/*
 * Turns collisions into damage for a boat, with a cooldown, and mirrors health on a fill bar.
 * OnCollisionEnter applies damage scaled by the impact speed. Update re-opens collisions once
 * maxTime has passed. Health is read as x for the current value and y for the maximum, from the
 * BoatValuesContainer found at Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoatLifeBar : MonoBehaviour
{

    private BoatValuesContainer mStats;
    public BoatManager Controler;

    public Image helthBar;
    public float dmgConst;
    public float maxTime = 2f;
    private float startTime;
    private bool hasCollided;
    private bool canCollide = true;

    // Use this for initialization
    void Start()
    {
        // Start runs before any collision is handled, so mStats is set by the time damage is
        // applied.
        this.mStats = BoatValuesContainer.Find(this.transform);
    }

    // Update is called once per frame
    void Update()
    {
        // Any collision sets hasCollided. Damage is blocked until maxTime has passed since the last
        // damaging hit, not since the last contact.
        if (!hasCollided)
        {
            return;
        }
        var passedTime = Time.time - startTime;
        if (passedTime >= this.maxTime)
        {
            this.canCollide = true;
            this.hasCollided = false;
        }
        else
        {
            this.canCollide = false;
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        // Example with maxTime 2: a hit at t=10 deals damage. Contacts up to t=12 only set the
        // flag, and damage resumes after that. Two hits before the next Update both deal damage,
        // because canCollide is only cleared in Update.
        this.hasCollided = true;
        if (!this.canCollide)
        {
            return;
        }
        this.startTime = Time.time;
        // Damage grows with the impact speed. For example, dmgConst 0.5 and a relative speed of 20
        // give 10.
        float damage = this.dmgConst * col.relativeVelocity.magnitude;
        this.mStats.ApplyDamage(damage);
        // Fill is current over maximum. For example, 60/100 gives 0.6.
        this.helthBar.fillAmount = this.mStats.health.x / this.mStats.health.y;
        Debug.Log(this.mStats.gameObject.name);
    }

    public void fullHelth()
    {
        // Sets current health to exactly 100 and keeps the maximum. With a maximum of 200, the bar
        // shows 0.5.
        this.mStats.health = new Vector2(100, this.mStats.health.y);
        helthBar.fillAmount = this.mStats.health.x / this.mStats.health.y;
    }

    /// <summary>
    /// Moves the fill from preHelth to newHelth over duration seconds, one step per frame.
    /// </summary>
    private IEnumerator UpdateHelthbar(float preHelth, float newHelth, float duration)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            float helth = Mathf.Lerp(preHelth, newHelth, (t / duration));
            this.helthBar.fillAmount = helth / this.mStats.health.y;
            yield return null;
        }
        // This stops every coroutine on this component, including any Shake still running.
        StopAllCoroutines();
    }

    IEnumerator Shake(float duration, float magnitude)
    {
        Vector3 originalPos = this.transform.localPosition;

        float delta = 0f;

        while (delta < duration)
        {
            // Offsets are around the original position, which is restored when the shake ends.
            float x = Random.Range(-1f, 1f) * magnitude;
            float y = Random.Range(-1f, 1f) * magnitude;

            this.transform.localPosition = new Vector3(originalPos.x + x, originalPos.y + y, originalPos.z);

            delta += Time.deltaTime;

            yield return null;
        }

        this.transform.localPosition = originalPos;
    }

    public void ShakeShip(float duration, float magnitude)
    {
        StartCoroutine(Shake(duration, magnitude));
    }
}
