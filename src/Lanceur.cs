using UnityEngine;

/// <summary>
/// Launcher input and animation: load a capsule, drag to pull the elastic, release to fire; the
/// "Take 001" clip is scrubbed by time, with 30 frames per second.
/// </summary>
public class Lanceur : MonoBehaviour {

    public GameObject geluleLoad;
	public GameObject prefabs;
    /// <summary>
    /// Static and reset in Start, so every level starts with 15 shots.
    /// </summary>
    public static int nbShots = 15;

	public float tmpRot = -90;
    bool bClicked = false;
    Vector3 lastKnownPosition;
    Vector3 originPosition;
    GameObject bomb;
    BombEngine currentBomb;
	private int shotsFired;
	private RaycastHit rch;
	private AnimationClip anim;
	private float magnitude;
	private GameObject tmpBody;

	private Transform rootGelule;
	private Transform rootElastique;
	private Transform rootGeluleWait;
	private Transform rootHelpperElastique;
	private Transform rootGeluleTMP;
	
	private Vector3 savePos;
	private bool statePlace = true;

	private bool playAnim = true;
    private bool launch = false;

	private GameObject bombLoad;
	// Use this for initialization

	// Pour l'animation des gélules en attente
	private float saveRotX;
	void Start () {

		tmpRot = -90;
		shotsFired = 0;
        nbShots = 15;

		this.animation["Take 001"].speed = 0;

		DecorManager.addTry(nbShots);

		ExplosionFade.GetTransformInHierarchie(this.transform, "root_gelule", out rootGelule);
		ExplosionFade.GetTransformInHierarchie(this.transform, "root_elastique", out rootElastique);
		ExplosionFade.GetTransformInHierarchie(rootElastique, "helpper_elastique", out rootHelpperElastique);
		ExplosionFade.GetTransformInHierarchie(this.transform, "root_gelule_wait0", out rootGeluleWait);

		bombLoad = (GameObject) Instantiate(geluleLoad, Vector3.zero, Quaternion.identity);
		bombLoad.transform.parent = this.transform;
		bombLoad.transform.localPosition = Vector3.zero;
		bombLoad.active = false;

		savePos = rootHelpperElastique.localPosition;

        originPosition = rootElastique.position;
        launch = false;
    }
	
	void LateUpdate(){
		// Before clip frame 50 the animation owns the elastic's rotation; afterwards the drag
		// angle overrides it each frame.
		if(this.animation["Take 001"].time * 30 < 50 )
				return;
		Vector3 tmp = new Vector3(0,90,-90);
		tmp.x =  tmpRot;
		rootElastique.eulerAngles = tmp;

	}

    // Update is called once per frame
	void Update () {
        bool touch = Input.GetButton("Fire1");
		// From frame 250 the return part of the clip plays at a speed scaled by the last pull:
		// magnitude 4 gives speed 2.
		if(this.animation["Take 001"].time * 30 >=250 )
		{
			this.animation["Take 001"].speed = 2 * magnitude / 4f ;
		}

        //comparer position ElastiqueTop par rapport à la position de départ, qui nous donne la force appliqué
              
        if (!bClicked)
        {
            if (touch)
            {
				rootHelpperElastique.collider.enabled = true;

                // tirage d'un rayon pour la sélection de l'objet
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(rootHelpperElastique.collider.Raycast(ray, out rch, 1000))
				{
					Debug.Log("test collision lanceur");
					rootHelpperElastique.collider.enabled = false;
	                this.animation["Take 001"].speed = 1;
					// 1.6666666 s is frame 50, the loaded pose.
					this.animation["Take 001"].time = 1.6666666f;

					playAnim = true;
					bClicked = true;
					bombLoad.active = false;
				}
            }
            else
			{
				// Lancement de l'animation pour montrer la gélule intégrée
				if(FollowCamera.state == 2 && playAnim)
				{
					Debug.Log("// animation de chargement de la gélule dans le lanceur");
					bombLoad.active = true;
					this.animation["Take 001"].speed =  1;
					gelulesWaiting.moveGelule = true;
					bombLoad.animation.Play();
					playAnim = false;
					tmpRot = -90;
					this.animation["Take 001"].time = 0;
				}

				// Verification du passage pour la fin de l'animation de chargement dans le lanceur
				// Clonage du prefab pour la gélule de réserve
				if(
				   !playAnim 
			      && 
			     this.animation["Take 001"].time*30 >50 && statePlace
				  )
				{
					Debug.Log(" la gélule est chargée ");
					this.animation["Take 001"].speed = 0;
					statePlace = false;
					// The reserve capsule is spawned once per loading cycle; statePlace blocks
					// repeats until the cycle ends.
					bomb = (GameObject) Instantiate(prefabs, bombLoad.transform.localPosition, rootElastique.rotation);
				}
			}
        }
        else
        {
            if (touch && shotsFired < nbShots)
            {
                Debug.Log("Tire le chargeur");

                //on doit savoir d'où le lancer a été tiré. Outre le fait d'avoir appuyé sur le lanceur, on doit connaitre la positionde départ pour en obtenir la norme. Cela doit être fait dans touchBegan
                Vector3 tmpPosition;
                Vector3 lastKnownDirection;

                tmpPosition = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, originPosition.z));
                lastKnownPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, tmpPosition.z));
                lastKnownDirection = originPosition - lastKnownPosition;

				// Calcul de l'angle du bloc gauche du lanceur
                lastKnownDirection.Normalize();
                lastKnownPosition.z = originPosition.z; 
				// Pull length is capped at 4 world units.
				magnitude = Mathf.Min(Vector3.Distance(lastKnownPosition, originPosition), 4f);
				// Maps pull 0..4 to clip time 1.667..5.0 s, frames 50..150, so the elastic pose
				// matches the drag.
				this.animation["Take 001"].time = 1.6666666f + (3.3333333f ) * magnitude / 4f;

				// Atan2(x, y) measures the angle from the vertical axis, in degrees, for the
				// elastic rotation.
				tmpRot = Mathf.Atan2(lastKnownDirection.x ,lastKnownDirection.y) * Mathf.Rad2Deg;

				if(bomb == null)
				{
					bomb = (GameObject) Instantiate( prefabs ) ;
				}

                bomb.transform.position = rootGelule.position; // devenir le chenapan pour besoin d'affichage
				launch = true;
				
            }
            else if (launch)
            {
				Debug.Log("Lancement de la gélule");
				launch = false;

				this.animation["Take 001"].speed = 12f * magnitude / 4f;

                // recuperation du temps ecoulé pour recalibrer le timmer
				float tmpTime = 150-this.animation["Take 001"].time *30;
				// Mirrors the pull frame about frame 150: pulled to frame 120 gives 30 left, so
				// play resumes at frame 180.
				this.animation["Take 001"].time = (150 + tmpTime)/30f;

				rootHelpperElastique.GetComponent<BoxCollider>().enabled = false;
				

                bomb.GetComponent<BombEngine>().initLaunch(lastKnownPosition, originPosition, magnitude);
				
				shotsFired++;
				// -1 is passed as a delta to the remaining-try counter, while Start passes the
				// full count.
				DecorManager.addTry(-1);
            }
			else if(this.animation["Take 001"].time * 30 >=299)
			{
				this.animation["Take 001"].time = 0;
				Debug.Log("Animation finie");
				this.animation["Take 001"].speed = 0;
				statePlace = true;
				playAnim = true;
				bClicked = false;
			}
        }
	}
}
