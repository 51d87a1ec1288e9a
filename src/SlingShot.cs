using UnityEngine;

public class SlingShot : MonoBehaviour {

	private bool bClicked = false;
	public GameObject ammoType;
	public float forceAmount;

	public GameObject shot;

	//On save la position de la dernière maximum pour ne pas calculer la distance inverse de la direction dans le cas où le joueur ramène dans sur le slingshot avant de le lancer
	Vector3 lastKnownPosition;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//est ce que le joueur appuie sur le bouton
		bool touch = Input.GetButton ("Fire1");
				//si le joueur vient d'appuyer
		if (!bClicked) {
						if (touch) {
								Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
								RaycastHit rch;
			
								// A press must start on the slingshot's own collider; a press
								// elsewhere retags the previous shot as "OldShot" and releases it.
								if (this.collider.Raycast (ray, out rch, 1000)) {
										//le début d'un clic, on instancie une balle

										bClicked = true;
					
										if (null != shot) {
												shot.tag = "OldShot";
										}
										shot = Instantiate (ammoType, transform.position, Quaternion.identity) as GameObject;
										
										//on désactive les colliders entre le jouet et l'ammo pour qu'il soit tiré au bon endroit
										Physics.IgnoreCollision(shot.collider, GetComponent<Collider>());
					
										// Kinematic while held so physics does not move the shot
										// until release.
										shot.rigidbody.isKinematic = true;
								} else {								
										if(null != shot)
										{
												shot.tag = "OldShot";
												shot = null;
										}
								}
						}
				} else {
						//si le joueur est en train de tirer
						if (touch) {
								//on tire, mais on reste polie
				
								//on recupere la position de la caméra par rapport à la profondeur (z)
								Vector3 tmpPosition = Camera.main.ScreenToWorldPoint (Vector3.zero);
								//on sauvegarde cette position car on reste polie, mais on sauvegarde aussi l'endroit où est le curseur dans le référentiel de la caméra pour que le lancé de balle soit cohérent par rapport à la caméra
								lastKnownPosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, -tmpPosition.z));
				
								//calculer la direction entre la position où l'on a cliqué et la position avant que le jouet ne se deplace
								Vector3 lastKnownDirection = transform.position - lastKnownPosition;
								lastKnownDirection.Normalize ();
				
								// Drag distance is capped at 2 units; the shot is drawn back
								// opposite the drag direction.
								float magnitude = Mathf.Min (Vector3.Distance (transform.position, lastKnownPosition), 2);
				
								shot.transform.position = transform.position + lastKnownDirection * -magnitude;
						} else {
								//l'utilisateur n'appui plus, on lui lance la balle dans les dents

								//calculer la direction entre la position où l'on a cliqué et la position avant que le jouet ne se deplace
								Vector3 lastKnownDirection = transform.position - lastKnownPosition;
				
								float magnitude = Mathf.Min (Vector3.Distance (transform.position, lastKnownPosition), 2);

								shot.rigidbody.isKinematic = false;
								//appliquer cette vélocité à la bale instancié
								lastKnownDirection.Normalize ();

								shot.transform.position = transform.position;
								// Launch speed is 10 per unit of pull, at most 20 at the 2-unit
								// cap.
								shot.rigidbody.velocity = lastKnownDirection * 10f * magnitude;


								bClicked = false;
								shot.tag = "Shot";
						}
				}
	}
}
