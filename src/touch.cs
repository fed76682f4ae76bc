using UnityEngine;

public class touch : MonoBehaviour {
public float x;
public float y;
public int quarter;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		x = Input.mousePosition.x;
		y = Input.mousePosition.y;
		//определяем четверть, где нажал пользователь
		if (Mathf.Abs(x) > Screen.width/2 && Mathf.Abs(y) > Screen.height/2) {
			quarter = 1;	//первая четверть
		}
		if (Mathf.Abs(x) > Screen.width/2 && Mathf.Abs(y) < Screen.height/2) {
			quarter = 2;	//вторая четверть
		}
		if (Mathf.Abs(x) < Screen.width/2 && Mathf.Abs(y) < Screen.height/2) {
			quarter = 3;	//третья четверть
		}
		if (Mathf.Abs(x) < Screen.width/2 && Mathf.Abs(y) > Screen.height/2) {
			quarter = 4;	//четвертая четверть
		}
		
	}
}
