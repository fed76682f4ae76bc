using UnityEngine;

/// <summary>
/// A road segment: where an enemy can stand (Resp), the route a car can drive (NavPoints), and
/// the enemy placed on it, which it takes in.
/// </summary>
public class InitLoca : MonoBehaviour
{
    public Transform myPlayer;
    public bool canResp;
    public Transform Resp;
    public bool canDrive;
    public Transform[] NavPoints;
    public GameObject NewEnemy;
    public bool addEnemy;

    void Update()
    {
        if (addEnemy)
        {
            NewEnemy.transform.parent = transform;
            addEnemy = false;
        }
    }
}
