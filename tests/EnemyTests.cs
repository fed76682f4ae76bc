/*
 * Runs the scene with one enemy prefab and checks EnemyShoot. The tank's hp bar is hidden at
 * first, shown after 120 frames and placed over its screen point. The tank fires, aims cannon and
 * Dulo at com, loses a quarter of its bar per hit and adds 500 to nowscore on death. The second
 * fact checks that an enemy 20 past the plane keeps myForward aimed at target but plays no more
 * dual_shot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// True when the values differ by at most the tolerance, both ends included: Near(3, 7, 5)
	/// holds, as |3 - 7| = 4.
	/// </summary>
	static bool Near(float a, float b, float tolerance) { return System.Math.Abs(a - b) <= tolerance; }

	[Fact]
	public void ATankAimsFiresTakesHitsAndDiesForItsScore()
	{
		Player plane = Game.Start();
		Game.Only(0, 2);
		plane.canshoot = false;
		Assert.True(Game.Until(() => Game.Find<EnemyShoot>() != null));
		EnemyShoot tank = Game.Find<EnemyShoot>();
		plane.speed = 5;
		UISlider bar = tank.hpBarAnchor.GetComponentInChildren<UISlider>();
		Game.Frames(2);
		Assert.Equal(0, bar.alpha);
		Game.Frames(120);
		Assert.Equal(1, bar.alpha);
		Vector3 screen = Camera.main.WorldToScreenPoint(tank.transform.position);
		Assert.True(Near(screen.x, tank.hpBarAnchor.transform.position.x, 5));
		// The bar sits 8% of the screen height above the tank's projected point; at a height of
		// 600 that is 48 pixels, with 5 pixels allowed either way.
		Assert.True(Near(screen.y + 0.08f * Screen.height, tank.hpBarAnchor.transform.position.y, 5));

		Assert.True(Game.Until(() => Object.FindObjectsOfType<Bullet>().Any(b => b.tank)));
		Assert.Contains("missile_shot", AudioSource.played);
		Assert.True(tank.myForward.gameObject.activeSelf);
		Vector3 toCom = tank.com.position - tank.cannon.position;
		Assert.Equal(0, tank.cannon.rotation.eulerAngles.x, 3);
		Assert.True(Near(Mathf.Atan2(toCom.x, toCom.z), Mathf.Atan2(tank.cannon.forward.x, tank.cannon.forward.z), 0.05f));
		Assert.True(Vector3.Dot((tank.com.position - tank.Dulo.position).normalized, tank.Dulo.forward) > 0.99f);

		plane.canshoot = true;
		Assert.True(Game.Until(() => bar.value < 1));
		Assert.Equal(0.75f, bar.value, 3);
		int score = 0;
		// nowscore is read on every frame while the tank still exists, so it keeps the value from
		// the last frame before death, and the difference checked below is the tank's reward
		// alone.
		Assert.True(Game.Until(() =>
		{
			bool alive = Object.FindObjectsOfType<EnemyShoot>().Contains(tank);
			if (alive) score = PlayerPrefs.GetInt("nowscore");
			return !alive;
		}));
		Assert.Equal(score + 500, PlayerPrefs.GetInt("nowscore"));
		Assert.Contains(Object.FindObjectsOfType<ScoreFly>(), s => s.Scores == 500 && s.plus);
		Assert.Contains("blast2", AudioSource.played);
		Game.Frames(1);
		Assert.Equal((score + 500).ToString(), plane.labelscore.text);
	}

	[Fact]
	public void AnEnemyStopsFiringOnce20PastThePlane()
	{
		Player plane = Game.Start();
		Game.Only(0, 0);
		plane.canshoot = false;
		Assert.True(Game.Until(() => Game.Find<EnemyShoot>() != null));
		EnemyShoot car = Game.Find<EnemyShoot>();
		Assert.True(Game.Until(() => car.transform.position.z - 20 > car.com.position.z));
		Game.Frames(10);
		int shots = AudioSource.played.Count(s => s == "dual_shot");
		Game.Frames(60);
		Assert.True(car.myForward.gameObject.activeSelf);
		Assert.True(Vector3.Dot((car.target.position - car.myForward.position).normalized, car.myForward.forward) > 0.99f);
		Assert.Equal(shots, AudioSource.played.Count(s => s == "dual_shot"));
	}
}
