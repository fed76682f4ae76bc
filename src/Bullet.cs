/*
 * Moves a projectile and, for a player shot, tests hits on enemy vehicles by raycast. Enemy shots
 * get their type flags and direction from EnemyShoot or FlyEmptyShoot, and Damage judges them when
 * they enter its trigger. A player shot signals a hit by setting fields on the struck EnemyShoot,
 * which applies them in its own next Update.
 */
using UnityEngine;

/// <summary>
/// Bullet fired by the player or by enemies
/// </summary>
public class Bullet : MonoBehaviour
{
    private int countHit = 10;
    public bool tank;
    public bool car; 
    public bool btr;
    public bool Helic;
    public bool shotFlash;//flash on destrucion
    public GameObject flash;
    public bool x3 = false;
    public Vector3 direction;
    public bool player = false;
    public Vector3 camfor;
    public Vector3 camfor2;
    public Transform MyForwardTarget;
 	
	void Start ()
	{
        if (player)
        {
            // The aim axis is captured once here, so later turns of MyForwardTarget do not bend
            // the ray.
            camfor2 = MyForwardTarget.forward;
        }
        
	}
	
	void Update ()
	{
        if(player){
            Debug.DrawRay(transform.position, camfor2 * 40, Color.blue, 0.5f);
            RaycastHit hit;
            if (Physics.Raycast(transform.position, camfor2, out hit, 60))
            {

                // Instantiated vehicles carry the prefab name plus "(Clone)", so only spawned
                // cars, BTRs and tanks count as hits.
                if ((hit.transform.gameObject.name == "Car(Clone)" || hit.transform.gameObject.name == "BTR(Clone)" || hit.transform.gameObject.name == "Tank(Clone)") && player)
                {
                    Debug.Log("Buh!");
                    if (x3)
                    {
                        hit.transform.gameObject.GetComponent<EnemyShoot>().currentDamage = 0.6f;
                    }
                    else
                    {
                        hit.transform.gameObject.GetComponent<EnemyShoot>().currentDamage = 0.2f;
                    }
                    hit.transform.gameObject.GetComponent<EnemyShoot>().damage = true;
                    if (shotFlash)
                    {
                        GameObject obj = Instantiate(flash, new Vector3(transform.position.x, transform.position.y, transform.position.z + 2), Quaternion.identity) as GameObject;
                        Destroy(obj, 0.02f);
                    }
                    Destroy(gameObject);
                }
            }
        }
        transform.LookAt(transform.position + direction);
	}
	

}
