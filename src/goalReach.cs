using UnityEngine;

/// <summary>
/// A goal marker of an enemy's patrol: an enemy reaching it sends move on to the next goal.
/// </summary>
public class goalReach : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Nav")
			move.reach = true;
	}
}
