/*
 * Puts a guide arrow each frame at a set offset from the object named ArrowToWatch, turns it
 * toward the current parking spot, and shows or hides its renderers. Start caches the parking
 * checker, the ray end point and the child renderers. Update then places, aims and tests
 * visibility in that order, because the test reads the anchor and parking spot that the first two
 * steps set. Every frame ends by raising onStatusArrow with the hidden state, whether or not that
 * state changed.
 */
using UnityEngine;

public class ArrowManager : MonoBehaviour
{
    Transform arrowRelativePosition;
    Vector3 target;
    CheckParking checkParking;
    GameObject parkingToGo;
    Transform rayDestination;
    /// <summary>
    /// True while the arrow is hidden and false while it is shown; this is the value passed to
    /// onStatusArrow.
    /// </summary>
    internal bool statusArrow;

    public delegate void StatusArrow(bool enabledArrow);
    public event StatusArrow onStatusArrow;
    void TriggerStatusArrowEvent(bool enabledArrow)
    {
        if (onStatusArrow != null)
        {
            onStatusArrow(enabledArrow);
        }
    }

    Component[] arrows;

    // Use this for initialization
    void Start()
    {
        checkParking = GameObject.Find("LevelScripts").GetComponent<CheckParking>();
        rayDestination = GameObject.Find("ToRay").transform;
        // The renderers are gathered once here, so only children that exist at Start are shown or
        // hidden later.
        arrows = GetComponentsInChildren<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        ArrowPosition(Singleton<LevelManager>.Instance.truckProperties.cameraProperties.offsetArrowY, Singleton<LevelManager>.Instance.truckProperties.cameraProperties.offsetArrowZ);
        UpdateArrow();
        CheckDistance();
    }

    private void UpdateArrow()
    {
        parkingToGo = checkParking.parkingPosition[checkParking.currentNrParking];
        // The target keeps the arrow's own height, so LookAt turns the arrow only around the
        // vertical axis.
        target = new Vector3(parkingToGo.transform.position.x, transform.position.y, parkingToGo.transform.position.z);
        gameObject.transform.LookAt(target);
    }

    private void ArrowPosition(float offsetY, float offsetZ)
    {
        arrowRelativePosition = GameObject.Find("ArrowToWatch").transform;
        gameObject.transform.position = new Vector3(arrowRelativePosition.position.x, arrowRelativePosition.position.y + offsetY, arrowRelativePosition.position.z + offsetZ);
    }
    private void CheckDistance()
    {
        // Distance is measured flat on x and z. With the anchor at (0, 5, 0) and the spot at (6,
        // 0, 8) it is 10, which is not below 10, so with no ray hit the arrow stays shown.
        Vector2 objA = new Vector2(arrowRelativePosition.position.x, arrowRelativePosition.position.z);
        Vector2 objB = new Vector2(parkingToGo.transform.position.x, parkingToGo.transform.position.z);

        RaycastHit hit;
        Ray ray = new Ray(transform.position, rayDestination.position - transform.position);
        float maxRayDistance = Vector3.Distance(rayDestination.position, transform.position);
        Debug.DrawRay(ray.origin, ray.direction * maxRayDistance, Color.blue);
        // The ray runs from the arrow to ToRay and ends at that distance. The mask covers only the
        // DamageObjects and Parking layers, and the nearest hit decides: Parking hides the arrow
        // and DamageObjects shows it.
        if (Physics.Raycast(ray, out hit, maxRayDistance, (1 << LayerMask.NameToLayer("DamageObjects")) | (1 << LayerMask.NameToLayer("Parking"))))
        {
            if (LayerMask.LayerToName(hit.collider.gameObject.layer) == "Parking")
            {
                DisableSpriteRendere();
            }
            else
            {
                EnableSpriteRendere();
            }
            Debug.DrawLine(ray.origin, hit.point, Color.red);
        }
        else if (Vector2.Distance(objB, objA) < 10)
        {
            DisableSpriteRendere();
        }
        else
        {
            EnableSpriteRendere();
        }
    }



    private void DisableSpriteRendere()
    {
        statusArrow = true;
        foreach (Renderer arrow in arrows)
        {
            arrow.enabled = false;
        }
        TriggerStatusArrowEvent(statusArrow);
    }

    private void EnableSpriteRendere()
    {
        statusArrow = false;
        foreach (Renderer arrow in arrows)
        {
            arrow.enabled = true;
        }
        TriggerStatusArrowEvent(statusArrow);
    }
}
