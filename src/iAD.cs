/*
 * Removes this component from its object on the first frame.
 */
using UnityEngine;

public class iAD : MonoBehaviour
{
	public static iAD Instance;

    private void Start()
    {
        Destroy(this);
    }
}
