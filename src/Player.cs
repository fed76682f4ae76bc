/*
 * Drives the player's craft each frame while NGameMenu reports the Loading state. It moves the
 * craft toward -Z, steers it sideways by arrow keys or by screen quarters from the touch
 * component, and fires on a timer. It also reacts to flags raised on the mesh's Damage component
 * for hits, healing, triple shot and shield. The running score goes through PlayerPrefs
 * "nowscore", which Update reads at its start and writes back after pickups, while "score" and
 * "level" carry totals between levels. Start must run first because it captures the maximum
 * health, base speed and start position that later steps measure against.
 */
using System.Collections;
using UnityEngine;

public class Player : MonoBehaviour {
	public UIButton PlayNextLvl;
	public GameObject LabelWin;
	public GameObject myScore;
	public int curScore;
	private int quarter;
	private touch mytouch;
	private int level;
	public UILabel labellvl;
	public UILabel labelscore;
	public GameObject badaboom;
	public GameObject smoke;
	public Transform vint1;
	public Transform vint2;
	public GameObject DownCamera;
	public Transform Plain;
	public bool goFin;
	public float PlayerHp;
	/// <summary>
	/// Health captured from PlayerHp in Start; it is the divisor for the health bar, the cap for
	/// healing and the base of the smoke threshold.
	/// </summary>
	private float MaxPlayerHp;
	public UISlider PlayerHpBar;
	public bool shotFlash;
	public GameObject flash;
	public GameObject mesh;
	public float range;
	public float timeshoot;
	public GameObject[] BulletPrefab;
	public bool BulletX3;
	public float BallForce;
	public GameObject mymaincamera;
	public Transform MyForwardTarget;
	public float maxspeed;
	public Transform[] point;
	public GameObject[] bombs;
	public GameObject Sheld;
	public float timerdeath = 1f;
	public float delayShoot = 0.3f;
	public int damage = 2;
	public int plushp = 10;
	public float time = 0.1f;
	public bool canshoot = true;
	public bool canfly = true;
	public float speed = 10f;
	private float stop = -1f;
	public float timegofin = 2f;
	private bool addrigid = true;
	/// <summary>
	/// True until StopVint saves the score; once false, Update shows the next-level button and the
	/// win label.
	/// </summary>
	private bool wanshot = true;

	private Vector3 StartPosition;
	private Vector3 TargetPostion;

	private Vector3 camfor;
	/// <summary>
	/// Seconds of shield left; a shield pickup sets it to 30.
	/// </summary>
	private float timesheld;
	private bool dosheld;

	/// <summary>
	/// Set to the negated x position while steering by key and used to derive the roll angle.
	/// </summary>
	public float delta;
	
