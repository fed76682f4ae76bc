/*
 * Drives level building while the player travels along negative z. Awake reads the saved level and
 * shows one of two starting locations by parity. Update runs timers that spawn bonuses and a
 * flying enemy 150 units ahead of this object, and it calls CreateSegment each time the player
 * passes rasstOtNachala. CreateSegment chains a terrain piece after curTerr, may place a ground
 * enemy in it, and moves the threshold on. After levelnow*5 segments createfin is set, and the
 * next call sets goFin on Player.
 */
using UnityEngine;

public class TerrGenerator : MonoBehaviour {
	//обьявляем переменные
	public GameObject[] firstloca;
	public int levelnow = 1;
	private bool stroyLevel = true;
	public int CountCreate = 0;
	public bool createfin = false;
	int i;
	public Transform com;
	public UIAnchor HpPrefab;
	public GameObject[] BonusPrefab;
	public GameObject[] TerrPrefab;
	public GameObject[] EnemyPrefab;
	public GameObject[] FlyEnemyPrefab;
	public Transform Player;
	public GameObject curTerr;
	public float playerPoz;
	//время появления бонуса
	public float time = 10f;
	//время появления полета
	public float flytime = 10f;
	public float flymintime = 10f;
	public float flymaxtime = 40f;
	//время появления бонуса
	public float mintime = 10f;
	public float maxtime = 40f;
	//длина локации
	public float dlinaTerra = 200f;
	//рассояние от начала
	public float rasstOtNachala = 30f;
	public Transform target;
	public bool CreateFlyEnemy = false;

	void Awake() {
		// A missing "level" key reads as 0, giving level 1. Odd levels show firstloca[0] and even
		// levels show firstloca[1], so the array needs two entries.
		levelnow = 1+ PlayerPrefs.GetInt("level");
		if (levelnow%2 == 0) {
			firstloca[0].SetActive(false);
			firstloca[1].SetActive(true);
		}
		else {
			firstloca[0].SetActive(true);
			firstloca[1].SetActive(false);
		}
	}
	void Update () {
		// CountCreate rises once per segment, so level 2 finishes after 10 segments.
		if (CountCreate == levelnow*5) {
			createfin = true;
		}
		time -= Time.deltaTime;					//отсчитываем время появления бонуса
		if (time <= 0) {						//если время вышло
			// The integer Random.Range excludes its max, so indices are 0 to 2. X stays inside the
			// Player range, inset by 18 and 17. The timer then restarts between mintime and
			// maxtime+1, which is 10 to 41 s with the defaults.
			int prefabIndex = Random.Range(0, 3);			//выбираем случайный префаб бонуса
			float positionX = Random.Range(-GetComponent<Player>().range + 18, GetComponent<Player>().range - 17);
			GameObject newbonus = Instantiate(BonusPrefab[prefabIndex], new Vector3(transform.position.x + positionX, transform.position.y, transform.position.z - 150), Quaternion.identity) as GameObject;
			newbonus.GetComponent<BonusDestroy>().myPlayer = transform;
			// перезапускаем таймер
			time = Random.Range(mintime, maxtime+1);
		}
		flytime -= Time.deltaTime;					//отсчитываем время появления полета
		// Setting CreateFlyEnemy after a spawn blocks further flying enemies until it is cleared.
		if ((flytime <= 0)&&(CreateFlyEnemy == false)) {						//если время вышло
			float positionX = Random.Range(-GetComponent<Player>().range + 15, GetComponent<Player>().range - 14);
			GameObject newenemy = Instantiate(FlyEnemyPrefab[0], new Vector3(transform.position.x + positionX, transform.position.y, transform.position.z - 150), Quaternion.Euler(0.0f, -90.0f, 0.0f)) as GameObject;
			// Each flying enemy gets its own HP bar at the same point, plus com, the player's HP
			// bar and the Player transform.
			UIAnchor newHpbar = Instantiate (HpPrefab, new Vector3(transform.position.x + positionX, transform.position.y, transform.position.z - 150), Quaternion.identity) as UIAnchor;
			newenemy.GetComponent<FlyEmptyShoot>().hpBarAnchor = newHpbar;
			newenemy.GetComponent<FlyEmptyShoot>().com = com;
			newenemy.GetComponent<FlyEmptyShoot>().PlayerHpBar = GetComponent<Player>().PlayerHpBar;
			newenemy.GetComponent<FlyEmptyShoot>().Player = this.Player;
			// перезапускаем таймер
			flytime = Random.Range(flymintime, flymaxtime+1);
			CreateFlyEnemy = true;
		}

		// The player moves toward negative z, so negating z gives distance travelled. stroyLevel
		// is cleared before the call and restored at its end.
		playerPoz = this.Player.position.z * -1;
		//если проехали длину локации
		if (playerPoz >= rasstOtNachala && stroyLevel) {
			stroyLevel = false;
			CreateSegment(levelnow);
		}
	}
	
