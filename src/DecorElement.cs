/*
 * Runs a breakable scenery piece: each collision takes 20 of its 140 life and may swap in
 * brokenTexture and report to Score. Once life runs out or it falls below y -20, Update plays its
 * explosion, reports Destruction and destroys the piece.
 */
using UnityEngine;

public class DecorElement : MonoBehaviour {

	public Texture brokenTexture;
	
	private float saveLife;
	public float life;
	
	private bool launchAnim = true;

	public GameObject explose;
	private GameObject explosion;


	private Score score;
	
	
	void Start () {
		life = 140;
		saveLife = life;
		// The explosion is created here but stays inactive until launchExplose moves it into place
		// and shows it.
		explosion = (GameObject)Instantiate(explose, transform.localPosition, explose.transform.localRotation);
		explosion.active = false;
		score = GameObject.Find("Score").GetComponent<Score>();
	}

	void OnCollisionEnter(Collision collision)
	{

	
		// A hit from gelule(Clone) always breaks it; other hits break it once life is at most 70,
		// for example the fifth hit, which sees 60.
		if(collision.collider.name == "gelule(Clone)" || life <= saveLife/2)
		{
			score.Impact(this.name, collision.transform);

			renderer.material.mainTexture = brokenTexture;
		}

		life -= 20;
	}
	
	void OnCollisionStay(Collision collision)
	{

	}

	void launchExplose()
	{
		if(launchAnim)
		{
			explosion.transform.localPosition = transform.localPosition;
			explosion.active = true;
			explosion.animation.Play();
			launchAnim = false;

			if(gameObject.name.Contains("Boule"))
				transform.GetComponent<SphereCollider>().enabled = false;
			else
				transform.GetComponent<BoxCollider>().enabled = false;
			gameObject.active = false;
		}
		else
		{
			gameObject.active = true;
		}
		if(explosion.animation["Take 001"].time == 0)
		{
			score.Destruction(this.name, this.transform);
			Destroy(explosion, 1);
			Destroy(gameObject);
		}
		else if(explosion.animation["Take 001"].time > 0.2f)
			renderer.enabled = false;
	}
	
	void Update () {
	
		if(life <= 0 || transform.localPosition.y < -20)
		{
			launchExplose();
		}
	}
}
