/*
 * Every two seconds, checks whether a road-tagged collider lies within five units ahead of this
 * object. A hit on road resets CountForCheck, and anything else raises it.
 */
using UnityEngine;

public class CheckBusPosition : MonoBehaviour
{
    public int CountForCheck = 0;

    // Start is called before the first frame update
    void Start()
    {
          InvokeRepeating("Check", 0.1f, 2f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Check()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.forward, out hit, 5f))
        {
            Debug.DrawLine(transform.position, hit.point, Color.red);
        }

        // A missed raycast leaves collider null, and it is counted the same way as a non-road hit.
        if (hit.collider != null)
        {
            if (hit.collider.gameObject.tag == "road")
            {
                CountForCheck = 0;
            }
            else
            {
                // Five misses raise the count to 5. The sixth consecutive miss, ten seconds after
                // the first, stops checking, empties health and asks GameContol for the watch-ad
                // panel.
                if (CountForCheck <5)
                {
                    CountForCheck++;
                }
                else
                {
                    CancelInvoke("Check");
                    GameContol.Insatnce.Helthbar.fillAmount = 0;
                    GameContol.Insatnce.OnWatchAdpannal();
                }
            }
           
        }
        else
        {
            if (CountForCheck < 5)
            {
                CountForCheck++;
            }
            else
            {
                CancelInvoke("Check");
                GameContol.Insatnce.Helthbar.fillAmount = 0;
                GameContol.Insatnce.OnWatchAdpannal();
            }
        }
    }
}
