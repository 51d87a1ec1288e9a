using UnityEngine;

public class Hud : MonoBehaviour {

	public Font font;
	public GUIStyle style;

	private Score score;

	void Start()
	{
		// Instanciate the style
		style = new GUIStyle();
		// You can customize it of course
		style.fontSize = 33;
		style.font = font;
		style.alignment = TextAnchor.MiddleRight;
		score = GameObject.Find("Score").GetComponent<Score>();
	}

	void Update()
	{

	}

	void OnGUI()
	{
		// Draw label with style (shadow)
		style.normal.textColor = Color.white;
		// Nine offset copies in a 3x3 grid, each 2 pixels apart around the main label, draw an
		// outline before the main text is drawn on top.
		for(int i = 0; i < 9; i++)
		{
			// Right-aligned 400-wide box placed 420 from the right edge, leaving a 20-pixel
			// margin.
			GUI.Label(new Rect(Screen.width - 420 - 2 + 2*(i%3), 
			                   28 + 2*(i/3), 
			                   400, 
			                   40), 
			          "HIGHSCORE : 000000", style);
		}
		// Draw label with style (main)
		style.normal.textColor = Color.red;
		GUI.Label(new Rect(Screen.width - 420,
		                   30, 
		                   400, 
		                   40), 
		          "HIGHSCORE : 000000", style);

		// Reconstruction du texte
		// Draw label with style (shadow)
		style.normal.textColor = Color.black;
		// Same 3x3 outline for the score line, 40 pixels below the high-score line.
		for(int i = 0; i < 9; i++)
		{
			GUI.Label(new Rect(Screen.width - 420 - 2 + 2*(i%3), 
			                   68 + 2*(i/3), 
			                   400, 
			                   40), 
			          "SCORE : " + score.getScore(), style);
		}
		// Draw label with style (main)
		style.normal.textColor = Color.white;
		GUI.Label(new Rect(Screen.width - 420,
		                   70, 
		                   400, 
		                   40), 
		          "SCORE : " + score.getScore(), style);

	}
}
