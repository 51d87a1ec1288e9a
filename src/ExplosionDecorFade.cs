/*
 * Fades the parts of an explosion prefab while its Take 001 clip plays at 0.8 speed. Start finds
 * each smoke, star and flash child with GetTransformInHierarchie. Each frame, Update passes the
 * parts it found to fadeWithFrame with a window on a 0 to 40 frame scale, so the parts fade out at
 * different times. Every part is recolored with the tint taken from fumee_big, keeping its RGB and
 * scaling its alpha.
 */
using UnityEngine;

public class ExplosionDecorFade : MonoBehaviour {

	private Transform fumeeCote01;
	private Transform fumeeCote02;
	private Transform fumeeCote;
	private Transform etoilesA1;
	private Transform etoilesA2;
	private Transform etoilesA3;
	private Transform etoilesA4;
	private Transform etoilesA5;
	private Transform etoilesB1;
	private Transform etoilesB2;
	private Transform etoilesB3;
	private Transform etoilesB4;
	private Transform fumeeRond;
	private Transform explo;
	private Transform fumeeBig;
	
	private Color colorStart;
	private float startAlpha;
	
	/// <summary>
	/// Checks every direct child for a name containing objname before searching deeper, child by
	/// child, so the shallowest match wins; obj stays null if nothing matches. Because the match is
	/// by containment, fumee_cote can find a child named fumee_cote01 if that child comes first.
	/// </summary>
	public static void GetTransformInHierarchie(Transform source, string objname, out Transform obj)
	{
		obj = null;
		for(int i = 0;i < source.GetChildCount();i++)
		{
			if(source.GetChild(i).name.Contains(objname))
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
	
	void Start () {
		animation["Take 001"].speed = 0.8f;

		
		
		GetTransformInHierarchie(transform, "fumee_big", out fumeeBig);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		


		GetTransformInHierarchie(transform, "fumee_cote01", out fumeeCote01);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		
		GetTransformInHierarchie(transform, "fumee_cote02", out fumeeCote02);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");

		
		GetTransformInHierarchie(transform, "fumee_cote", out fumeeCote);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileA_01", out etoilesA1);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileA_02", out etoilesA2);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileA_03", out etoilesA3);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileA_04", out etoilesA4);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileA_05", out etoilesA5);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileB_01", out etoilesB1);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileB_02", out etoilesB2);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileB_04", out etoilesB4);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "etoileB_03", out etoilesB3);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "fumee_rond", out fumeeRond);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		GetTransformInHierarchie(transform, "explo", out explo);
		colorStart = fumeeBig.renderer.material.GetColor("_TintColor");
		
		// startAlpha is the alpha of fumee_big's tint, and every fade starts from it.
		startAlpha = colorStart.a;
	}
	
	void	fadeWithFrame(float fadeStart, float fadeEnd, Transform toFade)
	{
		// normalizedTime runs from 0 to 1 over one play of the clip, so f spans 0 to 40; at
		// normalizedTime 0.5, f is 20.
		float f = animation["Take 001"].normalizedTime * 40;
		// The bounds are exclusive and nothing is written outside them, so a part keeps the last
		// alpha it was given.
		if(f > fadeStart && f < fadeEnd)
		{
			// Each part's alpha falls from startAlpha to 0 across its window, e.g. frames 16 to 30,
			// by where f stands in it, so each part fades on its own.
			float alpha = startAlpha * (fadeEnd - f) / (fadeEnd - fadeStart);
			toFade.renderer.material.SetColor("_TintColor", new Color(colorStart.r, colorStart.g, colorStart.b, alpha));
		}
	}
	
	void Update () {
		// The null checks let prefabs that lack some of these children use the same script.
		if(animation.isPlaying)
		{
			// fumee_big fades over 16 to 30, while the side and round smoke wait until 26, so the
			// big cloud clears first.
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

			// Stars fade over 15 to 39, the widest window; at f 27 their alpha is half of
			// startAlpha, since (39-27)/24 is 0.5.
			if(etoilesA1 != null)
				fadeWithFrame (15, 39, etoilesA1);

			if(etoilesA2 != null)
				fadeWithFrame (15, 39, etoilesA2);
			
			if(etoilesA3 != null)
				fadeWithFrame (15, 39, etoilesA3);

			if(etoilesA4 != null)
				fadeWithFrame (15, 39, etoilesA4);
			
			if(etoilesA5 != null)
				fadeWithFrame (15, 39, etoilesA5);

			if(etoilesB1 != null)
				fadeWithFrame (15, 39, etoilesB1);
			
			if(etoilesB2 != null)
				fadeWithFrame (15, 39, etoilesB2);

			if(etoilesB3 != null)
				fadeWithFrame (15, 39, etoilesB3);
			
			if(etoilesB4 != null)
				fadeWithFrame (15, 39, etoilesB4);
			
			if(explo != null)
				fadeWithFrame (18, 30, explo);
		}
	}
}
