using UnityEngine;

/// <summary>
/// Shows remaining shots as capsules and removes the last one each time moveGelule is set.
/// </summary>
public class gelulesWaiting : MonoBehaviour
{		
	public GameObject	geluleWait0;
	GameObject[]		geluleWait;
	
	Transform			tmpGeluleWait;
	
	public static		bool	moveGelule;
	public static		int		countBalls;

	int 				tmpCount;
	void Start ()
	{	
		countBalls		= Lanceur.nbShots;
		// Capsules are removed from the highest index down, so the row shrinks from its far end.
		tmpCount		= countBalls - 1;
		geluleWait = new GameObject[countBalls];
		
		ExplosionFade.GetTransformInHierarchie(transform, "root_gelule_wait0", out tmpGeluleWait);
		
		for(int i = 0; i != countBalls; i++)
		{
		geluleWait[i]					= (GameObject)Instantiate(geluleWait0, new Vector3(tmpGeluleWait.transform.localPosition.x + i * 1, tmpGeluleWait.transform.localPosition.y, tmpGeluleWait.transform.localPosition.z - i * 1), tmpGeluleWait.transform.localRotation);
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
				// Keeps capsules 1.5 units apart along x from the anchor, starting one step beyond
				// it.
				geluleWait[i].transform.localPosition = new Vector3(tmpGeluleWait.transform.position.x + (i+1) * 1.5f, geluleWait[i].transform.position.y, tmpGeluleWait.transform.position.z);
				}
				else
				{
					if(geluleWait[tmpCount] != null)
					{
						Destroy(geluleWait[tmpCount]);
					}
					
					tmpCount--;
					// The flag is cleared here, so one request removes exactly one capsule.
					moveGelule = false;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
