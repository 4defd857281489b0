using UnityEngine;

public class idleStanding : MonoBehaviour {

	private Animator anim;
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		anim.Play("Idle");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
