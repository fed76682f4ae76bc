/*
 * Checks the Player plane's motion and gunfire. The plane covers -20 in z in 60 frames, a held
 * right arrow moves it 3 in x per 30 frames and stops it at -20, and touch input steers it. A
 * single shot, then triple volleys, fire and bring the enemy's hp bar down to a quarter.
 */
using UnityEngine;
using Xunit;

public class FlightTests
{
	[Fact]
	public void PlaneFliesDownTheRoadAndSteersWithinItsRange()
	{
		Player plane = Game.Start();
		Game.Frames(60);
		// Precision 0 compares after rounding to whole numbers, so any z from -20.5 up to -19.5
		// passes.
		Assert.Equal(-20, plane.transform.position.z, 0);
		Assert.Equal(0, plane.transform.position.x, 3);

		Input.keys.Add(KeyCode.RightArrow);
		Game.Frames(30);
		Assert.Equal(-3, plane.transform.position.x, 3);
		Assert.NotEqual(0, plane.transform.rotation.eulerAngles.x, 1);
		Game.Frames(300);
		Assert.Equal(-20, plane.transform.position.x, 3);
		Input.keys.Clear();

		// A touch in the left half moves it back; one in the top quarter does nothing.
		Input.mousePosition = new Vector3(200, 100, 0);
		Input.mouseButton = true;
		Game.Frames(30);
		Assert.True(plane.transform.position.x > -18);
		float x = plane.transform.position.x;
		Input.mousePosition = new Vector3(200, 700, 0);
		Game.Frames(30);
		Assert.Equal(x, plane.transform.position.x, 3);
	}

	[Fact]
	public void VolleysFireFromTheShotPointsAndHitTheEnemyAhead()
	{
		Player plane = Game.Start();
		Game.Only(0, 0);
		Assert.True(Game.Until(() => Game.Find<Bullet>() != null));
		Assert.Single(Object.FindObjectsOfType<Bullet>());
		Assert.False(plane.bombs[0].GetComponent<MeshRenderer>().enabled);
		Assert.Contains("torpedo_shot", AudioSource.played);
		Assert.True(Game.Find<Bullet>().rigidbody.velocity.z < -50);
		Game.Frames(20);
		Assert.True(plane.bombs[0].GetComponent<MeshRenderer>().enabled);

		plane.BulletX3 = true;
		int before = Object.FindObjectsOfType<Bullet>().Length;
		// 48 frames are expected to give exactly one triple volley, which is three more live
		// bullets than before.
		Game.Frames(48);
		Assert.Equal(before + 3, Object.FindObjectsOfType<Bullet>().Length);
		plane.BulletX3 = false;

		Assert.True(Game.Until(() => Game.Find<EnemyShoot>() != null));
		EnemyShoot car = Game.Find<EnemyShoot>();
		UISlider bar = car.hpBarAnchor.GetComponentInChildren<UISlider>();
		Assert.True(Game.Until(() => bar.value < 1));
		Assert.Equal(0.25f, bar.value, 3);
		Game.Frames(3);
		Assert.Equal(0.25f, bar.value, 3);
	}
}
