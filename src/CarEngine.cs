using UnityEngine;

/// <summary>
/// Drives the car's rigidbody along its forward with the engine's power: ahead on boost 1, braking
/// on -1; steer (-1..1) turns it.
/// </summary>
public class CarEngine : MonoBehaviour
{
    public float enginePower = 20f;
    public float maxSpeed = 15f;
    public float turnSpeed = 180f;
    public float steer;
    public float boost;
    public float currentEnginePower;
    protected Transform tform;
    protected Rigidbody rbody;

    public virtual void Awake()
    {
        tform = transform;
        rbody = rigidbody;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        currentEnginePower = boost * enginePower;
    }

    public virtual void FixedUpdate()
    {
        if (rbody.isKinematic)
        {
            return;
        }
        // The wheels grip: the car keeps only its speed along its forward, and turns by steer.
        float forwardSpeed = Mathf.Clamp(Vector3.Dot(rbody.velocity, tform.forward), -maxSpeed, maxSpeed);
        tform.Rotate(Vector3.up, steer * turnSpeed * Time.deltaTime);
        rbody.velocity = tform.forward * forwardSpeed;
        rbody.AddForce(tform.forward * currentEnginePower);
    }
}
