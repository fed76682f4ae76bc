/*
 * Shows a floating score label. Start writes Scores into the object's UILabel, then each frame the
 * label rises by Speed per second until Lifetime passes or the game is lost, and then destroys
 * itself.
 */
using UnityEngine;

public class ScoreFly : MonoBehaviour
{
	public float Speed;
	public float Lifetime;
	public int Scores;
	public bool plus;

	private float currentLifetime;

	// Use this for initialization
	private void Start ()
	{
		currentLifetime = 0.0f;
		string text = string.Empty;

		// Only positive scores get a sign: 50 with plus set shows +50, 0 shows 0, and -5 keeps its
		// own minus.
		if (Scores > 0)
		{
			if (plus) text += "+";
			else text += "-";
		}

		text += Scores.ToString();
		
		gameObject.GetComponent<UILabel>().text = text;
	}
	

	private void Update ()
	{
		if (currentLifetime > Lifetime || NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss)
		{
			Destroy(this);
			Destroy(gameObject);
			
			return;
		}
		
		currentLifetime += Time.deltaTime;
		
		transform.position += new Vector3(0, Speed*Time.deltaTime, 0);
	}
}
