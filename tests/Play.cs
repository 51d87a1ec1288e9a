using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a scene the way the start does: the example's builders, input, frames.</summary>
static class Play {
	static StringWriter log;

	/// <summary>What the game logged since the scene was loaded.</summary>
	public static string Log { get { return log.ToString(); } }

	public static void Load(string scene) {
		log = new StringWriter();
		System.Console.SetOut(log);
		Input.buttonHeld = false;
		Menu.state = 0;
		Scenes.Register();
		Engine.Load(scene);
	}

	public static void Wait(int frames) {
		for (int i = 0; i != frames; i++) Engine.Step();
	}

	public static void Down(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.buttonHeld = true;
		Wait(2);
	}

	public static void Move(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Wait(2);
	}

	public static void Up() {
		Input.buttonHeld = false;
		Wait(1);
	}

	public static void Click(float x, float y) {
		Down(x, y);
		Up();
	}

	/// <summary>Pulls the launcher's elastic from its press point to x, y once a capsule is loaded.</summary>
	public static void Shoot(float x, float y) {
		while (FollowCamera.state != 2 || GameObject.Find("gelule(Clone)") == null) Wait(1);
		Down(412, 284);
		Move(x, y);
		Up();
	}
}