	//функция создания сегмента узла
	void CreateSegment(int levelnow) {
		// находим сегмент
		float locat = (-curTerr.transform.position.z + dlinaTerra)*-1;
		// Even levels draw prefabs 3 to 5 and odd levels draw 0 to 2. When createfin is set, i
		// keeps its previous value.
		if (levelnow%2 == 0) {
			if (createfin) {
				GetComponent<Player>().goFin = true;
			}
			else {
				//задаем нужный номер префаба в текущем файле
				i = Random.Range(3, 6);
			}
		}
		else {
			if (createfin) {
				GetComponent<Player>().goFin = true;
			}
			else {
				//задаем нужный номер префаба в текущем файле
				i = Random.Range(0, 3);
			}
		}
		int enemyIndex = Random.Range(0, EnemyPrefab.Length);
		GameObject newLocation = (GameObject)Instantiate(TerrPrefab[i], new Vector3(0, 0, locat), TerrPrefab[i].transform.rotation);
		CountCreate++;
		newLocation.GetComponent<InitLoca>().myPlayer = this.transform;
		//проверяем можно ли в данной локации создать врага
		if (newLocation.GetComponent<InitLoca>().canResp) {
			//определяем в каком месте создавать врага
			Vector3 cubLocat = newLocation.GetComponent<InitLoca>().Resp.transform.position;
			//создаем врага
			GameObject newEnemy = (GameObject)Instantiate(EnemyPrefab[enemyIndex], cubLocat, Quaternion.identity);
			UIAnchor EnemyHP = Instantiate (HpPrefab, cubLocat, Quaternion.identity) as UIAnchor;
			newLocation.GetComponent<InitLoca>().NewEnemy = newEnemy;
			//активируем становку врагов на локацию
			newLocation.GetComponent<InitLoca>().addEnemy = true;
			//передаем врагу необходимые парамметры
			newEnemy.GetComponent<EnemyShoot>().hpBarAnchor = EnemyHP;
			newEnemy.GetComponent<EnemyShoot>().target = target;
			newEnemy.GetComponent<EnemyShoot>().myPlayer = this.Player;
			newEnemy.GetComponent<EnemyShoot>().com = com;
			// flag stays true unless the location allows driving; then it is cleared and CarAI
			// gets the location's NavPoints.
			newEnemy.GetComponent<CarAI>().flag = true;
			//находим нав точки
			//is drive
			if(newLocation.GetComponent<InitLoca>().canDrive) {
				newEnemy.GetComponent<CarAI>().flag = false;
				newEnemy.GetComponent<CarAI>().NavPoints = newLocation.GetComponent<InitLoca>().NavPoints;
			}
		}
		curTerr = newLocation;
		// The threshold moves on one segment, so with the defaults the triggers come at 30, 230,
		// 430 and so on.
		rasstOtNachala += dlinaTerra;
		stroyLevel = true;
	}
}
