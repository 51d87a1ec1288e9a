/*
 * Covers the SlingShot scene and the generic Singleton. In the first test, a press spawns
 * kinematic ammo and a leftward drag holds it at x -2. The release tags it Shot and sends it right
 * at 20, and a later click retags it OldShot. The second test races eight threads on GetInstance
 * against a slow constructor.
 */
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SlingShotTests {

	[Fact]
	public void SlingShotLaunchesTheShotOppositeTheCappedDragAndRetagsItOnAMiss() {
		Play.Load("SlingShot");
		Play.Down(512, 384);
		GameObject shot = GameObject.Find("ammo(Clone)");
		Assert.True(shot.rigidbody.isKinematic);
		Play.Move(100, 384);
		Assert.Equal(-2f, shot.transform.position.x, 3);
		Play.Up();
		Assert.Equal("Shot", shot.tag);
		Assert.Equal(20f, shot.rigidbody.velocity.x, 1);
		Play.Wait(10);
		Assert.True(shot.transform.position.x > 2);
		Play.Click(100, 100);
		Assert.Equal("OldShot", shot.tag);
	}

	class Slow {
		public static int made;
		public Slow() {
			Interlocked.Increment(ref made);
			// The constructor counts each construction and sleeps 20 ms, which widens the window
			// in which parallel first calls could each build an instance.
			Thread.Sleep(20);
		}
	}

	[Fact]
	public void SingletonGivesOneInstanceToEveryCallerAlsoFromManyThreads() {
		Slow[] got = new Slow[8];
		Parallel.For(0, got.Length, new ParallelOptions { MaxDegreeOfParallelism = 8 }, i => got[i] = Singleton<Slow>.GetInstance());
		Assert.All(got, s => Assert.Same(got[0], s));
		Assert.Same(got[0], Singleton<Slow>.GetInstance());
		// One construction in total proves every thread got the same instance.
		Assert.Equal(1, Slow.made);
	}
}
