using UnityEngine;

/// <summary>
/// Destroys bonus object if it is far away from the player
/// </summary>
public class BonusDestroy : MonoBehaviour {
	
	public float rangeDestroy = 120.0f;
    public Transform myPlayer;
	
	void Start ()
	{

	}
	void Update ()
	{
		// Destroys once the bonus is more than rangeDestroy units ahead of the player along z;
		// with the default, 120.
		if( transform.position.z - rangeDestroy > myPlayer.position.z){
			Destroy(gameObject);
		}
		
	}
}
