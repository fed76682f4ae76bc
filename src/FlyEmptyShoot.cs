/*
 * Runs an enemy helicopter: once near com along z it swings sideways between two x targets while
 * drifting backwards, fires at com on a timer and tracks its own integer health. Hits and pickups
 * reach it through the Damage component on mesh, which this script reads and clears each frame.
 * Each player bullet costs it one Hp, while a pickup touching it or tap costs the player 50
 * points. At zero Hp it awards 100 points, clears CreateFlyEnemy on the player's TerrGenerator and
 * destroys itself and its health bar.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Add AI object and score addition function to empty (helicopter)
/// </summary>
public class FlyEmptyShoot : MonoBehaviour
{

    public GameObject BulletPrefab;
    public float BallForce;
    public Transform point;
    float time;
    public Transform com;
    public Transform Player;
    public float range;
    public float speed;
    public float speed2;
	
	public UISlider PlayerHpBar;
	public int curScore;
    public GameObject myScore;
    public GameObject flash;
    public GameObject mesh;
    public GameObject badaboom;
    Transform posFlash;
    GameObject bulletnow;
    public bool shotFlash = true;
    public UIAnchor hpBarAnchor;
    Vector3 StartPosition;
    Vector3 TargetPostion;
    float activetime;
    public bool fire = true;
    public float delayShoot = 1f;
    public int Hp = 2;
    int maxhp;
    public int stop = 1;
    public bool tap = false;

	void Start ()
	{
		curScore = PlayerPrefs.GetInt("nowscore");
        maxhp = Hp;
        activetime = 2f;
        TargetPostion = new Vector3(StartPosition.x + range, transform.position.y, transform.position.z);
        // The coroutine repeats the rifle sound every 1.5 seconds for as long as fire stays true.
        StartCoroutine(LoopSound());
	}

	void Update ()
	{
		curScore = PlayerPrefs.GetInt("nowscore");
                        Vector3 hpBarPoint = Camera.main.WorldToScreenPoint(transform.position);
                        hpBarAnchor.relativeOffset = new Vector2((hpBarPoint.x - Screen.width / 2) / Screen.width, ((hpBarPoint.y - Screen.height / 2) / Screen.height) + 0.08f);
        activetime -= Time.deltaTime;
        hpBarAnchor.gameObject.SetActive(true);
        if (activetime <= 0)
        {
            hpBarAnchor.GetComponentInChildren<UISlider>().alpha = 1f;
        }
        if (transform.position.z > com.position.z - 17)
        {
            fire = true;
            TargetPostion = new Vector3(StartPosition.x + range, transform.position.y, transform.position.z);
            transform.position = Vector3.MoveTowards(transform.position, TargetPostion, speed * Time.deltaTime);
            // MoveTowards lands exactly on the target, so this equality holds on arrival. The sign
            // flip then sends it to the other side: with range 5 the targets alternate between
            // StartPosition.x + 5 and StartPosition.x - 5.
            if (transform.position.x == TargetPostion.x)
            {
                range = -range;
                TargetPostion = new Vector3(StartPosition.x + range, transform.position.y, transform.position.z);
            }
            // stop scales the backward drift; a value of 0 holds the helicopter's z.
            transform.Translate(Vector3.back * speed2 * Time.deltaTime * stop, Space.World);
        }
		if (fire){
		
			time -= Time.deltaTime;
			
			if (time <= 0){
				// It aims along y and z only and keeps the point's x, so its shots do not move
				// sideways.
				Shoot (new Vector3 (point.position.x, com.position.y, com.position.z) - point.position);
				time = delayShoot;
			}
		}

        if (mesh.GetComponent<Damage>().damage)
        {
            // The transform is read before Destroy, which takes effect at the end of the frame.
            posFlash = mesh.GetComponent<Damage>().BulletNow.transform;
            bulletnow = mesh.GetComponent<Damage>().BulletNow;
            mesh.GetComponent<Damage>().BulletNow = null;
            Destroy(bulletnow);
            Hp--;
            // The float cast avoids integer division: with maxhp 2, one hit sets the slider to
            // 0.5.
            hpBarAnchor.GetComponentInChildren<UISlider>().value = (float)Hp / maxhp;
                 if (shotFlash)
                {
                    GameObject obj = Instantiate(flash, posFlash.position, Quaternion.identity) as GameObject;
                    Destroy(obj, 0.02f);
                }
            mesh.GetComponent<Damage>().damage = false;
        }
        // Any pickup flag, or tap, triggers one 50-point penalty, after which all three flags and
        // tap are cleared.
        if (mesh.GetComponent<Damage>().bulletX3 || mesh.GetComponent<Damage>().heal || mesh.GetComponent<Damage>().sheld || tap)
        {
            GameObject scorewin = (GameObject)Instantiate(myScore, PlayerHpBar.transform.position, Quaternion.identity);
            scorewin.GetComponent<UILabel>().color = Color.red;
            scorewin.GetComponent<ScoreFly>().Scores = 50;
			// The penalty stops the score at zero, so 30 points becomes 0.
			if(curScore - 50 >= 0){
				curScore = curScore - 50;
				PlayerPrefs.SetInt("nowscore", curScore);
			}else{
				curScore = 0;
				PlayerPrefs.SetInt("nowscore", curScore);
			}
            scorewin.GetComponent<ScoreFly>().plus = false;
            mesh.GetComponent<Damage>().bulletX3 = false;
            mesh.GetComponent<Damage>().heal = false;
            mesh.GetComponent<Damage>().sheld = false;
            tap = false;
        }
        // Each hit removes exactly one Hp, so counting down from a positive start reaches zero
        // exactly.
        if(Hp == 0)
        {
            SoundPlayer.PlaySound("blast1");
            GameObject scorewin = (GameObject)Instantiate(myScore, hpBarAnchor.transform.position, Quaternion.identity);
            scorewin.GetComponent<ScoreFly>().Scores = 100;
            scorewin.GetComponent<ScoreFly>().plus = true;
            curScore = curScore + 100;
			PlayerPrefs.SetInt("nowscore", curScore);
            Player.GetComponent<TerrGenerator>().CreateFlyEnemy = false;
            Instantiate(badaboom, transform.position, Quaternion.identity);
            Destroy(hpBarAnchor.gameObject);
            Destroy(gameObject);
        }
	}
        public IEnumerator LoopSound()
    {
        while (fire)
        {
                SoundPlayer.PlaySound("shot_assault_rifle");
            yield return new WaitForSeconds(1.5f);
        }
    }
    void Shoot(Vector3 direction)
    {
        SoundPlayer.PlaySound("shot_assault_rifle");
        GameObject newBullet = (GameObject)Instantiate(BulletPrefab, point.position, Quaternion.identity);
        newBullet.GetComponent <Bullet>().direction = direction;
        newBullet.GetComponent<Bullet>().Helic = true;
        newBullet.rigidbody.AddForce(direction * BallForce, ForceMode.Impulse);
    }
	
}
