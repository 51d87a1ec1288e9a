/*
 * Plays Proto_level0, once entered through the menu, using Play.Shoot, which waits for
 * FollowCamera.state 2 and a loaded capsule before it pulls from 412,284. The tests check launch
 * velocity, the capsule's life and the camera states, damage to scenery and the enemy, the
 * explosion's smoke fade, the Score table and HUD labels, and the return to Menu. The helpers
 * count root objects in Engine.roots and step frames one at a time.
 */
using UnityEngine;
using Xunit;

public class LevelTests {

	/// <summary>
	/// Only root objects whose name matches exactly are counted, such as the queued geluleWait0
	/// capsules.
	/// </summary>
	static int Count(string name) { return Engine.roots.FindAll(g => g.name == name).Count; }

	static void WaitFor(System.Func<bool> done) {
		// Stops after 2000 frames, so a condition that never holds fails the assert instead of
		// hanging the test.
		for (int i = 0; i != 2000 && !done(); i++) Play.Wait(1);
		Assert.True(done());
	}

	static float TintAlpha(GameObject explosion) {
		Transform smoke;
		// Reads the alpha of the _TintColor on the fumee_big child's material, found by
		// ExplosionFade's hierarchy search.
		ExplosionFade.GetTransformInHierarchie(explosion.transform, "fumee_big", out smoke);
		return smoke.renderer.material.GetColor("_TintColor").a;
	}

	[Fact]
	public void PullOnTheElasticLaunchesTheCapsuleOppositeAtSevenTimesTheCappedPull() {
		Play.Load("Proto_level0");
		Play.Wait(400);
		Assert.Equal(14, Count("geluleWait0(Clone)"));
		// Pressing at 700,600 is away from 412,284, the press point Shoot uses, so the capsule
		// must stay kinematic and no launcher collision is logged.
		Play.Down(700, 600);
		Play.Move(160, 284);
		Play.Up();
		Assert.DoesNotContain("test collision lanceur", Play.Log);
		Assert.True(GameObject.Find("gelule(Clone)").rigidbody.isKinematic);

		Play.Shoot(160, 284);
		Assert.Contains("Lancement de la gélule", Play.Log);
		Vector3 v = GameObject.Find("gelule(Clone)").rigidbody.velocity;
		// Shoot drags 252 pixels to the left; -28 is seven times a capped pull of 4, with y near
		// zero.
		Assert.Equal(-28f, v.x, 1);
		Assert.InRange(v.y, -0.5f, 0.5f);
	}

	[Fact]
	public void CapsuleLeavesATrailHitsWithAnImpactThenDiesAndTheNextLoads() {
		Play.Load("Proto_level0");
		Play.Shoot(160, 284);
		Play.Wait(20);
		Assert.NotNull(GameObject.Find("drawPoint(Clone)"));
		Assert.Null(GameObject.Find("impact(Clone)"));
		Play.Wait(20);
		Assert.NotNull(GameObject.Find("impact(Clone)"));
		// Camera states seen across a capsule's life: 3 after the impact, 4 once it is dead, and 2
		// again 142 frames later, back at x -2.
		Assert.Equal(3, FollowCamera.state);

		WaitFor(() => Play.Log.Contains("DEAD"));
		Assert.Null(GameObject.Find("gelule(Clone)"));
		Assert.Equal(4, FollowCamera.state);
		Play.Wait(142);
		Assert.Equal(2, FollowCamera.state);
		Assert.Equal(-2f, Camera.main.transform.position.x, 3);
		WaitFor(() => GameObject.Find("gelule(Clone)") != null);
		// The next capsule takes one from the queue, so 14 becomes 13.
		Assert.Equal(13, Count("geluleWait0(Clone)"));
	}

	[Fact]
	public void SceneryBreaksOnAHitAndExplodesForItsPointsAtNoLife() {
		Play.Load("Proto_level0");
		Play.Wait(1);
		DecorElement cube = GameObject.Find("Cube_A").GetComponent<DecorElement>();
		Score score = GameObject.Find("Score").GetComponent<Score>();
		Play.Shoot(160, 284);
		Play.Wait(40);
		// Same checks the reference, so the material must now hold brokenTexture itself.
		Assert.Same(cube.brokenTexture, cube.renderer.material.mainTexture);

		for (int shot = 2; shot <= 7; shot++) Play.Shoot(160, 284);
		WaitFor(() => Play.Log.Contains("Destruction de Cube_A"));
		// The reference is taken before Cube_A goes, so the explosion can be checked later.
		GameObject explosion = GameObject.Find("explose(Clone)");
		Play.Wait(1);
		Assert.Null(GameObject.Find("Cube_A"));
		Play.Wait(40);
		// fumee_big fades from 1 to 0 across frames 16 to 30 of the clip's 40.
		float f = explosion.animation["Take 001"].normalizedTime * 40;
		Assert.Equal((30 - f) / 14, TintAlpha(explosion), 0.05);
		Assert.Contains("Destruction de SRect_B", Play.Log);
		// Seven impacts on Cube_A (400) and SRect_B (200), then their destruction, 400 and 200.
		Assert.Equal(7 * 600 + 600, score.getScore());
		Play.Wait(20);
		// Unity's overloaded == makes a destroyed object equal null, so this checks that the
		// explosion was removed.
		Assert.True(explosion == null);
	}

