/*
 * Spawns one geluleWait0 copy per Lanceur.nbShots beside an anchor found by name, then repositions
 * them every LateUpdate; setting the static moveGelule destroys the highest-index remaining copy.
 */
using UnityEngine;

public class gelulesWaiting : MonoBehaviour
{		
	public GameObject	geluleWait0;
	GameObject[]		geluleWait;
	
	Transform			geluleWaitAnchor;
	
	public static		bool	moveGelule;
	public static		int		countBalls;

	int 				lastGelule;
	void Start ()
	{	
		countBalls		= Lanceur.nbShots;
		lastGelule		= countBalls - 1;
		geluleWait = new GameObject[countBalls];
		
		ExplosionFade.GetTransformInHierarchie(transform, "root_gelule_wait0", out geluleWaitAnchor);
		
		for(int i = 0; i != countBalls; i++)
		{
		// Copy i is offset +i in x and −i in z from the anchor.
		geluleWait[i]					= (GameObject)Instantiate(geluleWait0, new Vector3(geluleWaitAnchor.transform.localPosition.x + i * 1, geluleWaitAnchor.transform.localPosition.y, geluleWaitAnchor.transform.localPosition.z - i * 1), geluleWaitAnchor.transform.localRotation);
		geluleWait[i].active			= true;
		}		
		animation.Play();
		
	}
		
	
	void LateUpdate ()
	{
		for(int i = 0; i != countBalls; i++)
		{	
			if(geluleWait[i] != null)
			{	
				if(!moveGelule)
				{
				// Copies sit 1.5 units apart, the first 1.5 past the anchor.
				geluleWait[i].transform.localPosition = new Vector3(geluleWaitAnchor.transform.position.x + (i+1) * 1.5f, geluleWait[i].transform.position.y, geluleWaitAnchor.transform.position.z);
				}
				else
				{
					if(geluleWait[lastGelule] != null)
					{
						Destroy(geluleWait[lastGelule]);
					}
					
					// Counts down, so each request removes the next lower copy.
					lastGelule--;
					moveGelule = false;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
