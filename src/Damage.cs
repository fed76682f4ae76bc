/*
 * Collects hits and pickups that enter this object's trigger into public flags that other scripts
 * poll and clear. An enemy bullet sets damage and sets curdamage from its type flags, then is
 * destroyed. A player bullet sets damage and is kept in BulletNow for the owner to remove.
 */
using UnityEngine;

public class Damage : MonoBehaviour
{

    public bool damage = false;
    public int curdamage = 2;
    public bool heal;
    public bool bulletX3;
    public bool sheld;
    public GameObject flash;
    public GameObject BulletNow;
    public bool IamEmpty = false;
	
	void Start ()
	{
	}

	void Update ()
	{
	}

    void OnTriggerEnter(Collider col)
    {
        // When IamEmpty is true, enemy bullets pass through without effect.
        if (col.tag == "bullet" && IamEmpty == false)
        {
            // The checks are separate ifs, so a bullet with several flags gets the value of the
            // last one that matches.
            if (col.GetComponent<Bullet>().tank)
            {
                curdamage = 10;
            }
            if (col.GetComponent<Bullet>().btr)
            {
                curdamage = 6;
            }
            if (col.GetComponent<Bullet>().car)
            {
                curdamage = 2;
            }
            if (col.GetComponent<Bullet>().Helic)
            {
                curdamage = 2;
            }
            damage = true;
            GameObject obj = Instantiate(flash, new Vector3(col.transform.position.x, col.transform.position.y, col.transform.position.z - 2), Quaternion.identity) as GameObject;
            Destroy(obj, 0.02f);
            Destroy(col.gameObject);
        }
        else if (col.tag == "x3")
        {

            bulletX3 = true;
            Destroy(col.gameObject);
        }
        else if (col.tag == "heal")
        {

            heal = true;
            Destroy(col.gameObject);
        }
        else if (col.tag == "sheld")
        {

            sheld = true;
            Destroy(col.gameObject);
        }
        else if (col.tag == "playerbullet")
        {
            damage = true;
            BulletNow = col.gameObject;
            Debug.Log("Fly boom");
        }
    }


}
