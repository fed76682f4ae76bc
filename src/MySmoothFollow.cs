using UnityEngine;

/// <summary>
/// Keeps the camera at offset from the target, catching up smoothly.
/// </summary>
public class MySmoothFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(0, 6, 15);
    public float damping = 5f;

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, target.position + offset, damping * Time.deltaTime);
    }
}
