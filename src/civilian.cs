using UnityEngine;

/// <summary>
/// Pedestrian that walks toward the first goal only; later goals are never used.
/// </summary>
public class civilian : MonoBehaviour {
	private NavMeshAgent agent;
	private Animator anim;
	public Transform[] goal;
	
	
	// Use this for initialization
	void Start () {
		anim=GetComponent<Animator>();
		anim.Play("Walk");
		agent = GetComponent<NavMeshAgent>();
		// Throws if goal is empty; needs at least one assigned Transform.
		agent.destination = goal[0].position;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
