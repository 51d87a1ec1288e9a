using UnityEngine;

/// <summary>
/// Black screen fade: fadeOut darkens to alpha 1, fadeIn clears to 0, one fixed step a frame.
/// Alpha starts at 1, the screen dark.
/// </summary>
public class Fade : MonoBehaviour {

	public float alpha = 1f;
	private float target = 1f;

	public void fadeIn(){
		target = 0f;
	}

	public void fadeOut(){
		target = 1f;
	}

	void Update(){
		// MoveTowards lands exactly on the target, as Menu compares alpha by equality.
		alpha = Mathf.MoveTowards(alpha, target, 0.05f);
	}

	void OnGUI(){
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
	}
}
