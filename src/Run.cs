using UnityEngine;

public class Run : MonoBehaviour {

	private Animation anim;

	// Use this for initialization
	void Start () {

		// Requires an Animation on this object, or Update throws.
		anim = GetComponent<Animation> ();

	}

	// Update is called once per frame
	void Update () {

		// Strictly under 12; exactly 12 units away does not attack.
		if (gamePlay.dist < 12)
			anim.Play ("Attack");

	}
		
}
