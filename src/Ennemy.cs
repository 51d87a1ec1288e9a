/*
 * Runs an enemy that registers with DecorManager on Start, loses 20 of its 200 life per collision,
 * and explodes once life reaches 0 or it falls below y -20. Each LateUpdate turns its six eye
 * transforms toward the bomb named gelule(Clone) and, until it is half damaged, randomly swaps eye
 * textures so one pair blinks. At half life its face and eye textures switch once to damaged
 * variants, which stops the blinking. The explosion ends with downEnnemy and a score award, and
 * DecorManager returns to the menu when no enemies remain.
 */
using UnityEngine;

public class Ennemy : DecorManager {

	private bool changeState = true;
	private bool launchAnim = true;

	public float life;
	public GameObject xpl;
	public Texture[] eyeStates;
	public Texture[] faceStates;
	private Color colorStart;
	private Color colorEnd;
	
	private float saveLife;

	private Transform eyeState;
	private int countEyeState;

	private bool openEyes = false;
	private int openIt = 0;
	
	private GameObject bombGelule;

	private GameObject explosion;

	
	void Start () {

		// Each enemy adds one to DecorManager's count; the downEnnemy call in launchExplose is the
		// matching decrement.
		DecorManager.upEnnemy();
		explosion = (GameObject)Instantiate(xpl, transform.localPosition, xpl.transform.localRotation);
		explosion.active = false;

		life = 200;
		saveLife = life;
		

		Transform tmp;
		ExplosionFade.GetTransformInHierarchie(transform, "virus", out tmp);
		// Random.Range with ints excludes the upper bound, so the calm face is faceStates 0 or 1,
		// and the damaged faces below are 2 or 3.
		tmp.gameObject.renderer.material.mainTexture = faceStates[Random.Range(0, 2)];
	}

	void OnCollisionEnter(Collision collision)
	{

		// changeState makes this run once; at 20 per hit, the sixth hit sees life 100 and triggers
		// it.
		if(life <= saveLife/2 && changeState)
		{
			changeState = false;

			Transform tmp;
			ExplosionFade.GetTransformInHierarchie(transform, "virus", out tmp);
			tmp.gameObject.renderer.material.mainTexture = faceStates[Random.Range(2, 4)];

			int n;
			n = Random.Range(2, 4);

			if(Random.Range(0, 2) == 0)
				ExplosionFade.GetTransformInHierarchie(transform, "oeilD_top", out eyeState);
			else
				ExplosionFade.GetTransformInHierarchie(transform, "oeilG_top", out eyeState);
			
			eyeState.renderer.material.mainTexture = eyeStates[n];



			n = Random.Range(2, 4);
			if(Random.Range(0, 2) == 0)
				ExplosionFade.GetTransformInHierarchie(transform, "oeilD_left", out eyeState);
			else
				ExplosionFade.GetTransformInHierarchie(transform, "oeilG_left", out eyeState);
			
			eyeState.renderer.material.mainTexture = eyeStates[n];


			n = Random.Range(2, 4);
			if(Random.Range(0, 2) == 0)
				ExplosionFade.GetTransformInHierarchie(transform, "oeilD_right", out eyeState);
			else
				ExplosionFade.GetTransformInHierarchie(transform, "oeilG_right", out eyeState);
			
			eyeState.renderer.material.mainTexture = eyeStates[n];

			// A value of 11 keeps openIt off 0 and past the reset at 10, so the random blinking
			// below stops from here on.
			openIt = 11;
		}

		life -= 20;
	}
	
