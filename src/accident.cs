using UnityEngine;

public class accident : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		// Only counts while the player is driving, since exchange is true only between changebus
		// and changepolice.
		if(col.gameObject.tag == "Nav" && gamePlay.exchange)
		{Debug.Log ("ffff");
			gamePlay.EnemyAccident = true;}
	}
}
