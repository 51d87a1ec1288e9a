/*
 * Moves the camera through a scripted intro and then follows and reviews each shot, driven by a
 * static integer `state` that `Update` switches on once per frame. In state -1 it finds the mean x
 * of the tagged objects. States 0 and 1 ease the camera down over them, pause, and ease toward the
 * launcher. State 2 parks the camera and shows the view icon, which `Lanceur` waits for before
 * loading. States 3 to 5 track the projectile, hold, or pan to the targets and back.
 * `calculLerpCam` does both eases, reading the `camInit`, `camFinal` and `angle` values that the
 * state before it prepared.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {

	/// <summary>
	/// Public and static so other scripts can read it directly, and `Start` resets it to -1 for
	/// each new scene.
	/// </summary>
	public static int state = -1;

	private GameObject bomb;
	private Quaternion initRot;
	private Vector3 posBombe;
	private Quaternion rotBombe;

	private float initFoV;

	private bool backView = true;
	/// <summary>
	/// The state that state 5 returns to when it finishes.
	/// </summary>
	private static int saveState;
	/// <summary>
	/// Shared pause counter: counts down in state 0 and counts up by 0.5 toward 70 (140 frames from
	/// zero) in states 4 and 5.
	/// </summary>
	private float holdCount;

	/// <summary>
	/// Camera x captured every frame in state 2; state 5 pans back until it reaches this value.
	/// </summary>
	private float viewSaveX;

	public GameObject viewPref;
	private GameObject viewIcon;

	private RaycastHit rch;

	private Fade fade;

	// position lerp
	private Vector3 camInit;
	private Vector3 camFinal;
	private float angle;
	private Vector3 pos;
	/// <summary>
	/// Sum of the tagged objects' x and their count, so xObjs/count is their mean x.
	/// </summary>
	private float xObjs;
	private int count;

	// Use this for initialization
	void Start () {

		state = -1;
		backView = true;
		fade = GameObject.Find("Fade").GetComponent<Fade>();
		fade.fadeIn();

		viewIcon = (GameObject) Object.Instantiate(viewPref);
		viewIcon.active = false;
		// Bomb reconnaissance
		bomb = GameObject.Find("gelule(Clone)");
		// Initialisation des variables
		initRot = this.camera.transform.localRotation;
		initRot.x = 10.08f;
		initFoV = 34f;
		holdCount= initFoV;
		viewSaveX = this.camera.transform.localPosition.x;

		this.camera.fieldOfView = initFoV;
	}

	/// <summary>
	/// While state is 5, `saveState` is not overwritten, so state 5 still returns to the state held
	/// before it was first entered.
	/// </summary>
	public static void setState(int st){
		if(state!= 5)
			saveState = state;
		state = st;
	}

	public static int getState(){
		return state;
	}

	/// <summary>
	/// `angle` grows by π/100 per call, and (1+sin(angle-π/2))/2 = (1-cos angle)/2 eases from 0 to
	/// 1 over 100 calls. At 50 calls the factor is 0.5, so the camera is halfway. Callers stop
	/// calling once angle passes π.
	/// </summary>
	void calculLerpCam(){
		angle += (Mathf.PI/100.0f);

		pos.x = camInit.x + (camFinal.x-camInit.x)*(1+Mathf.Sin(angle-Mathf.PI/2))/2f;
		pos.y = camInit.y + (camFinal.y-camInit.y)*(1+Mathf.Sin(angle-Mathf.PI/2))/2f;
		pos.z = camInit.z + (camFinal.z-camInit.z)*(1+Mathf.Sin(angle-Mathf.PI/2))/2f;

		this.camera.transform.localPosition = pos;
	}

	// Update is called once per frame
	void Update () {
		bool touch = Input.GetButton("Fire1");

		// Clicking the icon only takes effect in state 2. It starts state 5 aimed at the targets'
		// mean x, and `backView` is set so the pan begins with the outward leg.
		if(viewIcon.active)
		{
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
            if(viewIcon.collider.Raycast(ray, out rch, 1000))
			{
				if(touch && state == 2)
				{	
					camInit = this.camera.transform.localPosition;
					camFinal = new Vector3(xObjs/count, this.camera.transform.localPosition.y, this.camera.transform.localPosition.z);
					setState(5);
					backView = true;
				}
			}
		}

		switch(state)
		{
		case -1:
			// Récupération des objets à détruire
			GameObject[] objs = GameObject.FindGameObjectsWithTag("DestructObjects");
			Vector2 tmp = Vector2.zero;
			xObjs = 0;
			count = 0;

			foreach(GameObject o in objs)
			{
				xObjs += o.transform.localPosition.x;
				tmp.y += o.transform.localPosition.y;
				count++;
			}
			state = 0;
			Debug.Log("Count : " + count + "  " + xObjs);
			camInit = new Vector3(xObjs/count, tmp.y/count+120, this.camera.transform.localPosition.z+15);
			camFinal = new Vector3(xObjs/count, this.camera.transform.localPosition.y, this.camera.transform.localPosition.z);
			angle = 0;
			break;
		case 0:
			this.camera.fieldOfView = initFoV;
			if(angle > Mathf.PI)
			{
				// After the descent, holdCount (starting at 34) counts down 0.5 per frame, a pause
				// of about 68 frames before moving on.
				if(holdCount > 0f)
					holdCount -= 0.5f;
				else
				{
					state = 1;
					angle = 0;
					camInit = this.camera.transform.localPosition;
					camFinal = this.camera.transform.localPosition;
					// If the launcher object exists, the target is 2 left of its x. Otherwise
					// `camFinal` equals the current position, and state 1 eases in place.
					if((bomb = GameObject.Find("LanceurTMP") )!= null)
					{
						camFinal.x = bomb.transform.localPosition.x - 2;	
						bomb = null;
						DestroyImmediate(bomb);
					}
				}
			}
			else
			{
				calculLerpCam();
			}
			break;
		case 1:
			// After the ease, the resting position is stored in `camInit`, which state 2 reapplies
			// every frame.
			if(angle < Mathf.PI)
			{
				calculLerpCam();
			}
			else
			{
				camInit = this.camera.transform.localPosition;
				state = 2;
			}
			break;
		case 2:
			this.camera.transform.localPosition = camInit;
			this.camera.fieldOfView = initFoV;
			holdCount = 0;
			viewSaveX = this.camera.transform.localPosition.x;
			// Placed relative to this object's transform, offset (-3.2, -2.7, -10).
			viewIcon.transform.localPosition = new Vector3(this.transform.localPosition.x-3.2f, this.transform.localPosition.y-2.7f, this.transform.localPosition.z-10);
			viewIcon.active = true;
			break;

		case 3:

			if( (bomb = GameObject.Find("gelule(Clone)")) != null)
			{
				// Follows only while the projectile's x lies between -110 and `camInit.x`. Above y
				// 5 the FoV widens by 0.2 per frame up to 55 while the camera rises, for about 105
				// frames from 34. Below y 5 it narrows back.
				if(bomb.transform.localPosition.x <= camInit.x && bomb.transform.localPosition.x >= -110)
				{
					this.camera.transform.localPosition = new Vector3(bomb.transform.localPosition.x, this.camera.transform.localPosition.y, this.camera.transform.localPosition.z);
					if( bomb.transform.localPosition.y > 5)
					{
						if(this.camera.fieldOfView < 55f)
						{
							this.camera.fieldOfView += 0.2f;
							this.camera.transform.localPosition = new Vector3(this.camera.transform.localPosition.x, this.camera.transform.localPosition.y+0.02f, this.camera.transform.localPosition.z);
						}
					}
					else
					{
						if(this.camera.fieldOfView > initFoV)
						{
							this.camera.fieldOfView -= 0.2f;
							this.camera.transform.localPosition = new Vector3(this.camera.transform.localPosition.x, this.camera.transform.localPosition.y-0.02f, this.camera.transform.localPosition.z);
						}
					}
				}
			}
			break;

		case 4:
			// Holds until `holdCount` reaches 70, then returns to state 2.
			if(holdCount < 70f)
			{
				holdCount += 0.5f;
			}
			else
			{
				state = 2;
			}
			break;
		case 5:
			// The first leg pans left 0.2 per frame until reaching `camFinal.x`. Clearing
			// `backView` keeps it from resuming. Then it holds, pans right to `viewSaveX`, and
			// restores `saveState`.
			if(this.camera.transform.localPosition.x > camFinal.x && backView )
			{
				this.camera.transform.localPosition = new Vector3(this.camera.transform.localPosition.x-0.2f, 
				                                                  this.camera.transform.localPosition.y, 
				                                                  this.camera.transform.localPosition.z);

			}
			else
			{
                backView = false;

				if(holdCount < 70f)
				{
					holdCount += 0.5f;
				}
				else
				{
					if(this.camera.transform.localPosition.x < viewSaveX)
					{
						this.camera.transform.localPosition = new Vector3(this.camera.transform.localPosition.x+0.2f, 
					                                                  this.camera.transform.localPosition.y, 
					                                                  this.camera.transform.localPosition.z);
					}
					else
					{
						holdCount = 0;
						state = saveState;
					}
				}
			}
			break;

		}

	}
	
}
