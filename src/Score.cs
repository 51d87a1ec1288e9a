/*
 * Keeps the running score, raising it from destruction and impact events classified by substrings
 * of the object name. Each award adds the `SCORE_TYPE`'s integer value and spawns a matching
 * effect prefab at the given location. `Hud` reads the total through `getScore`.
 */
using UnityEngine;
using System.Collections;

public class Score : MonoBehaviour {

	public GameObject scoreeffect_100;
	public GameObject scoreeffect_200;
	public GameObject scoreeffect_400;
	public GameObject scoreeffect_800;
	public GameObject scoreeffect_2000;
	public GameObject scoreeffect_5000;
    /// <summary>
    /// Holds every effect spawned by `AjoutScore`.
    /// </summary>
    private Stack scoreEffectStack;

	private int score;
	
	void Start () {
		score = 0;
        scoreEffectStack = new Stack();
	}

	public int getScore()
	{
		return score;
	}

	/// <summary>
	/// The shape checks are independent ifs, so one name can earn several awards, such as one for
	/// Rect and one for Boule/Cube. "SRect" is tested before "Rect", and "SBoule"/"SCube" before
	/// "Boule"/"Cube", because the longer names contain the shorter. For example, "Cube_A" earns
	/// only `DESTRUCTION_CORAIL`. `Contains` is case-sensitive.
	/// </summary>
	public void Destruction(string name, Transform location)
	{
        Debug.Log("Destruction de " + name);
		// Destruction PP on rock types
		if(name.Contains("_A"))
		{
			if(name.Contains("SRect"))
			{
				AjoutScore(SCORE_TYPE.DESTRUCTION_CORAIL, location);
			}
			else if(name.Contains("Rect"))
			{
				AjoutScore(SCORE_TYPE.DESTRUCTION_RECTANGLE_CORAIL, location);
			}

			if(name.Contains("SBoule") || name.Contains("SCube"))
			{
				AjoutScore(SCORE_TYPE.DESTRUCTION_PETIT_CORAIL, location);
			}
			else if(name.Contains("Boule") || name.Contains("Cube"))
			{
				AjoutScore(SCORE_TYPE.DESTRUCTION_CORAIL,location);
			}
		}
		
		// Destruction CELLS on rock types
		if(name.Contains("_B"))
		{
			if(name.Contains("SRect"))
			{
				AjoutScore(SCORE_TYPE.DESTRUCTION_PETIT_CORAIL, location);
			}
			else if(name.Contains("Rect"))
			{
				AjoutScore(SCORE_TYPE.DESTRUCTION_CORAIL, location);
			}
			
			if(name.Contains("SBoule") || name.Contains("SCube"))
			{
				AjoutScore(SCORE_TYPE.DESTRUCTION_PETIT_CELL, location);
			}
			else if(name.Contains("Boule") || name.Contains("Cube"))
			{
				AjoutScore(SCORE_TYPE.DESTRUCTION_PETIT_CORAIL,location);
			}
		}
		
		if(name.Contains("virus"))
		{
			AjoutScore(SCORE_TYPE.DESTRUCTION_PHOSPHORE,location);
		}
	}
	
	/// <summary>
	/// Awards by group only, ignoring shape; a name containing both "_A" and "_B" earns both.
	/// </summary>
	public void Impact(string name, Transform location)
	{
		if(name.Contains("_A"))
		{
			AjoutScore(SCORE_TYPE.DESTRUCTION_CORAIL,location);
		}
		
		if(name.Contains("_B"))
		{
			AjoutScore(SCORE_TYPE.DESTRUCTION_PETIT_CORAIL,location);
		}

		if(name.Contains("virus"))
		{
			AjoutScore(SCORE_TYPE.IMPACT_PHOSPHORE,location);
		}
	}
	
	/// <summary>
	/// The effect is chosen by exact integer value; for example, a type worth 400 spawns
	/// `scoreeffect_400`. Any other value gets an empty GameObject, so a rotation and push always
	/// have an object.
	/// </summary>
	private void AjoutScore(SCORE_TYPE type, Transform location)
	{
		score += (int)type;

        int i = (int)type;
        GameObject scoreEffect;
        if (i == 100)
        {
            scoreEffect = (GameObject)Instantiate(scoreeffect_100, location.position, Quaternion.identity);
        }
        else if (i == 200)
        {
            scoreEffect = (GameObject)Instantiate(scoreeffect_200, location.position, Quaternion.identity);
        }
        else if (i == 400)
        {
            scoreEffect = (GameObject)Instantiate(scoreeffect_400, location.position, Quaternion.identity);
        }
        else if (i == 800)
        {
            scoreEffect = (GameObject)Instantiate(scoreeffect_800, location.position, Quaternion.identity);
        }
        else if (i == 2000)
        {
            scoreEffect = (GameObject)Instantiate(scoreeffect_2000, location.position, Quaternion.identity);
        }
        else if (i == 5000)
        {
            scoreEffect = (GameObject)Instantiate(scoreeffect_5000, location.position, Quaternion.identity);
        }
        else
        {
            scoreEffect = new GameObject();
        }
        scoreEffect.transform.localEulerAngles = new Vector3(-90.0f, 0.0f, 0.0f);
		scoreEffectStack.Push(scoreEffect);
	}

	void Update () {
	
	}
}
