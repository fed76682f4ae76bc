/*
 * Drives an enemy car around a loop of nav points by setting steer and boost for the CarEngine
 * base, whose own Update then runs. While flag is true the body is held kinematic and no steering
 * happens. A car that stands still longer than stayTime is moved back to the previous point. Stop
 * triggers set boost to -1 to brake when the car enters them too fast.
 */
using UnityEngine;

/// <summary>
/// AI behavior for enemy cars. 
/// </summary>
public class CarAI : CarEngine
{
    public int cnp;
    private int pnp;
    public Transform[] NavPoints;
    private Transform[] navPoints;
    public int navPointDistance = 10;
    public float stopMinSpeed = 5f;
    public float stopMaxSpeed = 10f;
    private float stayTimer = 0f;
    public bool flag = true;
    public float stayTime = 3f;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        navPoints = NavPoints;
        base.Start();
        boost = 1;
    }

    public override void Update()
    {
        if (flag)
        {
            gameObject.rigidbody.useGravity = false;
            gameObject.rigidbody.isKinematic = true;
        }
        else
        {
            // This is the target's local position; Atan2(x, z) gives its yaw from the car's
            // forward axis, so local (1, 0, 1) yields 45 degrees.
            Vector3 dirToMove = transform.InverseTransformPoint(navPoints[cnp].position);
            float angleToDir = Mathf.Atan2(dirToMove.x, dirToMove.z) * Mathf.Rad2Deg;

            if (Mathf.Abs(angleToDir) > 10)
            {
                steer = Mathf.Sign(angleToDir);
            }
            else
            {
                // Within 10 degrees steering is proportional, so 6 degrees gives 0.6; beyond that
                // steer is full lock, plus or minus 1.
                steer = angleToDir * 0.1f;
            }

            if (Vector3.Distance(tform.position, navPoints[cnp].position) < navPointDistance)
            {
                pnp = cnp;
                // After the last point the index wraps to the first, and pnp keeps the point just
                // reached for ReturnToNP.
                cnp = (cnp + 1 < navPoints.Length) ? cnp + 1 : 0;
            }
            CarIsStaying();
            base.Update();
        }
    }
    private void CarIsStaying()
    {
        // A squared speed under 2, about 1.41 units per second, counts as standing still; moving
        // again resets the timer.
        if (rbody.velocity.sqrMagnitude < 2)
        {
            stayTimer += Time.deltaTime;
        }
        else
        {
            stayTimer = 0;
        }
        if (stayTimer > stayTime)
        {
            ReturnToNP();
        }
    }

    /// <summary>
    /// stuck, return to last nav point
    /// </summary>
    private void ReturnToNP()
    {
        rbody.angularVelocity = Vector3.zero;
        // Momentum is cleared so the car does not keep its old motion after it is placed back at
        // the nav point.
        rbody.velocity = Vector3.zero;
        currentEnginePower = 0;
        tform.rotation = Quaternion.identity;
        tform.position = navPoints[pnp].position;
        tform.LookAt(navPoints[cnp]);
        stayTimer = 0;
    }
    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    // braking cars
    void OnTriggerEnter(Collider col)
    {
        Vector3 localVelocity = tform.InverseTransformDirection(rbody.velocity);
        if (col.tag == "Stop" && localVelocity.z > stopMaxSpeed)
        {
            boost = -1;
        }
        else
        {
            boost = 1;
        }
    }
    void OnTriggerStay(Collider col)
    {
        Vector3 localVelocity = tform.InverseTransformDirection(rbody.velocity);
        if (col.tag == "Stop" && localVelocity.z < stopMinSpeed)
        {
            boost = 1;
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Stop")
        {
            boost = 1;
        }
    }
}