	[Fact]
	public void EnemyChangesFaceAtHalfLifeWatchesTheCapsuleAndItsEndReturnsToTheTip() {
		Play.Load("Menu");
		Play.Wait(30);
		Play.Click(512, 251);
		Play.Wait(30);
		Play.Click(213, 517);
		Play.Wait(60);
		Play.Click(512, 384);
		Play.Wait(60);
		Assert.Contains("NbEnnemy : 1", Play.Log);
		GameObject virus = GameObject.Find("Ennemy");
		Ennemy ennemy = virus.GetComponent<Ennemy>();
		Transform face = virus.transform.GetChild(0), eye = virus.transform.GetChild(1);
		// While at full life, the face shows one of the first two face states.
		Assert.Contains(face.renderer.material.mainTexture, new[] { ennemy.faceStates[0], ennemy.faceStates[1] });
		Assert.True(System.Array.Exists(new[] { 1, 3, 5 }, i => virus.transform.GetChild(i).renderer.material.mainTexture != null), "a pair of eyes blinked");

		Play.Shoot(160, 284);
		Play.Wait(20);
		Transform capsule = GameObject.Find("gelule(Clone)").transform;
		// Aims at the capsule shifted 10 along z; the eye's forward axis must lie within 0.1 of
		// that direction.
		Vector3 toward = capsule.position + new Vector3(0, 0, 10) - eye.position;
		toward.Normalize();
		Vector3 look = eye.rotation * new Vector3(0, 0, 1);
		Assert.True(Vector3.Distance(look, toward) < 0.1f);

		for (int shot = 2; shot <= 5; shot++) Play.Shoot(160, 284);
		Play.Wait(60);
		Assert.Contains(face.renderer.material.mainTexture, new[] { ennemy.faceStates[0], ennemy.faceStates[1] });
		Play.Shoot(160, 284);
		Play.Wait(60);
		// Five hits keep the first pair of faces; the sixth switches to the second pair.
		Assert.Contains(face.renderer.material.mainTexture, new[] { ennemy.faceStates[2], ennemy.faceStates[3] });

		for (int shot = 7; shot <= 10; shot++) Play.Shoot(160, 284);
		WaitFor(() => GameObject.Find("xpl(Clone)") != null);
		GameObject explosion = GameObject.Find("xpl(Clone)");
		Play.Wait(50);
		float f = explosion.animation["animExplose"].normalizedTime * 40;
		Assert.Equal((30 - f) / 14, TintAlpha(explosion), 0.05);
		WaitFor(() => Application.loadedLevelName == "Menu");
		Play.Wait(1);
		Assert.NotNull(GameObject.Find("tip1(Clone)"));
		Play.Click(512, 384);
		Play.Wait(30);
		Assert.NotNull(GameObject.Find("introText(Clone)"));
	}

	[Fact]
	public void EnemyKnockedOffTheLevelAtFullLifeExplodesAndEndsIt() {
		Play.Load("Proto_level0");
		Play.Wait(1);
		// With no hits taken, moving the enemy to local -24,-21 must still end the level and log
		// NBENNEMY0.
		GameObject.Find("Ennemy").transform.localPosition = new Vector3(-24, -21, 0);
		WaitFor(() => Application.loadedLevelName == "Menu");
		Assert.Contains("NBENNEMY0", Play.Log);
	}

	[Fact]
	public void HudShowsTheHighScoreLineAndThePointsTheHitsEarned() {
		Play.Load("Proto_level0");
		Play.Shoot(160, 284);
		Play.Wait(60);
		Assert.Contains("HIGHSCORE : 000000", GUI.labels);
		// One shot hits Cube_A (400) and SRect_B (200), giving 600 and one popup for each value.
		Assert.Contains("SCORE : 600", GUI.labels);
		Assert.NotNull(GameObject.Find("score_400(Clone)"));
		Assert.NotNull(GameObject.Find("score_200(Clone)"));
	}

	[Fact]
	public void ScorePaysByTheNameOfWhatWasDestroyed() {
		Play.Load("Proto_level0");
		Play.Wait(1);
		Score score = GameObject.Find("Score").GetComponent<Score>();
		Transform at = score.transform;
		int before = 0;
		foreach ((string name, int points) in new[] { ("SRect_A", 400), ("Rect_A", 800), ("SCube_A", 200), ("Boule_A", 400),
		                                              ("SRect_B", 200), ("Rect_B", 400), ("SBoule_B", 100), ("Cube_B", 200), ("virus", 5000) }) {
			score.Destruction(name, at);
			// Each name's points are taken as the change from the previous total.
			Assert.Equal(points, score.getScore() - before);
			before = score.getScore();
		}
		score.Impact("Cube_B", at);
		Assert.Equal(200, score.getScore() - before);
		Assert.NotNull(GameObject.Find("score_5000(Clone)"));
	}

	[Fact]
	public void AfterTheFifteenthShotWithTheEnemyLeftTheLevelReturnsToMenu() {
		Play.Load("Proto_level0");
		// Fourteen shots keep the level; the fifteenth must switch to Menu within Shoot's own
		// frames.
		for (int shot = 1; shot <= 14; shot++) Play.Shoot(562, 434);
		Play.Wait(1);
		Assert.Equal("Proto_level0", Application.loadedLevelName);
		Play.Shoot(562, 434);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Contains("tryshot", Play.Log);
	}

	[Fact]
	public void ViewIconPansOverTheTargetsAndBack() {
		Play.Load("Proto_level0");
		Play.Wait(400);
		Play.Click(914, 45);
		Play.Wait(100);
		Assert.Equal(5, FollowCamera.state);
		// A precision of 0 rounds, so x only needs to be about -17 after 100 frames in state 5.
		Assert.Equal(-17f, Camera.main.transform.position.x, 0);
		Play.Wait(300);
		Assert.Equal(2, FollowCamera.state);
		Assert.Equal(-2f, Camera.main.transform.position.x, 3);
	}
}
