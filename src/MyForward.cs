using UnityEngine;

/// <summary>
/// An enemy's sight marker: it turns toward the target.
/// </summary>
public class MyForward : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        transform.LookAt(target);
    }
}
