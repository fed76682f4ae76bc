/*
 * Narrows the scene with Game.Only and checks CarAI. From road 0 a car keeps its z on a kinematic
 * rigidbody without gravity. From road 1 it must follow its route and brake, and after losing all
 * drive it must move again in z within 400 frames, landing on one of its NavPoints and facing
 * NavPoints[cnp].
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests
{
	[Fact]
	public void ACarThatStaysPutIsHeldStill()
	{
		Game.Start();
		Game.Only(0, 0);
		Assert.True(Game.Until(() => Game.Find<CarAI>() != null));
		CarAI car = Game.Find<CarAI>();
		Vector3 start = car.transform.position;
		Game.Frames(120);
		Assert.True(car.rigidbody.isKinematic);
		Assert.False(car.rigidbody.useGravity);
		Assert.Equal(start.z, car.transform.position.z, 3);
	}

	[Fact]
	public void ACarDrivesItsRouteBrakesInStopZonesAndReturnsWhenStuck()
	{
		Player plane = Game.Start();
		Game.Only(1, 0);
		plane.canshoot = false;
		Assert.True(Game.Until(() => Game.Find<CarAI>() != null));
		CarAI car = Game.Find<CarAI>();
		List<int> route = new List<int> { car.cnp };
		bool braked = false;
		Assert.True(Game.Until(() =>
		{
			// An entry is added only when cnp changes, so five entries mean four changes; the
			// expected 0, 1, 2, 3, 0 closes the loop, and a boost of -1 counts as braking.
			if (route.Last() != car.cnp) route.Add(car.cnp);
			braked |= car.boost == -1;
			return route.Count == 5;
		}));
		Assert.Equal(new[] { 0, 1, 2, 3, 0 }, route);
		Assert.True(braked);

		car.enginePower = 0;
		car.rigidbody.velocity = Vector3.zero;
		Game.Frames(2);
		Vector3 stuck = car.transform.position;
		Assert.True(Game.Until(() => car.transform.position.z != stuck.z, 400));
		Assert.Contains(car.NavPoints, p => Vector3.Distance(p.position, car.transform.position) < 0.01f);
		Assert.True(Vector3.Dot((car.NavPoints[car.cnp].position - car.transform.position).normalized, car.transform.forward) > 0.99f);
	}
}
