/*
 * Runs an enemy vehicle: keeps its health bar pinned over it on screen, turns its cannon toward
 * com and fires on a timer while com is in range. It applies the damage that Bullet signals
 * through the damage and currentDamage fields. When the slider reaches zero and the player's goFin
 * is false, it spawns an explosion and a score popup, adds the vehicle's reward to the "nowscore"
 * PlayerPrefs value and destroys itself. The tank, btr and car flags choose the reward, the
 * sounds, the damage taken and the type flag passed to each bullet.
 */
using UnityEngine;

/// <summary>
/// holds all defaults for enemy vehicle
/// </summary>
public class EnemyShoot : MonoBehaviour
{

    public GameObject BulletPrefab;
    public float BallForce;
    public Transform point;
    public float range;
    public bool tank;
    public bool car;
    public bool btr;
    public Transform cannon;
    public Transform com;
    public Transform Dulo;
    public Transform myPlayer;
    public Transform target;
    public Transform myForward;
    public Camera mainCamera;
    public GameObject flash;
    public int curScore;
    public GameObject myScore;
    public float currentDamage;
    public GameObject explosion;
    public bool damage = false;
    public UIAnchor hpBarAnchor;


    bool fire;
    float dist;
    public float delayShoot = 1.0f;
    float time;
    Vector3 myrotation;
    Vector3 myrotationdulo;

    float activetime;

    void Start()
    {
        activetime = 2f;
        curScore = PlayerPrefs.GetInt("nowscore");
        Vector3 hpBarPoint = Camera.main.WorldToScreenPoint(transform.position);
        // The offset is the screen position relative to the centre as a fraction of screen size,
        // raised by 0.08: on an 800-wide screen, x = 600 gives (600 - 400) / 800 = 0.25.
        hpBarAnchor.relativeOffset = new Vector2((hpBarPoint.x - Screen.width / 2) / Screen.width, ((hpBarPoint.y - Screen.height / 2) / Screen.height) + 0.08f);
        mainCamera = Camera.main;
        myForward.GetComponent<MyForward>().target = target;
        myrotation = cannon.localRotation.eulerAngles;
        time = delayShoot;
        if (tank)
        {
            myrotationdulo = Dulo.localRotation.eulerAngles;
        }
    }

    void Update()
    {

        // The score is read again every frame so that points added by other scripts are not
        // overwritten when this one saves.
        curScore = PlayerPrefs.GetInt("nowscore");
        Vector3 hpBarPoint = Camera.main.WorldToScreenPoint(transform.position);
        hpBarAnchor.relativeOffset = new Vector2((hpBarPoint.x - Screen.width / 2) / Screen.width, ((hpBarPoint.y - Screen.height / 2) / Screen.height) + 0.08f);
        activetime -= Time.deltaTime;
        hpBarAnchor.gameObject.SetActive(true);
        // The bar's slider becomes fully opaque only two seconds after Start.
        if (activetime <= 0)
        {
            hpBarAnchor.GetComponentInChildren<UISlider>().alpha = 1f;
        }
        if (damage)
        {
            SoundPlayer.PlaySound("torpedo_shot");
            if (tank)
            {
                currentDamage = 0.25f;
            }
            if (btr)
            {
                currentDamage = 0.35f;
            }
            if (car)
            {
                currentDamage = 0.75f;
            }
            // A tank takes 0.25 per hit, so four hits bring a slider at 1 down to zero.
            hpBarAnchor.GetComponentInChildren<UISlider>().value -= currentDamage;
            damage = false;
        }
        if (hpBarAnchor.GetComponentInChildren<UISlider>().value <= 0 && !myPlayer.GetComponent<Player>().goFin)
        {

            GameObject obj = Instantiate(explosion, transform.position, Quaternion.identity) as GameObject;
            // Destroy on this object is deferred to the end of the frame, so the rest of Update
            // still runs once.
            Destroy(obj, 4);
            Destroy(hpBarAnchor.gameObject);
            if (tank)
            {
                GameObject scorewin = (GameObject)Instantiate(myScore, hpBarAnchor.transform.position, Quaternion.identity);
                scorewin.GetComponent<ScoreFly>().Scores = 500;
                scorewin.GetComponent<ScoreFly>().plus = true;
                                    SoundPlayer.PlaySound("blast2");
                curScore = curScore + 500;
                PlayerPrefs.SetInt("nowscore", curScore);
            }
            if (btr)
            {
                GameObject scorewin = (GameObject)Instantiate(myScore, hpBarAnchor.transform.position, Quaternion.identity);
                scorewin.GetComponent<ScoreFly>().Scores = 200;
                scorewin.GetComponent<ScoreFly>().plus = true;
                                    SoundPlayer.PlaySound("blast2");
                curScore = curScore + 200;
                PlayerPrefs.SetInt("nowscore", curScore);
            }
            if (car)
            {
                GameObject scorewin = (GameObject)Instantiate(myScore, hpBarAnchor.transform.position, Quaternion.identity);
                scorewin.GetComponent<ScoreFly>().Scores = 100;
                scorewin.GetComponent<ScoreFly>().plus = true;
                                    SoundPlayer.PlaySound("blast1");
                curScore = curScore + 100;
                PlayerPrefs.SetInt("nowscore", curScore);
            }
            Destroy(gameObject);

        }
        dist = Vector3.Distance(com.position, transform.position);

        if (dist < range)
        {
            fire = true;
            myForward.gameObject.SetActive(true);

        }
        else
        {
            fire = false;
            myForward.gameObject.SetActive(false);
        }
        // Fire is also cut when the vehicle is more than 20 units ahead of com along z.
        if (transform.position.z - 20 > com.position.z)
        {
            fire = false;
        }
        if (tank){
        Dulo.LookAt(com.position);
        }
        cannon.LookAt(new Vector3(com.position.x, cannon.position.y, com.position.z));
        // Only the yaw from LookAt is kept; x and z are restored from Start so the cannon turns
        // flat.
        cannon.localRotation = Quaternion.Euler(myrotation.x, cannon.localRotation.eulerAngles.y, myrotation.z);

        if (fire)
        {

            time -= Time.deltaTime;

            // The first shot comes one delayShoot after firing starts, because time starts at
            // delayShoot and counts down only while fire is true.
            if (time <= 0)
            {	
                Shoot(com.position - cannon.position);
                time = delayShoot;
            }
        }
        

    }

    void Shoot(Vector3 direction)
    {
        GameObject newBullet = (GameObject)Instantiate(BulletPrefab, point.position, Quaternion.identity);
        if (tank) {
                            SoundPlayer.PlaySound("missile_shot");
            GameObject obj = Instantiate(flash, point.position, Quaternion.identity) as GameObject;
            Destroy(obj, 0.02f);
            // The flag lets Damage give this bullet curdamage 10; btr and car bullets get 6 and 2.
            newBullet.GetComponent<Bullet>().tank = true;
        }
        if (btr)
        {
                            SoundPlayer.PlaySound("torpedo_shot");
            GameObject obj = Instantiate(flash, point.position, Quaternion.identity) as GameObject;
            Destroy(obj, 0.02f);
            newBullet.GetComponent<Bullet>().btr = true;
        }
        if (car)
        {
                            SoundPlayer.PlaySound("dual_shot");
            newBullet.GetComponent<Bullet>().car = true;
        }

        newBullet.GetComponent<Bullet>().direction = direction;
        // The direction is not normalised, so the impulse grows with distance: com 30 units away
        // with BallForce 2 gives an impulse of 60.
        newBullet.rigidbody.AddForce(direction * BallForce, ForceMode.Impulse);
    }
}