	void OnCollisionStay(Collision collision)
	{
	}

	
	void LateUpdate()
	{
		bombGelule = GameObject.Find("gelule(Clone)");
		
		if(bombGelule != null)
		{
			
			Transform gelule = bombGelule.transform;
			
			
			// The bomb is shifted 10 along z for the LookAt calls and shifted back afterward, so
			// the eyes aim past it and the bomb ends where it began.
			gelule.localPosition = new Vector3(bombGelule.transform.localPosition.x, bombGelule.transform.localPosition.y, bombGelule.transform.localPosition.z + 10);
			
			ExplosionFade.GetTransformInHierarchie(transform, "oeilD_top", out eyeState);
			eyeState.LookAt(gelule);
			
			ExplosionFade.GetTransformInHierarchie(transform, "oeilG_top", out eyeState);
			eyeState.LookAt(gelule);
			
			ExplosionFade.GetTransformInHierarchie(transform, "oeilD_left", out eyeState);
			eyeState.LookAt(gelule);
			
			ExplosionFade.GetTransformInHierarchie(transform, "oeilG_left", out eyeState);
			eyeState.LookAt(gelule);
			
			ExplosionFade.GetTransformInHierarchie(transform, "oeilD_right", out eyeState);
			eyeState.LookAt(gelule);
			
			ExplosionFade.GetTransformInHierarchie(transform, "oeilG_right", out eyeState);
			eyeState.LookAt(gelule);
			
			gelule.localPosition = new Vector3(bombGelule.transform.localPosition.x, bombGelule.transform.localPosition.y, bombGelule.transform.localPosition.z - 10);
		}
		
		
		
		
		countEyeState++;
		
		if(openEyes)
		{
			openIt++;
			// Ten LateUpdates after a blink opens, each pair whose D eye shows eyeStates 1 is set
			// back to eyeStates 0 on both eyes.
			if(openIt == 10)
			{
				ExplosionFade.GetTransformInHierarchie(transform, "oeilD_top", out eyeState);
				if(eyeState.renderer.material.mainTexture == eyeStates[1])
				{
					eyeState.renderer.material.mainTexture = eyeStates[0];
					ExplosionFade.GetTransformInHierarchie(transform, "oeilG_top", out eyeState);
					eyeState.renderer.material.mainTexture = eyeStates[0];
				}
				ExplosionFade.GetTransformInHierarchie(transform, "oeilD_left", out eyeState);
				if(eyeState.renderer.material.mainTexture == eyeStates[1])
				{
					eyeState.renderer.material.mainTexture = eyeStates[0];
					ExplosionFade.GetTransformInHierarchie(transform, "oeilG_left", out eyeState);
					eyeState.renderer.material.mainTexture = eyeStates[0];
				}
				ExplosionFade.GetTransformInHierarchie(transform, "oeilD_right", out eyeState);
				if(eyeState.renderer.material.mainTexture == eyeStates[1])
				{
					eyeState.renderer.material.mainTexture = eyeStates[0];
					ExplosionFade.GetTransformInHierarchie(transform, "oeilG_right", out eyeState);
					eyeState.renderer.material.mainTexture = eyeStates[0];
				}
				openEyes = false;
				openIt = 0;
			}
		}
		
		if(openIt == 0)
		{
			// Every 53rd LateUpdate, one of the three pairs gets texture 0 or 1 on both eyes;
			// picking 1 starts the ten-frame count above.
			if(countEyeState % 53 == 0)
			{
				int n, j;
				j = Random.Range(0, 3);
				
				switch(j)
				{
					case 0:
					
						n = Random.Range(0, 2);
						ExplosionFade.GetTransformInHierarchie(transform, "oeilD_top", out eyeState);
						eyeState.renderer.material.mainTexture = eyeStates[n];
						ExplosionFade.GetTransformInHierarchie(transform, "oeilG_top", out eyeState);
						eyeState.renderer.material.mainTexture = eyeStates[n];
						if(n == 1)
							openEyes = true;
						break;
					case 1:
						n = Random.Range(0, 2);
						ExplosionFade.GetTransformInHierarchie(transform, "oeilD_left", out eyeState);
						eyeState.renderer.material.mainTexture = eyeStates[n];
						ExplosionFade.GetTransformInHierarchie(transform, "oeilG_left", out eyeState);
						eyeState.renderer.material.mainTexture = eyeStates[n];
						if(n == 1)
							openEyes = true;
						break;
					case 2:
						n = Random.Range(0, 2);
						ExplosionFade.GetTransformInHierarchie(transform, "oeilD_right", out eyeState);
						eyeState.renderer.material.mainTexture = eyeStates[n];
						ExplosionFade.GetTransformInHierarchie(transform, "oeilG_right", out eyeState);
						eyeState.renderer.material.mainTexture = eyeStates[n];
						if(n == 1)
							openEyes = true;
						break;
				}
			}
		}
	}


	
	void launchExplose()
	{

		// The first call shows the explosion where the enemy is and hides its mesh and virus
		// child; later calls wait for the clip to end.
		if(launchAnim)
		{
			explosion.transform.localPosition = transform.localPosition;
			explosion.active = true;
			explosion.animation.Play();
			launchAnim = false;
			renderer.enabled = false;


			Transform tmp;
			
			ExplosionFade.GetTransformInHierarchie(transform, "virus", out tmp);
			tmp.gameObject.active = false;

		}
		else if(!explosion.animation.isPlaying)
		{
			Destroy(explosion, 1);
			// Order matters here: downEnnemy runs before addScore, and addScore only counts while
			// nbEnnemy is above 0, so the last enemy's 100 points are not added.
			DecorManager.downEnnemy();
			DecorManager.addScore(100);
			Destroy(gameObject);
		}
	}
	

	
	void Update () {
	
		// The explosion starts at no life, or once fallen below y -20 at any life.
		if(life < saveLife/2 || transform.localPosition.y < -20)
		{
			if(life <= 0 || transform.localPosition.y < -20)
			{
				launchExplose();
			}
		}
	}
}