	// Use this for initialization
	void Start () {
		wanshot = true;
		addrigid = true;
		// Resets nowscore to the saved total, so the running score starts each level from what
		// earlier wins stored.
		PlayerPrefs.DeleteKey("nowscore");
		// Stored level plus one: a saved 2 shows level 3, and OnButtonPlayNextLvl saves this value
		// back.
		level = PlayerPrefs.GetInt("level")+1;
		labellvl.text = level.ToString();
		curScore = PlayerPrefs.GetInt("score");
		PlayerPrefs.SetInt("nowscore",curScore);
		labelscore.text = curScore.ToString();
		mytouch = GetComponent<touch>();
		// The base speed is kept because the finish run sets speed to three times it.
		maxspeed = speed;
		MaxPlayerHp = PlayerHp;
		StartPosition = transform.position;
		timeshoot = delayShoot;
		StartCoroutine(LoopSound());
		delta = 0f;
	}
	/// <summary>
	/// Waits in 5.7-second steps until goFin turns true, then ends.
	/// </summary>
	public IEnumerator LoopSound(){
		while(!goFin){
			yield return new WaitForSeconds(5.7f);
		}
	}
	// Update is called once per frame
	void Update () {
		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loading)
		{
			// Reread every frame so that score changes written to nowscore elsewhere show up; the
			// value is written back below after pickups.
			curScore = PlayerPrefs.GetInt("nowscore");
			labelscore.text = curScore.ToString();
		
			if (goFin == true) {
				canshoot = false;
				speed = maxspeed*3;
				Camera.main.GetComponent<MySmoothFollow>().enabled = false;
			
				// After timegofin seconds (2 by default) the score is saved and time stops; with
				// timeScale 0, deltaTime is 0, so the countdowns here stop too while Update keeps
				// running.
				timegofin-=Time.deltaTime;
				if(timegofin<=0){
					StopVint();
					Time.timeScale = 0f;
					
				}
			}
			
			if(wanshot == false && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loading){
				PlayNextLvl.gameObject.SetActive(true);
				LabelWin.gameObject.SetActive(true);
			}

			camfor = mymaincamera.transform.forward;

			if (canfly == true && PlayerHp >0)
				transform.Translate (Vector3.forward * speed * Time.deltaTime * stop, Space.World);//преемещает самолет по оси Z, stop отрицательный

			// Counts down without a lower limit; the shield is switched off on every frame it is
			// at or below zero, until a pickup sets it to 30 again.
			timesheld -= Time.deltaTime;

			if (timesheld <= 0f) {
				dosheld = false;
				Sheld.SetActive (false);
				
			}

			// Each hit is consumed once by clearing the flag. An active shield blocks the health
			// loss, but the sound still plays, and an unshielded hit also ends triple shot. With
			// health 10 of 10 and curdamage 2, health becomes 8 and the bar shows 0.8.
			if (mesh.GetComponent<Damage> ().damage == true) {// урон
				if (dosheld == false) {
					BulletX3 = false;
					damage = mesh.GetComponent<Damage> ().curdamage;
					PlayerHp = PlayerHp - damage;
					PlayerHpBar.value = PlayerHp / MaxPlayerHp;
				}
				SoundPlayer.PlaySound("dual_shot");
				mesh.GetComponent<Damage> ().damage = false;
			}

			// With a maximum of 30, smoke shows once health drops below 10.
			if (PlayerHp < MaxPlayerHp / 3) {
				smoke.SetActive (true);
			} else {
				smoke.SetActive (false);
			}
				

			// Runs every frame while health is at or below zero. The Rigidbody is added and the
			// explosion sounds only once, and the loss is reported after timerdeath seconds.
			if (PlayerHp <= 0) {
				timerdeath -= Time.deltaTime;
				badaboom.SetActive (true);
				Camera.main.GetComponent<MySmoothFollow>().enabled = false;
				if(addrigid == true ){
					gameObject.AddComponent<Rigidbody>();
					SoundPlayer.PlaySound("blast2");
					addrigid = false;
				}
				// The push is applied on every frame of the death, not just once.
				transform.rigidbody.AddForce( -Vector3.forward * 10f);
				
				if (timerdeath <= 0) {
					SoundPlayer.PlaySound("lose");
					NGameMenu.Instance.OnLost();
					
				}

			}
			
			// A heal pickup adds 50 points, spawns a floating +50 label at the health bar and
			// raises health by plushp, capped at the maximum: at 95 of 100 with plushp 10, health
			// becomes 100.
			if (mesh.GetComponent<Damage> ().heal == true && goFin == false) {
				GameObject score = Instantiate (myScore, PlayerHpBar.transform.position, Quaternion.identity) as GameObject;
				score.GetComponent<ScoreFly>().Scores = 50;
				curScore = curScore + 50;
				score.GetComponent<ScoreFly>().plus = true;
				SoundPlayer.PlaySound("bonus_shield");
				if (PlayerHp + plushp <= MaxPlayerHp) {
					PlayerHp = PlayerHp + plushp;
				} else {
					PlayerHp = MaxPlayerHp;
				}
			
				PlayerHpBar.value = PlayerHp / MaxPlayerHp;
				mesh.GetComponent<Damage> ().heal = false;
			}

			// Triple shot stays on until the next unshielded hit clears it.
			if (mesh.GetComponent<Damage> ().bulletX3 == true && goFin == false) {
				GameObject score = Instantiate (myScore, PlayerHpBar.transform.position, Quaternion.identity) as GameObject;
				score.GetComponent<ScoreFly>().Scores = 50;
				curScore = curScore + 50;
				score.GetComponent<ScoreFly>().plus = true;
				SoundPlayer.PlaySound("bonus_quantity");
				BulletX3 = true;
				mesh.GetComponent<Damage> ().bulletX3 = false;
			}

			if (mesh.GetComponent<Damage> ().sheld == true && goFin == false) {
				GameObject score = Instantiate (myScore, PlayerHpBar.transform.position, Quaternion.identity) as GameObject;
				score.GetComponent<ScoreFly>().Scores = 50;
				curScore = curScore + 50;
				score.GetComponent<ScoreFly>().plus = true;
				SoundPlayer.PlaySound("bonus_radius");
				dosheld = true; 
				timesheld = 30;
				Sheld.SetActive(true);
				mesh.GetComponent<Damage> ().sheld = false;
			}
	
			PlayerPrefs.SetInt("nowscore",curScore);
			labelscore.text = curScore.ToString();
			#region ControllByKey
			// Keys move the craft at most time units per frame, not scaled by frame time, toward
			// the range limit on either side of the start x. The roll is twice the negated x, so
			// at x = 3 the craft tilts to -6 degrees.
			if (Input.GetKey(KeyCode.LeftArrow) && goFin == false ) {
				delta = -transform.position.x;
				TargetPostion= new Vector3( (StartPosition.x+range) , transform.position.y, transform.position.z );
				transform.position = Vector3.MoveTowards(transform.position, TargetPostion, time);
				transform.rotation = Quaternion.Euler( delta*2, 90, 0 );
			}
			if (Input.GetKey(KeyCode.RightArrow) && goFin == false) {
				delta = -transform.position.x;
				TargetPostion= new Vector3( (StartPosition.x-range) , transform.position.y, transform.position.z );
				transform.position = Vector3.MoveTowards(transform.position, TargetPostion, time);
				transform.rotation = Quaternion.Euler( delta*2, 90, 0 );
			}
	
			#endregion
	
			// Touch steering only counts presses in the lower three quarters of the screen, since
			// mousePosition is measured from the bottom. Quarters 1 and 2 steer toward start x
			// minus range, and quarters 3 and 4 toward start x plus range, without rolling.
			quarter = mytouch.quarter;
			if (Input.GetMouseButton(0) == true) {
				if (Input.mousePosition.y <= Screen.height * 0.75f) {
					if ((quarter == 1 || quarter == 2) && goFin == false) {
						TargetPostion= new Vector3( (StartPosition.x-range) , transform.position.y, transform.position.z );
						transform.position = Vector3.MoveTowards(transform.position, TargetPostion, time);
					}
					
		
					if ((quarter == 3 || quarter == 4) && goFin == false) {
						TargetPostion= new Vector3( (StartPosition.x+range) , transform.position.y, transform.position.z );
						transform.position = Vector3.MoveTowards(transform.position, TargetPostion, time);
					}
		
				}
			}
	
			timeshoot -= Time.deltaTime;
	
			// Half a second before each shot the hidden bomb meshes reappear; bombs is indexed by
			// point, so it needs at least as many entries.
			if (timeshoot <= 0.5f && canshoot == true){
				for (int i = 0; i<point.Length;i++){
					bombs[i].GetComponent<MeshRenderer>().enabled = true;
				}
			}
			
			if (timeshoot <= 0 && canshoot == true && goFin == false) {
	
		
				// Bullets fly along the first spawn point's forward direction.
				Shoot (point[0].transform.forward);
				timeshoot = delayShoot;	
			}
		}
		else
		{
			PlayNextLvl.gameObject.SetActive(false);
			LabelWin.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Spawns one bullet per used spawn point, hides that point's bomb mesh and launches the bullet
	/// with an impulse of direction times BallForce. Triple shot uses every point, and otherwise
	/// the last two are skipped, so with three points a normal volley is one bullet and a triple
	/// volley three.
	/// </summary>
	void Shoot(Vector3 direction){
		SoundPlayer.PlaySound("torpedo_shot");
		if (BulletX3) {
			for (int i = 0; i<point.Length;i++){
				GameObject newBullet = (GameObject)Instantiate (BulletPrefab [0], point[i].position,Quaternion.identity);
				bombs[i].GetComponent<MeshRenderer>().enabled = false;
				newBullet.GetComponent<Bullet>().direction = direction;
				newBullet.GetComponent<Bullet>().player = true;
				newBullet.GetComponent<Bullet>().camfor = camfor;
				newBullet.GetComponent<Bullet>().MyForwardTarget = MyForwardTarget;
				newBullet.rigidbody.AddForce (direction * BallForce, ForceMode.Impulse);
			}
		} else {
			for (int i = 0; i<point.Length-2;i++){
				GameObject newBullet = (GameObject)Instantiate (BulletPrefab [0], point[i].position,Quaternion.identity);
				bombs[i].GetComponent<MeshRenderer>().enabled = false;
				newBullet.GetComponent<Bullet>().direction = direction;
				newBullet.GetComponent<Bullet>().player = true;
				newBullet.GetComponent<Bullet>().camfor = camfor;
				newBullet.GetComponent<Bullet>().MyForwardTarget = MyForwardTarget;
				newBullet.rigidbody.AddForce (direction * BallForce, ForceMode.Impulse);
			}
		}

	}


	/// <summary>
	/// Runs every frame once the finish timer is spent, but saves the score and plays the win sound
	/// only the first time.
	/// </summary>
	void StopVint(){
		if (wanshot == true) {
			PlayerPrefs.SetInt ("score", curScore);
			SoundPlayer.PlaySound("win");
			
			wanshot = false;
		}

	}
	/// <summary>
	/// Saves the current level so that the next Start shows it plus one, then loads scene 1.
	/// </summary>
	public void OnButtonPlayNextLvl(){
		PlayerPrefs.SetInt("level",level);
		Application.LoadLevel (1);

	}
}
