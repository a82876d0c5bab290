/*
 * Drives a traffic car around a ring of waypoints held under a parent transform, moving it forward
 * and steering it toward the current target on each physics step. InitializeBot must run first: it
 * records the start pose, sets the speeds and reads the starting index from the first waypoint's
 * name. A linecast between two child markers looks for cars ahead. A blocked line or a collision
 * pauses driving, and ResumeDriving restarts it through Invoke. A bot that stays stopped for too
 * long is put back at its start pose and first waypoint.
 */
using UnityEngine;

[System.Serializable]
public class BotWheel
{
    public Transform wheelGraphics;
    public float wheelRadius;
    public bool hideRadius;
    public bool isFixed;

    internal float rotation;
}
public class Bot : MonoBehaviour
{

    float speed = 5f;

    float rotationSpeed;
    Quaternion targetRotation;
    Transform target;
    int currentWaypoint;
    Transform waypointsHolder;
    Transform firstWaypoint;
    bool reverse;
    float rotationAdjustment = 6f;
    public BotWheel[] botWheels;
    Transform lineDestination;
    Transform lineStart;
    bool drive;
    float stopTime;
    float currentDistance;
    /// <summary>
    /// This is the last measured distance to the target. The value 1000 is larger than any near
    /// distance, so the first comparison after a waypoint change cannot count as moving away.
    /// </summary>
    float oldDistance = 1000;
    Vector3 initialPoz;
    Quaternion initialRotation;

    public void InitializeBot(Transform _waypointsHolder, Transform _firstWaypoint, bool _reverse)
    {
        waypointsHolder = _waypointsHolder;
        firstWaypoint = _firstWaypoint;
        reverse = _reverse;
        initialPoz = gameObject.transform.position;
        initialRotation = gameObject.transform.rotation;
        ChangeSpeed();
        // int.TryParse writes 0 when the text is not a number, so an unreadable name starts the
        // count at waypoint 0.
        int.TryParse(firstWaypoint.name.Substring(9, firstWaypoint.name.Length - 9), out currentWaypoint);

        target = firstWaypoint;
        lineDestination = transform.FindChild("LineDestination");
        lineStart = transform.FindChild("LineStart");

        drive = true;
        // The repeat interval is whatever value speed holds at this call.
        InvokeRepeating("ChangeSpeed", 5, speed);
    }
    float valueToMove;
    void FixedUpdate()
    {
        if (drive)
        {
            if (!Physics.Linecast(lineStart.position, lineDestination.position, 1 << LayerMask.NameToLayer("Car")))
            {
                Debug.DrawLine(lineStart.position, lineDestination.position, Color.green);
                stopTime = 0;
                // Inside FixedUpdate, Time.deltaTime returns the fixed step. At speed 10 and a
                // 0.02 s step, the bot moves 0.2 units forward per step.
                valueToMove = speed * Time.deltaTime;
                transform.Translate(0, 0, valueToMove);
                targetRotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
                for (int i = 0; i < botWheels.Length; i++)
                {
                    if (!botWheels[i].isFixed)
                    {
                    }
                    // The wheel turns by distance over circumference, in degrees: 0.2 units on a
                    // wheel of radius 0.5 (circumference about 3.14) gives about 22.9 degrees.
                    botWheels[i].wheelGraphics.Rotate(Vector3.right, 360 * valueToMove / (2 * Mathf.PI * botWheels[i].wheelRadius));
                }
                currentDistance = Vector3.Distance(transform.position, target.position);
                if (currentDistance < 1f)
                {
                    ChangeWaypoint();
                }
                else if (currentDistance < 3)
                {
                    // Within 3 units, a distance larger than the last step's means the bot passed
                    // the waypoint without coming within 1 unit, so it moves on anyway; 2.1 after
                    // 2.0 switches.
                    if (currentDistance > oldDistance)
                    {
                        ChangeWaypoint();
                    }
                    else
                    {
                        oldDistance = currentDistance;
                    }
                }
                else
                {
                    oldDistance = currentDistance;
                }
            }
            else
            {
                Debug.DrawLine(lineStart.position, lineDestination.position, Color.red);
                drive = false;
                // stopTime is not cleared here, only on a clear step, so a bot that is blocked
                // again and again keeps counting toward the reset.
                Invoke("ResumeDriving", 0.05f);
            }
        }
        else
        {
            stopTime += Time.deltaTime;
            if (stopTime > 10)
            {
                Debug.Log("DISTRUS " + gameObject.name);
                // ResetBot leaves drive as it is, so moving again still depends on ResumeDriving.
                ResetBot();
                stopTime = 0;
            }
        }
    }

    void ResetBot()
    {
        gameObject.transform.position = initialPoz;
        gameObject.transform.rotation = initialRotation;
        int.TryParse(firstWaypoint.name.Substring(9, firstWaypoint.name.Length - 9), out currentWaypoint);

        target = firstWaypoint;
    }

    void ResumeDriving()
    {
        drive = true;
        // Each resume cuts speed by a tenth, so repeated stops slow the bot down until ChangeSpeed
        // runs again. Rotation speed follows at six times the speed.
        speed = speed * 0.9f;
        rotationSpeed = speed * rotationAdjustment;
    }

    void ChangeSpeed()
    {
        speed = Random.Range(5, 10);
        speed = 10f;
        rotationSpeed = speed * rotationAdjustment;
    }

    void ChangeWaypoint()
    {
        oldDistance = 1000;
        if (reverse)
        {
            currentWaypoint--;
        }
        else
        {
            currentWaypoint++;
        }

        // Going forward wraps to 0 after the last waypoint, childCount - 1, and going back wraps
        // to childCount - 1.
        if (currentWaypoint >= waypointsHolder.childCount)
        {
            currentWaypoint = 0;
        }
        if (currentWaypoint < 0)
        {
            currentWaypoint = waypointsHolder.childCount - 1;
        }

        int number;
        for (int i = 0; i < waypointsHolder.childCount; i++)
        {
            // The number after the first nine characters, read as for the first waypoint, must
            // equal currentWaypoint.
            if (int.TryParse(waypointsHolder.GetChild(i).name.Substring(9), out number) && number == currentWaypoint)
            {
                target = waypointsHolder.GetChild(i);
                break;
            }
        }
    }

    void StopBot(float resumeTime)
    {
        // Only a driving bot schedules a resume, so OnCollisionStay firing on every step does not
        // queue more calls.
        if (drive)
        {
            drive = false;
            Invoke("ResumeDriving", resumeTime);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        StopBot(5);
    }

    void OnCollisionStay(Collision other)
    {
        StopBot(5);
    }

    void OnDrawGizmos()
    {
        for (int i = 0; i < botWheels.Length; i++)
        {
            if (!botWheels[i].hideRadius)
            {
                Gizmos.DrawWireSphere(botWheels[i].wheelGraphics.position, botWheels[i].wheelRadius);
            }
        }
    }
}
