// The scenes, built in code as a scene file would lay them out. Art is blank placeholders:
// plain objects, empty textures and clips with only a length.
using UnityEngine;

public static class Scenes {

	public static void Register() {
		Engine.scenes["Menu"] = BuildMenu;
		Engine.scenes["Proto_level0"] = BuildLevel;
		Engine.scenes["Proto_level1"] = BuildLevel;
		Engine.scenes["Proto_level2"] = BuildLevel;
		Engine.scenes["SlingShot"] = BuildSlingShot;
	}

	static GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent == null ? null : parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// An object with a box collider of the given size.
	static GameObject Box(string name, float x, float y, float size = 1) {
		GameObject g = Make(name, x, y);
		g.transform.localScale = new Vector3(size, size, size);
		g.AddComponent<BoxCollider>();
		return g;
	}

	static GameObject Prefab(string name) { return Engine.Prefab(Make(name, 0, 0)); }

	static GameObject[] Prefabs(params string[] names) { return System.Array.ConvertAll(names, Prefab); }

	static GameObject Camera(float x, float y, float z, float yaw) {
		GameObject g = Make("Main Camera", x, y, z);
		g.tag = "MainCamera";
		g.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		g.AddComponent<Camera>();
		return g;
	}

	static void Clip(GameObject g, string clip, float seconds) {
		Animation a = g.animation ?? g.AddComponent<Animation>();
		a.AddClip(new AnimationClip { length = seconds }, clip);
	}

	static Renderer Paint(GameObject g) { return g.AddComponent<Renderer>(); }

	static Texture[] Textures(int n) {
		Texture[] t = new Texture[n];
		for (int i = 0; i != n; i++) t[i] = new Texture();
		return t;
	}

	// An explosion prefab: the clip and a smoke part whose tint the fade lowers.
	static GameObject Explosion<T>(string name, string clip) where T : Component, new() {
		GameObject g = Make(name, 0, 0);
		Clip(g, clip, 1);
		g.AddComponent<T>();
		Paint(Make("fumee_big", 0, 0, 0, g)).material.SetColor("_TintColor", new Color(1, 1, 1, 1));
		return Engine.Prefab(g);
	}

	static void BuildMenu() {
		Camera(0, 0, -10, 0);
		Make("Fade", 0, 0).AddComponent<Fade>();
		Menu menu = Make("Menu", 0, 0).AddComponent<Menu>();
		menu.introText = Engine.Prefab(Box("introText", 0, -2, 3));
		menu.cadreLvls = new GameObject[] {
			Engine.Prefab(Box("cadreUnblock1", -4.5f, 2, 2)), Engine.Prefab(Box("cadreUnblock2", -1.5f, 2, 2)),
			Engine.Prefab(Box("cadreUnblock3", 1.5f, 2, 2)), Engine.Prefab(Box("cadreLocked4", 4.5f, 2, 2))
		};
		menu.meals = Prefabs("meal1", "meal2", "meal3");
		menu.tips = Prefabs("tip1", "tip2", "tip3");
	}

	/// <summary>
	/// The launcher stands at the origin; the camera looks down -z from z 25, so the targets at
	/// negative x show on the right of the screen.
	/// </summary>
	static void BuildLevel() {
		Camera(0, 3, 25, 180).AddComponent<FollowCamera>().viewPref = Engine.Prefab(Box("viewIcon", 0, 0));
		Make("Fade", 0, 0).AddComponent<Fade>();

		GameObject scoreObject = Make("Score", 0, 0);
		Score score = scoreObject.AddComponent<Score>();
		score.scoreeffect_100 = Prefab("score_100");
		score.scoreeffect_200 = Prefab("score_200");
		score.scoreeffect_400 = Prefab("score_400");
		score.scoreeffect_800 = Prefab("score_800");
		score.scoreeffect_2000 = Prefab("score_2000");
		score.scoreeffect_5000 = Prefab("score_5000");
		scoreObject.AddComponent<Hud>();

		GameObject launcher = Make("LanceurTMP", 0, 0);
		Lanceur lanceur = launcher.AddComponent<Lanceur>();
		gelulesWaiting waiting = launcher.AddComponent<gelulesWaiting>();
		// 11 s is 330 frames at 30 fps, past the launcher's own reset at frame 299.
		Clip(launcher, "Take 001", 11);
		Make("root_gelule", 0, 1, 0, launcher);
		Make("helpper_elastique", 0, 0, 0, Make("root_elastique", 0, 1, 0, launcher)).AddComponent<BoxCollider>();
		Make("root_gelule_wait0", 1, -1, 0, launcher);

		GameObject gelule = Box("gelule", 0, 0, 0.5f);
		gelule.AddComponent<Rigidbody>().isKinematic = true;
		BombEngine bomb = gelule.AddComponent<BombEngine>();
		bomb.drawPointPrefab = Prefab("drawPoint");
		GameObject impact = Make("impact", 0, 0);
		Clip(impact, "impact", 0.5f);
		bomb.impact = Engine.Prefab(impact);
		lanceur.prefabs = Engine.Prefab(gelule);
		GameObject load = Make("geluleLoad", 0, 0);
		Clip(load, "Take 001", 1);
		lanceur.geluleLoad = Engine.Prefab(load);
		waiting.geluleWait0 = Prefab("geluleWait0");

		Make("DecorManager", 0, 0).AddComponent<DecorManager>();

		GameObject explose = Explosion<ExplosionDecorFade>("explose", "Take 001");
		Texture broken = new Texture();
		Decor(Box("Cube_A", -14, 0, 2), explose, broken);
		Decor(Box("SRect_B", -18, -1, 2), explose, broken);
		GameObject boule = Make("Boule_A", -12, 8);
		boule.transform.localScale = new Vector3(2, 2, 2);
		boule.AddComponent<SphereCollider>();
		Decor(boule, explose, broken);

		GameObject virus = Box("Ennemy", -24, -2, 2);
		virus.tag = "DestructObjects";
		Paint(virus);
		foreach (string part in new[] { "virus", "oeilD_top", "oeilG_top", "oeilD_left", "oeilG_left", "oeilD_right", "oeilG_right" })
			Paint(Make(part, 0, 0, 0, virus));
		Ennemy ennemy = virus.AddComponent<Ennemy>();
		ennemy.faceStates = Textures(4);
		ennemy.eyeStates = Textures(4);
		ennemy.xpl = Explosion<ExplosionFade>("xpl", "animExplose");
	}

	static void Decor(GameObject g, GameObject explose, Texture broken) {
		g.tag = "DestructObjects";
		Paint(g);
		DecorElement decor = g.AddComponent<DecorElement>();
		decor.explose = explose;
		decor.brokenTexture = broken;
	}

	static void BuildSlingShot() {
		Camera(0, 0, -10, 0);
		GameObject ammo = Box("ammo", 0, 0, 0.5f);
		ammo.AddComponent<Rigidbody>();
		Box("SlingShot", 0, 0).AddComponent<SlingShot>().ammoType = Engine.Prefab(ammo);
	}
}
