/*
 * Checks FlyEmptyShoot with the road and ground enemies narrowed and the bonus timer held back.
 * The helicopter is built 150 ahead of the plane and linked to its transform and hp bar. It moves
 * speed2 in z over 60 frames while shifting in x, fires, and on dying adds 100 and clears
 * CreateFlyEnemy. The second fact checks that bonuses reaching the helicopter take 50 from
 * nowscore without going below 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HelicopterTests
{
	[Fact]
	public void TheHelicopterComesSweepsFiresAndDiesForItsScore()
	{
		Player plane = Game.Start();
		TerrGenerator terrain = Game.Find<TerrGenerator>();
		Game.Only(2, 0);
		terrain.flytime = 1;
		terrain.time = 1000;
		plane.canshoot = false;
		Assert.True(Game.Until(() => Game.Find<FlyEmptyShoot>() != null));
		FlyEmptyShoot heli = Game.Find<FlyEmptyShoot>();
		Assert.Equal(plane.transform.position.z - 150, heli.transform.position.z, 0);
		Assert.Same(plane.transform, heli.Player);
		Assert.Same(plane.PlayerHpBar, heli.PlayerHpBar);
		// With flytime back at 0, two more frames must still leave a single helicopter.
		terrain.flytime = 0;
		Game.Frames(2);
		Assert.Single(Object.FindObjectsOfType<FlyEmptyShoot>());

		Assert.True(Game.Until(() => heli.transform.position.z > heli.com.position.z - 17));
		Vector3 start = heli.transform.position;
		Game.Frames(60);
		Assert.Equal(start.z - heli.speed2, heli.transform.position.z, 0);
		Assert.NotEqual(start.x, heli.transform.position.x);
		Assert.Contains(Object.FindObjectsOfType<Bullet>(), b => b.Helic);
		Assert.Contains("shot_assault_rifle", AudioSource.played);

		plane.canshoot = true;
		UISlider bar = heli.hpBarAnchor.GetComponentInChildren<UISlider>();
		Assert.True(Game.Until(() => heli.Hp == 1));
		Assert.Equal(0.5f, bar.value);
		int score = PlayerPrefs.GetInt("nowscore");
		Assert.True(Game.Until(() => Game.Find<FlyEmptyShoot>() == null));
		Assert.Equal(score + 100, PlayerPrefs.GetInt("nowscore"));
		Assert.False(terrain.CreateFlyEnemy);
	}

	[Fact]
	public void ABonusThatTheHelicopterCatchesCostsFiftyButNoMoreThanTheScore()
	{
		Game.Start();
		TerrGenerator terrain = Game.Find<TerrGenerator>();
		terrain.flytime = 0;
		terrain.time = 1000;
		Assert.True(Game.Until(() => Game.Find<FlyEmptyShoot>() != null));
		FlyEmptyShoot heli = Game.Find<FlyEmptyShoot>();
		PlayerPrefs.SetInt("nowscore", 70);
		Object.Instantiate(terrain.BonusPrefab[0], heli.mesh.transform.position, Quaternion.identity);
		Game.Frames(2);
		// 70 - 50 = 20; the next catch must give 0, not -30, so the score stops at 0.
		Assert.Equal(20, PlayerPrefs.GetInt("nowscore"));
		Object.Instantiate(terrain.BonusPrefab[1], heli.mesh.transform.position, Quaternion.identity);
		Game.Frames(2);
		Assert.Equal(0, PlayerPrefs.GetInt("nowscore"));
		Assert.Contains(Object.FindObjectsOfType<ScoreFly>(), s => s.Scores == 50 && !s.plus);
	}
}
