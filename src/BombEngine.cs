/*
 * Drives a launched projectile: initLaunch gives it gravity and a velocity, OnGUI drops trail
 * markers through DecorManager while it flies, collisions drain its life and add score, and
 * deadFunction destroys it once it is idle, fallen or spent. FollowCamera state moves to 3 at
 * launch and to 4 at death, so idle frames are counted only during state 3.
 */
using UnityEngine;

public class BombEngine : MonoBehaviour {

	public bool stateMove = true;
	private bool bClicked;

	public GameObject ammoType;
	public GameObject drawPointPrefab;
	public GameObject impact;
	public float forceAmount;
	private GameObject shotExplose;

	private Vector3 lastKnownPosition;
	private Vector3 originPosition;

	private float life;
	private Vector3 isAlreadyHere;

	public bool isAfk;
	private float magnitude;
	private bool drawPoints = false;
	private int stillFrames = 0;
	private int countDrawPoint = 0;
	private int drawPointIndex = 0;
	void Start()
	{
		originPosition = transform.position;
		life = 150;
		isAlreadyHere = transform.localPosition;
	}
	void OnCollisionEnter(Collision collision)
	{
		// Each new contact costs 25 of the 150 life, so six hits end the bomb even without resting
		// contact.
		life -= 25;
		DecorManager.addScore(25);
		drawPoints = false;
		shotExplose = (GameObject)Instantiate(impact, transform.localPosition, Quaternion.identity);
		shotExplose.animation.Play();
		Destroy(shotExplose, 1);
	}
	
	void OnCollisionStay(Collision collision)
	{
		life -= 2;
		DecorManager.addScore(2);
	}
	
	void deadFunction()
	{
		if(isAlreadyHere == transform.localPosition && FollowCamera.getState() == 3)
			stillFrames++;
		else
		{
			isAlreadyHere = transform.localPosition;
			stillFrames = 0;
		}
		// stillFrames counts consecutive frames without movement, because Update stores the
		// position after each check; 100 such frames in a row kill the bomb.
		if(stillFrames == 100 || transform.position.y < - 20 || life <= 0)
		{
			FollowCamera.setState(4);
			Debug.Log("DEAD");
			Destroy(gameObject);
		}
	}

	public void initLaunch(Vector3 lK, Vector3 origin, float magn)
	{
		rigidbody.useGravity = true;
		lastKnownPosition = lK;
		originPosition = origin;
		isAfk = true;
		FollowCamera.setState(3);
		// Velocity points from lK toward origin at 7 times magn; for example, lK (0,0,0), origin
		// (2,0,0) and magn 2 give a velocity of (14,0,0).
		Vector3 throwDirection = originPosition - lastKnownPosition;
		life = 150;
		magnitude = magn;
		rigidbody.isKinematic = false;
		throwDirection.Normalize();
		rigidbody.velocity = throwDirection * 7 * magnitude;
		drawPoints = true;
		stateMove = false;
	}

	void OnGUI()
	{
		if(drawPoints)
		{
			countDrawPoint++;
			if(countDrawPoint % 10 == 0)
			{
				DecorManager.drawPointBomb(drawPointPrefab, transform.localPosition, drawPointIndex);
				drawPointIndex++;
			}
		}
		else
		{
			countDrawPoint = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!stateMove)
			deadFunction();
		isAlreadyHere = transform.localPosition;
}
}
