using UnityEngine;

/// <summary>
/// The trigger beside the bus: convert is true while the police stands in it, which shows
/// gamePlay's drive button; changebus clears it.
/// </summary>
public class Exchange : MonoBehaviour {

	public static bool convert;

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Player")
			convert = true;
	}

	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Player")
			convert = false;
	}
}
