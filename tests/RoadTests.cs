/*
 * Checks TerrGenerator. On a fresh start, first location 0 shows and segments Road0 to Road2 are
 * built ahead, the first at z -200, until the sixth brings goFin. With level=1 saved, location 1
 * shows and Road3 to Road5 are used. The second fact checks that an enemy is placed as a child of
 * its segment at the Resp spot, linked to the plane and sharing the segment's NavPoints.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests
{
	[Fact]
	public void SegmentsAreBuiltAheadFromTheLevelsHalfUntilTheFinish()
	{
		Player plane = Game.Start();
		TerrGenerator terrain = Game.Find<TerrGenerator>();
		Assert.True(terrain.firstloca[0].activeSelf);
		Assert.False(terrain.firstloca[1].activeSelf);
		// Huge hp keeps hits from ending the run, while speed 200 hurries the plane to the finish.
		plane.PlayerHp = 100000;
		plane.speed = 200;
		Assert.True(Game.Until(() => terrain.CountCreate == 1));
		InitLoca segment = Game.Find<InitLoca>();
		Assert.Equal(-200, segment.transform.position.z);
		Assert.True(Game.Until(() => terrain.CountCreate == 5));
		Assert.False(plane.goFin);
		Assert.True(Game.Until(() => plane.goFin));
		// goFin must come with exactly six segments built, and not already at the fifth.
		Assert.Equal(6, terrain.CountCreate);
		Assert.All(Object.FindObjectsOfType<InitLoca>(), s => Assert.Contains(s.gameObject.name, "Road0(Clone) Road1(Clone) Road2(Clone)"));

		// An even level shows the other first location and builds from the other half.
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "level=1");
		plane = Game.Start(prefs);
		terrain = Game.Find<TerrGenerator>();
		Assert.True(terrain.firstloca[1].activeSelf);
		Assert.False(terrain.firstloca[0].activeSelf);
		plane.speed = 200;
		Assert.True(Game.Until(() => terrain.CountCreate == 3));
		Assert.All(Object.FindObjectsOfType<InitLoca>(), s => Assert.Contains(s.gameObject.name, "Road3(Clone) Road4(Clone) Road5(Clone)"));
	}

	[Fact]
	public void AnEnemyIsPlacedOnTheSegmentWithWhatItNeeds()
	{
		Player plane = Game.Start();
		Game.Only(1, 0);
		Assert.True(Game.Until(() => Game.Find<EnemyShoot>() != null));
		Game.Frames(1);
		InitLoca segment = Game.Find<InitLoca>();
		EnemyShoot enemy = Game.Find<EnemyShoot>();
		Assert.Same(segment.transform, enemy.transform.parent);
		Assert.Equal(segment.Resp.position.z, enemy.transform.position.z, 0);
		Assert.Same(plane.transform, enemy.myPlayer);
		Assert.Same(plane.mesh.transform, enemy.com);
		Assert.NotNull(enemy.hpBarAnchor);
		Assert.False(enemy.GetComponent<CarAI>().flag);
		Assert.Equal(segment.NavPoints, enemy.GetComponent<CarAI>().NavPoints);
	}
}
