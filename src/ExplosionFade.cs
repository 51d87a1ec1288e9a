/*
 * Fades the smoke, star and flash children of an explosion prefab while its animExplose clip plays
 * at 0.8 speed, each over its own window on a 0 to 40 frame scale, using fumee_big's tint for all
 * of them. Start locates the ten parts once, and Update drives fadeWithFrame only while the clip
 * plays. Its GetTransformInHierarchie matches names exactly, and Ennemy uses it to find its virus
 * and eye children.
 */
using UnityEngine;

public class ExplosionFade : MonoBehaviour {

	private Transform fumeeBig;
	private Transform fumeeCote01;
	private Transform fumeeCote02;
	private Transform fumeeCote;
	private Transform etoilesA1;
	private Transform etoilesA2;
	private Transform etoilesB1;
	private Transform etoilesB2;
	private Transform fumeeRond;
	private Transform explo;


	private Color colorStart;
	private float startAlpha;

	public static void GetTransformInHierarchie(Transform source, string objname, out Transform obj)
	{
		// Direct children are compared first, then each child's subtree in order; the first exact
		// match is returned, or null if there is none.
		obj = null;
		for(int i = 0;i < source.GetChildCount();i++)
		{
			if(source.GetChild(i).name == objname)
			{
				obj = source.GetChild(i);
				return;
			}
		}
		for(int i = 0;i < source.GetChildCount();i++)
		{
			
			GetTransformInHierarchie(source.GetChild(i), objname, out obj);
			if(obj != null)
				return;
		}
	}

	// Use this for initialization
	void Start () {
		animation["animExplose"].speed = 0.8f;


		GetTransformInHierarchie(transform, "fumee_big", out fumeeBig);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "fumee_cote01", out fumeeCote01);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		
		GetTransformInHierarchie(transform, "fumee_cote02", out fumeeCote02);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		
		// Exact matching means fumee_cote finds only a child with that exact name, not
		// fumee_cote01.
		GetTransformInHierarchie(transform, "fumee_cote", out fumeeCote);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileA_01", out etoilesA1);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileA_02", out etoilesA2);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
			
		GetTransformInHierarchie(transform, "etoileB_01", out etoilesB1);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileB_02", out etoilesB2);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "fumee_rond", out fumeeRond);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "explo", out explo);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		startAlpha = colorStart.a;
	}
	
	void	fadeWithFrame(float fadeStart, float fadeEnd, Transform toFade)
	{
		// f maps the clip onto 0 to 40; for example, fumee_cote at f 32 in its 26 to 38 window
		// gets half of startAlpha, since (38-32)/12 is 0.5.
		float f = animation["animExplose"].normalizedTime * 40;
		if(f > fadeStart && f < fadeEnd)
		{
			// Each part's alpha falls from startAlpha to 0 across its window, e.g. frames 21 to 35,
			// by where f stands in it.
			float alpha = startAlpha * (fadeEnd - f) / (fadeEnd - fadeStart);
			toFade.renderer.material.SetColor("_TintColor", new Color(colorStart.r, colorStart.g, colorStart.b, alpha));
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Fading runs only while the clip plays; after it stops, each part keeps its last alpha.
		if(animation.isPlaying)
		{
			if(fumeeBig != null)
				fadeWithFrame (16, 30, fumeeBig);
			
			if(fumeeCote01 != null)
				fadeWithFrame (26, 38, fumeeCote01);
			
			if(fumeeCote02 != null)
				fadeWithFrame (26, 38, fumeeCote02);
			
			if(fumeeRond != null)
				fadeWithFrame (26, 38, fumeeRond);
			
			if(fumeeCote != null)
				fadeWithFrame (26, 38, fumeeCote);
			
			
			
			// Stars here fade over 21 to 35, later and shorter than the 15 to 39 window of the
			// decor explosion.
			if(etoilesA1 != null)
				fadeWithFrame (21, 35, etoilesA1);
			
			if(etoilesA2 != null)
				fadeWithFrame (21, 35, etoilesA2);
			
			if(etoilesB1 != null)
				fadeWithFrame (21, 35, etoilesB1);
			
			if(etoilesB2 != null)
				fadeWithFrame (21, 35, etoilesB2);
	
			if(explo != null)
				fadeWithFrame (18, 30, explo);
		}
	}
}
