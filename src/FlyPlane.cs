/*
 * Flies a parked plane's copy round a rectangular lap from where FlyARound was called, and tells
 * the plane at each finished lap; after Return it glides back to the parked plane, tells it on
 * arrival and destroys itself.
 */
using UnityEngine;

/// <summary>
/// The flying copy of a parked plane. A lap is a 10 by 4 rectangle from the runway slot, 28 units
/// long, flown at plane.speed units a second.
/// </summary>
public class FlyPlane : MonoBehaviour
{
    const float LAP = 28f;

    [HideInInspector]
    public Plane plane;
    [HideInInspector]
    public bool returning;

    Vector3 start;
    float distance;
    bool flying;

    public void FlyARound()
    {
        start = transform.position;
        distance = 0;
        flying = true;
    }

    public void Return()
    {
        returning = true;
        flying = false;
    }

    void Update()
    {
        if (flying)
        {
            distance += plane.speed * Time.deltaTime;
            if (distance >= LAP)
            {
                // Subtracting rather than zeroing keeps the frame's overshoot, so laps stay 28
                // units apart.
                distance -= LAP;
                plane.FinishRound();
            }
            float d = distance;
            // Each leg maps the distance to a point: for example, d = 20 gives (4, 4, 0) on the
            // top edge, heading back.
            Vector3 offset = d < 10 ? new Vector3(d, 0, 0) : d < 14 ? new Vector3(10, d - 10, 0) : d < 24 ? new Vector3(24 - d, 4, 0) : new Vector3(0, LAP - d, 0);
            transform.position = start + offset;
        }
        else if (returning)
        {
            transform.position = Vector3.MoveTowards(transform.position, plane.transform.position, plane.speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, plane.transform.position) < 0.001f)
            {
                plane.OnCompleteReturn();
                Destroy(gameObject);
            }
        }
    }
}
