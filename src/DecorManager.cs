using UnityEngine;

/// <summary>
/// Static level state shared by every script: enemy count, score, remaining shots and the bomb
/// trail markers.
/// </summary>
public class DecorManager : MonoBehaviour {

	private static int nbEnnemy;
	private static int score;
	private static int tryShots = 15;
	private static GameObject prefDraw;
	private static GameObject[] tabGameObj;
	private static int saveI;
	private static bool triesCounted;
	private static bool ennemyDowned;

	void Start () {
		triesCounted = false;
		ennemyDowned = false;
		score = 0;
		nbEnnemy = 0;
		saveI = 0;
		tryShots = 15;
		// The trail holds at most 100 markers, so index i must stay below 100.
		tabGameObj = new GameObject[100];
	}
	
	public static void	addTry(int i)
	{
		tryShots += i;
		triesCounted = true;
	}
	
	public static void	upEnnemy()
	{
		nbEnnemy++;
		Debug.Log("NbEnnemy : " + nbEnnemy);
	}
	
	public static void	downEnnemy()
	{
		nbEnnemy--;
		ennemyDowned = true;
		Debug.Log("NBENNEMY" + nbEnnemy);
	}

	public static void addScore(int points)
	{
		// Points only count while at least one enemy is alive.
		if(nbEnnemy > 0)
			score += points;
	}

	public static void drawPointBomb(GameObject tmp, Vector3 pos, int i)
	{

		// When a new trail starts at index 0, the markers from index saveI down to 0 are removed.
		if(i == 0)
		{
			for(int y = saveI;y >= 0;y--)
			{
				Destroy(tabGameObj[y]);
			}
		}
		saveI = i;
		tabGameObj[saveI] = (GameObject)Instantiate(tmp, pos, Quaternion.identity);

		tabGameObj[saveI].active = true;
		
	}
	void OnGUI()
	{
		// ennemyDowned stops the return to the menu at load, before any enemy has been counted.
		if(nbEnnemy <= 0 && ennemyDowned)
		{
			Debug.Log("NBENNEMY" + nbEnnemy);
			Application.LoadLevel("Menu");
		}

		else if(tryShots == 0 && triesCounted)
		{
			Debug.Log("tryshot");
			Application.LoadLevel("Menu");
		}
	}

	// Update is called once per frame
	void Update () {
		Debug.Log(Application.loadedLevelName);
	}
}
