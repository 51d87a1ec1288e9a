/*
 * Runs the title menu as a state machine polled in `Update`, using the `Fade` alpha to time screen
 * changes. The flow goes from intro text to unlocked level frames to the chosen level's card.
 * Loading that scene shows its tip, and a click returns to state -1. `isTouchThisOne` provides
 * click detection by raycasting the mouse against one object's collider.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
  
	public GameObject introText;
	private GameObject introTextGO;

	public GameObject [] cadreLvls;
	private GameObject [] cadreLvlsGO;

	public GameObject [] meals;
	private GameObject [] mealsGO;

	public GameObject [] tips;
	private GameObject [] tipsGO;

	private RaycastHit rch;
	private Fade fade;
	
	/// <summary>
	/// Static, so its value persists across `Application.LoadLevel` and is shared by every Menu
	/// instance.
	/// </summary>
	public static int state = 0;
	/*
	 * State machine for the menu :
	 * 
	 * -1		waiting for the fade before displaying [introText]
	 * 0		waiting for click on [introText]
	 * 1		display all level [cadreLvls]
	 * 2		display one of the level [meals] 
	 * 3-5		display the tip of the loaded level [tips]
	 * 
	 */

	private bool continueStep = false;
	/// <summary>
	/// Index into `cadreLvls` of the clicked frame.
	/// </summary>
	private int selectedLevel;
	/// <summary>
	/// Ensures the level frames are instantiated only once per visit to state 1.
	/// </summary>
	private bool isInstance = false;

	// Use this for initialization
	void Start () {
		fade = GameObject.Find("Fade").GetComponent<Fade>();
		fade.fadeIn();

		introTextGO = (GameObject)Instantiate(introText);
		introTextGO.active = true;

		// Fixed sizes: 15 frames, 3 cards and 3 tips. The loop below reads `tips[0]` through
		// `tips[2]`.
		cadreLvlsGO = new GameObject[15];
		mealsGO = new GameObject[3];
		tipsGO = new GameObject[3];

		//affiche les tips
		for(int t = 0; t != 3; t++)
		{
			tipsGO[t] = (GameObject)Instantiate(tips[t]);
			tipsGO[t].active = false;
		}
	}

	void OnGUI(){
		
	}
	
	/// <summary>
	/// Returns true only while Fire1 is held and the ray hits this object's collider, so holding
	/// the button keeps it true frame after frame.
	/// </summary>
	bool isTouchThisOne(GameObject go){
		bool touch = Input.GetButton("Fire1");

		if(touch)
		{
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		
	        if(go.collider.Raycast(ray, out rch, 1000))
			{
				return true;
			}
		}
		return false;
	}

	void Update(){
		switch (state) {

		case -1:
			// Waits until the fade reaches exactly 1, which is fully faded out.
			if(fade.alpha == 1f)
			{
				fade.fadeIn();
				introTextGO.active = true;
				state = 0;
			}
			break;

		case 0:

			introTextGO.active = true;
			if(isTouchThisOne(introTextGO))
			{
				fade.fadeOut();
				state = 1;
			}
			break;

		case 1:
			// Frames are spawned once the fade-out completes. Only frames whose prefab name
			// contains "Unblock" respond to clicks. If several are hit, `selectedLevel` keeps the
			// last index.
			if(fade.alpha == 1f && !isInstance)
			{
				fade.fadeIn();
				introTextGO.active = false;

				//level branch
				for(int c = 0; c !=cadreLvls.Length; c++)
				{
					cadreLvlsGO[c] = (GameObject)Instantiate(cadreLvls[c]);
					cadreLvlsGO[c].active = true;
				}

				isInstance = true;
			}
			if(isInstance)
			{
				for(int c = 0; c !=cadreLvls.Length; c++)
				{
					if(cadreLvls[c].name.Contains("Unblock")){
						if(isTouchThisOne(cadreLvlsGO[c]))
						{
							for(int m = 0; m != meals.Length; m++)
							{
								mealsGO[m] = (GameObject) Instantiate(meals[m]);
								mealsGO[m].active= false;
							}

							fade.fadeOut();
							state = 2;
							selectedLevel = c;
						}
					}
				}
			}

			break;

		case 2:

			for(int c = 0; c !=cadreLvls.Length; c++)
			{
				cadreLvlsGO[c].active = false;
			}

			// The digit in the frame name picks the card and scene. Loading also sets state 3, 4
			// or 5, so the matching tip 0, 1 or 2 appears.
			if(fade.alpha == 1f || fade.alpha == 0)
			{
				fade.fadeIn();

				if(cadreLvls[selectedLevel].name.Contains("Unblock1"))
				{
					Debug.Log(cadreLvls[selectedLevel].name);
					mealsGO[0].active = true;
					if(Input.GetMouseButton(0)){
						mealsGO[0].active = false;
						Application.LoadLevel("Proto_level0");
						state = 3;
					}
				}
				else if(cadreLvls[selectedLevel].name.Contains("Unblock2"))
				{
					mealsGO[1].active = true;
					if(Input.GetMouseButton(0)){
						mealsGO[1].active = false;
						Application.LoadLevel("Proto_level1");
						state = 4;
					}
				}
				else if(cadreLvls[selectedLevel].name.Contains("Unblock3"))
				{
					mealsGO[2].active = true;
					if(Input.GetMouseButton(0)){
						mealsGO[2].active = false;
						Application.LoadLevel("Proto_level2");
						state = 5;
					}
				}

			}
			break;

		case 3:
			// The tip stays until a mouse press, then the menu fades out and returns to state -1.
			tipsGO[0].active = true;
			introTextGO.active = false;
			if(Input.GetMouseButton(0))
			{
				state = -1;
				fade.fadeOut();
				tipsGO[0].active = false;
			}
			break;

		case 4:
			introTextGO.active = false;
			tipsGO[1].active = true;
			if(Input.GetMouseButton(0))
			{
				state = -1;
				fade.fadeOut();
				tipsGO[1].active = false;
			}
			break;

		case 5:
			introTextGO.active = false;
			tipsGO[2].active = true;
			if(Input.GetMouseButton(0))
			{
				state = -1;
				fade.fadeOut();
				tipsGO[2].active = false;
			}
			break;

		}

	}
}
