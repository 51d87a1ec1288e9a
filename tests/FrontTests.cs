/*
 * Drives the Menu and Proto_level0 scenes through Play, which loads a scene, steps frames and
 * feeds mouse input. The tests then check objects by their clone names, the static state of Menu
 * and FollowCamera, the loaded level name and the captured console log. Each Load starts a fresh
 * log, so log checks see only the current test.
 */
using UnityEngine;
using Xunit;

public class FrontTests {

	[Fact]
	public void MenuLeadsFromTheIntroThroughAnUnblockedFrameToItsLevel() {
		Play.Load("Menu");
		Play.Wait(30);
		Assert.NotNull(GameObject.Find("introText(Clone)"));
		// Click is Down (2 frames) then Up (1 frame), so every click also steps three frames.
		Play.Click(512, 251);
		Play.Wait(30);
		Assert.Null(GameObject.Find("introText(Clone)"));
		Assert.NotNull(GameObject.Find("cadreUnblock1(Clone)"));

		Play.Click(811, 517);
		Play.Wait(60);
		// Play.Load resets Menu.state to 0, so the value 1 comes from this click.
		Assert.Equal(1, Menu.state);

		Play.Click(213, 517);
		Play.Wait(60);
		Assert.NotNull(GameObject.Find("meal1(Clone)"));
		Assert.Null(GameObject.Find("cadreUnblock1(Clone)"));
		// There is no Wait after this click, so the level must load within the click's own three
		// frames.
		Play.Click(512, 384);
		Assert.Equal("Proto_level0", Application.loadedLevelName);
		Assert.Contains("cadreUnblock1", Play.Log);
	}

	[Fact]
	public void LevelOpensOverTheTargetsThenComesToRestAtTheLauncher() {
		Play.Load("Proto_level0");
		Play.Wait(2);
		Assert.True(Camera.main.transform.position.y > 100);
		Play.Wait(400);
		Assert.Contains("Count : 4", Play.Log);
		Assert.Equal(2, FollowCamera.state);
		// A precision of 3 compares to three decimal places.
		Assert.Equal(-2f, Camera.main.transform.position.x, 3);
		Assert.Equal(3f, Camera.main.transform.position.y, 3);
		Assert.NotNull(GameObject.Find("viewIcon(Clone)"));
		Assert.Contains("la gélule est chargée", Play.Log);
	}

	[Fact]
	public void FadeLandsExactlyOnZeroAndOne() {
		Play.Load("Menu");
		Fade fade = GameObject.Find("Fade").GetComponent<Fade>();
		Assert.Equal(1f, fade.alpha);
		Play.Wait(25);
		Assert.Equal(0f, fade.alpha);
		fade.fadeOut();
		Play.Wait(10);
		// Ten frames into the fade-out, alpha is strictly between the endpoints; 25 frames in
		// total must land on exactly 1.
		Assert.True(fade.alpha > 0 && fade.alpha < 1);
		Play.Wait(15);
		Assert.Equal(1f, fade.alpha);
	}
}
