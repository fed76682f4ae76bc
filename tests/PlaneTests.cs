/*
 * Checks what reaches the Player plane. Quiet starts a scene with one road and one enemy and holds
 * both the bonus and helicopter timers high. Put drops a prefab copy on the plane's mesh, and Hit
 * fires a copy of the first enemy's bullet there with one type flag set. The facts cover bonus
 * effects and score, hp lost by bullet type up to the loss screen, and the win that saves the
 * score and loads level 2.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlaneTests
{
	/// <summary>
	/// A null prefs gives Game.Start a fresh temp file; passing the same path again keeps the saved
	/// level and score across starts.
	/// </summary>
	static Player Quiet(string prefs = null)
	{
		Player plane = Game.Start(prefs);
		Game.Only(2, 0);
		TerrGenerator terrain = Game.Find<TerrGenerator>();
		terrain.time = 1000;
		terrain.flytime = 1000;
		Game.Frames(1);
		return plane;
	}

	static void Put(GameObject prefab, Player plane)
	{
		GameObject copy = (GameObject)Object.Instantiate(prefab, plane.mesh.transform.position, Quaternion.identity);
		if (copy.GetComponent<BonusDestroy>() != null) copy.GetComponent<BonusDestroy>().myPlayer = plane.transform;
		Game.Frames(2);
	}

	static void Hit(Player plane, string type)
	{
		GameObject bullet = Game.Find<TerrGenerator>().EnemyPrefab[0].GetComponent<EnemyShoot>().BulletPrefab;
		GameObject copy = (GameObject)Object.Instantiate(bullet, plane.mesh.transform.position, Quaternion.identity);
		// type must name a public instance field of Bullet; Type.GetField returns null otherwise,
		// and SetValue then throws a NullReferenceException.
		typeof(Bullet).GetField(type).SetValue(copy.GetComponent<Bullet>(), true);
		Game.Frames(2);
	}

	[Fact]
	public void BonusesAreBuiltAheadAndGiveTheirEffectsAndScore()
	{
		Player plane = Quiet();
		TerrGenerator terrain = Game.Find<TerrGenerator>();
		terrain.time = 0;
		Game.Frames(1);
		BonusDestroy built = Game.Find<BonusDestroy>();
		Assert.Equal(plane.transform.position.z - 150, built.transform.position.z, 0);
		Assert.InRange(built.transform.position.x, -2, 3);
		// The tag must be a substring of this list, so x3, heal and sheld all pass.
		Assert.Contains(built.tag, "x3 heal sheld");

		int score = PlayerPrefs.GetInt("nowscore");
		// 95 plus the heal bonus is expected to stop at 100.
		plane.PlayerHp = 95;
		Put(terrain.BonusPrefab[1], plane);
		Assert.Equal(100, plane.PlayerHp);
		Assert.Contains("bonus_shield", AudioSource.played);
		Put(terrain.BonusPrefab[0], plane);
		Assert.True(plane.BulletX3);
		Assert.Contains("bonus_quantity", AudioSource.played);
		Put(terrain.BonusPrefab[2], plane);
		Assert.True(plane.Sheld.activeSelf);
		Assert.Contains("bonus_radius", AudioSource.played);
		Assert.Equal(score + 150, PlayerPrefs.GetInt("nowscore"));
		Assert.Contains(Object.FindObjectsOfType<ScoreFly>(), s => s.Scores == 50 && s.plus);
		// With the shield on, a tank bullet leaves hp at 100.
		Hit(plane, "tank");
		Assert.Equal(100, plane.PlayerHp);

		// Far behind the plane, a bonus is removed.
		plane.transform.position += new Vector3(0, 0, -300);
		Game.Frames(2);
		Assert.Null(Game.Find<BonusDestroy>());
	}

	[Fact]
	public void EnemyHitsCostHpByTypeUntilThePlaneIsLost()
	{
		Player plane = Quiet();
		plane.BulletX3 = true;
		// A tank hit costs 10 (100 to 90) and takes away BulletX3, and btr costs 6 (90 to 84); car
		// and Helic together cost 4, with their split left unchecked.
		Hit(plane, "tank");
		Assert.Equal(90, plane.PlayerHp);
		Assert.False(plane.BulletX3);
		Assert.True(plane.PlayerHpBar.value < 1);
		Hit(plane, "btr");
		Assert.Equal(84, plane.PlayerHp);
		Hit(plane, "car");
		Hit(plane, "Helic");
		Assert.Equal(80, plane.PlayerHp);
		Assert.False(plane.smoke.activeSelf);
		plane.PlayerHp = 34;
		Hit(plane, "car");
		Assert.True(plane.smoke.activeSelf);

		plane.PlayerHp = 2;
		// A copy of myScore exists before the fatal hit; by the end no ScoreFly may remain.
		Object.Instantiate(plane.myScore, Vector3.zero, Quaternion.identity);
		int blasts = AudioSource.played.Count(s => s == "blast2");
		Hit(plane, "car");
		Assert.True(plane.badaboom.activeSelf);
		Assert.False(Camera.main.GetComponent<MySmoothFollow>().enabled);
		float y = plane.transform.position.y;
		Game.Frames(10);
		Assert.True(plane.transform.position.y < y);
		Assert.Equal(NGameMenu.NGameMenuState.Loading, NGameMenu.Instance.State);
		Assert.True(Game.Until(() => NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss, 60));
		Assert.Contains("lose", AudioSource.played);
		Assert.Equal(blasts + 1, AudioSource.played.Count(s => s == "blast2"));
		Game.Frames(1);
		// timerdeath is read one frame after Loss and must not change over ten more frames.
		float timer = plane.timerdeath;
		Game.Frames(10);
		Assert.Equal(timer, plane.timerdeath);
		Assert.Null(Game.Find<ScoreFly>());
	}

	[Fact]
	public void AtTheFinishTheLevelIsWonSavedAndTheNextOneLoads()
	{
		string prefs = Path.GetTempFileName();
		Player plane = Quiet(prefs);
		PlayerPrefs.SetInt("nowscore", 300);
		plane.goFin = true;
		Game.Frames(2);
		Assert.False(plane.canshoot);
		Assert.Equal(60, plane.speed);
		Assert.False(Camera.main.GetComponent<MySmoothFollow>().enabled);
		Assert.False(plane.LabelWin.activeSelf);
		// The win is expected within 200 frames, marked by timeScale 0; one more frame lets the
		// save, the sound and the labels follow.
		Assert.True(Game.Until(() => Time.timeScale == 0, 200));
		Game.Frames(1);
		Assert.Equal(300, PlayerPrefs.GetInt("score"));
		Assert.Contains("win", AudioSource.played);
		Assert.True(plane.LabelWin.activeSelf);
		Assert.True(plane.PlayNextLvl.gameObject.activeSelf);

		// Program.Run with next loads the following level in the same process; it must reset
		// timeScale to 1 and carry nowscore 300 into the labels.
		Program.Run(new[] { "next" });
		plane = Game.Find<Player>();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("2", plane.labellvl.text);
		Assert.Equal("300", plane.labelscore.text);
		Assert.True(Game.Find<TerrGenerator>().firstloca[1].activeSelf);
		Game.Frames(60);
		Assert.True(plane.transform.position.z < -10);

		// A new start of the program goes on from the saved level and score.
		plane = Quiet(prefs);
		Assert.Equal("2", plane.labellvl.text);
		Assert.Equal("300", plane.labelscore.text);
	}
}
