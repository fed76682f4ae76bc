/*
 * Plays a one-shot tilt back and forth around the z axis. Rotate() vibrates the device and starts
 * mode 1, and Update steps through modes 1 to 4 at Speed degrees per second before stopping.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour {

	bool enable = false;
	int mode = 0;

	public float Speed = 0.5F;
	public float Angle = 2;
	public float Treshold = 1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!enable) {
			return;
		}
		Vector3 axis = Vector3.forward;
		switch (mode) {
		case 1:
				transform.Rotate(axis, - Speed*Time.deltaTime);
				// eulerAngles.z reads 0 to 360, so a tilt of -Angle shows as 360-Angle: with Angle
				// 2, mode 2 starts below 358. Mode 3 ends once z wraps past zero above 180.
				if (transform.rotation.eulerAngles.z < 360 - Angle)
				{
					mode = 2;
				}
				break;
		case 2:
			transform.Rotate(axis, Speed*Time.deltaTime);
			if (transform.rotation.eulerAngles.z < 180) {
				if (transform.rotation.eulerAngles.z > Angle) {
					mode = 3;
				}
			}
			break;
		case 3:
			if (transform.rotation.eulerAngles.z > 0) {
				if (transform.rotation.eulerAngles.z < 180) {
					transform.Rotate(axis, - Speed*Time.deltaTime);
				} else {
					mode = 4;
				}
			}
			else
			{
				mode = 4;
			}
			break;
			
		case 4:
			enable = false;
			break;
		}
	}
	
	public void Rotate () {
		enable = true;
		mode = 1;
		Handheld.Vibrate ();
	}
}
