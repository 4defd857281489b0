/*
 * Draws minimap markers with immediate-mode GUI. Update records whether me1 is active and toggles
 * the minimap with M. OnGUI projects the chosen player transform and the enemy at
 * gamePlay.mapcount into the minimap rect, then draws an arrow texture rotated to each heading.
 * The component's own camera does the projection, and the GUI matrix is saved and restored around
 * each rotation.
 */
using UnityEngine;

public class minimapCamera : MonoBehaviour {

	public Transform me;
	public Transform me1; 
	public Texture2D meArrow;
	public Camera minimap;
	public Transform[] rotatingCube;
	public Texture2D enemyArrow;
	public bool policeactiveTrig; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		  
			// The player arrow follows me1 while it is active, otherwise me.
			if (me1.gameObject.activeSelf ){
            	

			policeactiveTrig = true;
		}
		else{
		
		policeactiveTrig = false;
		}
		
		
		if(Input.GetKeyUp(KeyCode.M))
		{
			minimap.enabled = !minimap.enabled;
		}
	
	}
	
	void OnGUI()
	{
	  if(minimap.enabled)
	  {
			Matrix4x4 matrixBefore = GUI.matrix;
        
			
			if (!policeactiveTrig) {
            Vector3 mePos =  GetComponent<Camera>().WorldToViewportPoint(me.transform.position);
			float angle = me.transform.eulerAngles.y;
            // draw
			Vector2 pivotPoint;
			// Viewport coordinates run from 0 to 1 from the bottom-left, so each is scaled into
			// the minimap rect, then into pixels, with y flipped because GUI space starts at the
			// top-left. For example, with a 1000-pixel-wide screen, rect x 0.7, width 0.3 and
			// mePos.x 0.5, the result is 1000*(0.7+0.15) = 850.
			pivotPoint.x = Screen.width * (minimap.rect.x + mePos.x * minimap.rect.width);
			pivotPoint.y = Screen.height * (1 -     (minimap.rect.y + mePos.y * minimap.rect.height));
			
			GUIUtility.RotateAroundPivot(angle,pivotPoint);
				
				// The 25-pixel square is shifted by 12.5 so its centre sits on the pivot the arrow
				// rotates around.
				GUI.DrawTexture(new Rect( Screen.width  * (minimap.rect.x + mePos.x * minimap.rect.width)-12.5f,
                            Screen.height * (1 - (minimap.rect.y + mePos.y * minimap.rect.height)) -12.5f,
                            25,25), meArrow);
				
				// Restoring the matrix keeps this rotation from affecting later draws.
				GUI.matrix= matrixBefore;
			}
		
		
		if (policeactiveTrig) {
					
						Vector3 mePos = GetComponent<Camera> ().WorldToViewportPoint (me1.transform.position);
						float angle = me1.transform.eulerAngles.y;
						// draw
						Vector2 pivotPoint;
						pivotPoint.x = Screen.width * (minimap.rect.x + mePos.x * minimap.rect.width);
						pivotPoint.y = Screen.height * (1 - (minimap.rect.y + mePos.y * minimap.rect.height));
			
						GUIUtility.RotateAroundPivot (angle, pivotPoint);
				
						GUI.DrawTexture (new Rect (Screen.width * (minimap.rect.x + mePos.x * minimap.rect.width) - 12.5f,
                            Screen.height * (1 - (minimap.rect.y + mePos.y * minimap.rect.height)) - 12.5f,
                            25, 25), meArrow);
			
						GUI.matrix = matrixBefore;
				}
		
		
		// mapcount indexes rotatingCube, so it needs an entry for every enemy slot gamePlay can
		// select. Subtracting 180 points the enemy arrow opposite to the transform's yaw.
		float enemyAngle = rotatingCube[gamePlay.mapcount].transform.eulerAngles.y - 180 ;
		Vector3 enemyPos= GetComponent<Camera>().WorldToViewportPoint(rotatingCube[gamePlay.mapcount].transform.position);
		Matrix4x4 matrixBefore2 = GUI.matrix;
		Vector2 pivotPoint1;
			pivotPoint1.x = Screen.width * (minimap.rect.x + enemyPos.x * minimap.rect.width);
			pivotPoint1.y = Screen.height * (1 -     (minimap.rect.y + enemyPos.y * minimap.rect.height));
			
			GUIUtility.RotateAroundPivot(enemyAngle,pivotPoint1);
				
		
		GUI.DrawTexture(new Rect( Screen.width * (minimap.rect.x + enemyPos.x * minimap.rect.width)-12.5f ,
                             	Screen.height * (1 - (minimap.rect.y + enemyPos.y * minimap.rect.height))-12.5f,
                            25,25), enemyArrow);
		
		GUI.matrix= matrixBefore2;
	  }
    }
	
	[RPC]
	void Test()
	{}
}
