/*
 * Walks an enemy along goal waypoints with a NavMeshAgent and handles capture by distance to
 * police. Update publishes the distance to gamePlay.dist and switches animations. Below 1 unit, it
 * stops the agent and starts Arrested, which raises gamePlay.EnemyArrest after 2 seconds. The
 * static reach flag advances the waypoint.
 */
using UnityEngine;
using System.Collections;

public class move : MonoBehaviour {

	public Transform[] goal;
	private NavMeshAgent agent;
	private Animator anim;
	/// <summary>
	/// Static, so it is shared by every move instance; Start resets it when a level loads.
	/// </summary>
	public  static bool Catch = false;
	public static bool  Catch1;
	public Transform police;
	public GameObject prisoner;

	public static bool reach;
	public GameObject joystick;
	float dist;
	int goalIndex;
	// Use this for initialization
	void Start () {
		Catch = false;
		Catch1 = false;
		anim= GetComponent<Animator>();
		anim.Play("Walk");
		agent = GetComponent<NavMeshAgent>();
		
		for(int i=0;i<goal.Length;i++)
		{
			
			goal[i].gameObject.SetActive(false);
		}
		
		goal[0].gameObject.SetActive(true);
	
		agent.destination = goal[0].position;
	}
	
	// Update is called once per frame
	void Update () {
	
		gamePlay.dist = dist = Vector3.Distance(transform.position,police.transform.position); //checks distance
					
				// Between 15 and 30 units neither branch fires, so whichever animation last played
				// continues.
				if(dist > 30 && !Catch)
				{
					anim.Play("Walk");
				}
				if(dist< 15 && !Catch)
				{
				anim.Play("Run");
				}
				
				// Setting Catch blocks re-entry until Arrested clears it about five seconds later.
				if(dist<1 && !Catch)
				{
					
					anim.Play("Hands_up");
					Catch = true;
					Debug.Log ("handsup");
					agent.speed = 0;
					if(Catch)
					{
						Catch1 = true;
						joystick.SetActive(false);
						Debug.Log (Catch);
						StartCoroutine("Arrested");
					}

				}
		
		
	if(reach == true)
	{
		goalIndex=goalIndex+1;
		
		// Example with 3 goals: from index 2, the next increment reaches 3, so all markers hide,
		// goal 0 reappears and the route restarts.
		if(goalIndex==goal.Length)
		{
			destinationAct();
			goal[0].gameObject.SetActive(true);
			goalIndex=0;
			agent.destination = goal[goalIndex].position;
			
		}
		else
		{
		goal[goalIndex].gameObject.SetActive(true);
				
		agent.destination = goal[goalIndex].position;
		}
		reach = false;
		
	}
		
	}
	
	void destinationAct()
	{
		
		for(int i=0;i<goal.Length;i++)
		{
			
			goal[i].gameObject.SetActive(false);
		}
		
	}
	
	IEnumerator Arrested()
	{
		yield return new WaitForSeconds(2);
		gamePlay.EnemyArrest = true;
		prisoner.SetActive(false);
		joystick.SetActive(true);
		yield return new WaitForSeconds(3);
		Catch = false;
		Debug.Log ("123");
	}
}
