/*
 * Runs one pursuit level. Start reads the level argument to set how many arrests are owed in
 * count, then hides every enemy and control except the info panel. Each frame, Update activates
 * the enemy for the current stage, runs the countdown, and reacts to two static flags:
 * EnemyAccident, raised by accident.OnTriggerEnter, and EnemyArrest, raised by move.Arrested. Each
 * arrest lowers count and adds 1000 to both the level score and the saved TotalScore. At zero,
 * successwind shows the success panel and records completion. changebus and changepolice swap
 * control between the bus and the police character.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;

public class gamePlay : MonoBehaviour {
	public GameObject success;
	public GameObject fail;
	public GameObject pause;
	/// <summary>
	/// Latches on the first frame the success or fail panel is active, so the end-of-level ad
	/// request is made once per level load.
	/// </summary>
	public bool AdsTrig;
	/// <summary>
	/// Copied in Start from GameDataExample.IsBoostPurchased; while true, no ad request is made.
	/// </summary>
	public bool adsOff;
	allAds Alladsobj;
	
	public GameObject info;
	public GameObject drive;
	public GameObject walk;
	
	public GameObject joystick;
	
	/// <summary>
	/// Remaining seconds, reduced by Time.deltaTime in Update; 300 gives a five-minute limit.
	/// </summary>
	private float mytime=300;
	
	public static bool lvlcmp;
	public static bool lvlfail=false;

	/// <summary>
	/// Both flags are consumed and cleared by Update, so each event is handled on exactly one
	/// frame.
	/// </summary>
	public static bool EnemyArrest;
	public static bool EnemyAccident;

	public Text levelScoreText;
	public Text lvlScoreTextpaz;
	public Text lvlScoreTextfail;

	public Text ScoreTxtscene;
	 public Text time;
    private int Timecount;

	/// <summary>
	/// Mirrors the saved TotalScore for the HUD; it is re-read from PlayerPrefs whenever the score
	/// changes.
	/// </summary>
	int scorecount;
	/// <summary>
	/// Points earned in this level only: 1000 per arrest, shown on the pause, fail and success
	/// panels.
	/// </summary>
	int LvlScoreCount;

	/// <summary>
	/// Arrests still owed. It also selects the stage: in two-arrest levels, 2 means the first enemy
	/// is out and 1 the second.
	/// </summary>
	int count;
	/// <summary>
	/// Index of the enemy currently shown. It is static because minimapCamera reads it to choose
	/// which rotatingCube to mark.
	/// </summary>
	public static int mapcount;

	public GameObject camera;
	public GameObject steerbut;
	public GameObject touch;
	public Transform bus;
	public Transform police;
	
	
	/// <summary>
	/// Start touches indices 0 to 14 of this array and of Movescrpt, so both need at least fifteen
	/// entries.
	/// </summary>
	public GameObject[] enemies;
	
	public bool completed;

	/// <summary>
	/// True while the player drives the bus; accident only reports collisions while it is set.
	/// </summary>
	public static bool  exchange;

	Rotation rot;
	CarController cont;

	public move[] Movescrpt;
	public AudioSource audio;
	
	public static float dist;
	
	/// <summary>
	/// Number of times the info panel was dismissed; it lets the briefing reopen once for the
	/// second enemy.
	/// </summary>
	int okCount;
	
	// Use this for initialization
	void Start () {
	
		adsOff=GameDataExample.IsBoostPurchased;
		
		
		Alladsobj = FindObjectOfType(typeof( allAds)) as allAds;
		if(!adsOff)
		{
			Alladsobj.showAllAds("loading");
		}
		
		
		rot = FindObjectOfType(typeof(Rotation))as Rotation;
		cont = FindObjectOfType(typeof(CarController))as CarController;
		rot.enabled = false;
		// Time.timeScale carries across scene loads, and pause, fail and success all leave it at
		// 0, so a reloaded level must restore 1.
		Time.timeScale=1;
		camera.SetActive(false);
		steerbut.SetActive(false);
		touch.SetActive(false);
		drive.SetActive(false);
		walk.SetActive(false);
		cont.enabled = false;
		joystick.SetActive(false);
		// Only the briefing starts visible; ok() later hides it and brings up the joystick.
		info.SetActive(true);
		success.SetActive(false);
		pause.SetActive(false);
		fail.SetActive(false);
		// The bound is fixed at 14: all fifteen enemy slots start hidden, so Update can show just
		// the one for the current stage.
		for(int i=0;i<=14;i++)
		{
			enemies[i].SetActive(false);
			Movescrpt[i].enabled=true;
		}
		scorecount = PlayerPrefs.GetInt("TotalScore");
		ScoreTxtscene.text = (scorecount).ToString();
		// P1–P3, P6 and P7 need one arrest; P4, P5 and P8–P10 need two. Any other argument leaves
		// count at 0.
		if(MadLevelManager.MadLevel.arguments == "P1")
		{
			count=1;
				
		}
		if(MadLevelManager.MadLevel.arguments == "P2")
		{
			count=1;
				
		}
		if(MadLevelManager.MadLevel.arguments == "P3")
		{
			count=1;
				
		}
		if(MadLevelManager.MadLevel.arguments == "P4")
		{
			count=2;
				
		}
		if(MadLevelManager.MadLevel.arguments == "P5")
		{
			count=2;
				
		}
		if(MadLevelManager.MadLevel.arguments == "P6")
		{
			count=1;
				
		}
		if(MadLevelManager.MadLevel.arguments == "P7")
		{
			count=1;
			
		}
		if(MadLevelManager.MadLevel.arguments == "P8")
		{
			count=2;
			
		}
		if(MadLevelManager.MadLevel.arguments == "P9")
		{
			count=2;
			
		}
		if(MadLevelManager.MadLevel.arguments == "P10")
		{
			count=2;
			
		}
	
	
	}
	
	// Update is called once per frame
	void Update () {		
		
		if (gameObject.GetComponent<guimenu>()){
			print ("true");
		}
		else{
			Debug.Log("false");
		}
	// Either end panel triggers the same request, guarded by AdsTrig so it fires only once.
	if(success.activeSelf && !AdsTrig)
	{
		if(!adsOff)
		{
			Alladsobj.showAllAds("success");
		}
		AdsTrig=true;
	}
	if(fail.activeSelf && !AdsTrig)
	{
		if(!adsOff)
		{
		Alladsobj.showAllAds("success");
		}
		AdsTrig=true;
	}
	
		// In one-arrest levels, count 1 shows the level's enemy and count 0 hides it. In
		// two-arrest levels, count 2 shows the first enemy and count 1 swaps it for the second.
		// For example, in P4 the first arrest drops count from 2 to 1, which hides enemies[3],
		// shows enemies[4] and sets mapcount from 3 to 4.
		if(MadLevelManager.MadLevel.arguments == "P1")
		{
				mapcount=0;
		if(count==1)
		{
				enemies[0].SetActive(true);
				Movescrpt[0].enabled=true;
		}
		 if(count==0)
		{
				enemies[0].SetActive(false);
		}
				
		}
		if(MadLevelManager.MadLevel.arguments == "P2")
		{
				mapcount=1;
		if(count==1)
		{
				enemies[1].SetActive(true);
				Movescrpt[1].enabled=true;
		}
		 if(count==0)
		{
				enemies[1].SetActive(false);
		}
				
		}
		if(MadLevelManager.MadLevel.arguments == "P3")
		{
				mapcount=2;
		if(count==1)
		{
				enemies[2].SetActive(true);
				Movescrpt[2].enabled=true;
		}
		 if(count==0)
		{
			enemies[2].SetActive(false);
		}
				
		}
		if(MadLevelManager.MadLevel.arguments == "P4")
		{
			if(count==2)
			{
			mapcount=3;
				enemies[3].SetActive(true);
			}
			if(count==1)
			{
				// With okCount at 1, only the first briefing was dismissed, so the panel reappears
				// for the second enemy. Once ok() raises okCount to 2, it stays closed.
				if(okCount < 2)
				{
					info.SetActive(true);
				}
				mapcount=4;
				enemies[3].SetActive(false);
				enemies[4].SetActive(true);
			}
		 if(count==0)
		{
				enemies[4].SetActive(false);
		}
				
		}
		
		if(MadLevelManager.MadLevel.arguments == "P5")
		{
				if(count==2)
				{
				mapcount=5;
					enemies[5].SetActive(true);
				}
				if(count==1)
				{
				
					if(okCount < 2)
					{
						info.SetActive(true);
					}
					mapcount=6;
					enemies[5].SetActive(false);
					enemies[6].SetActive(true);
				}
			 if(count==0)
			{
				enemies[6].SetActive(false);
			}
				
		}
		
		if(MadLevelManager.MadLevel.arguments == "P6")
		{
			mapcount=7;
				if(count==1)
				{
				
						enemies[7].SetActive(true);
				}
				
				 if(count==0)
				{
					enemies[7].SetActive(false);
				}
				
		}
		if(MadLevelManager.MadLevel.arguments == "P7")
		{
			mapcount=8;
				if(count==1)
				{
						enemies[8].SetActive(true);
				}
			 if(count==0)
			{
				enemies[8].SetActive(false);
			}
				
		}
		if(MadLevelManager.MadLevel.arguments == "P8")
		{
				if(count==2)
				{
				mapcount=9;
					enemies[9].SetActive(true);
				}
				if(count==1)
				{
				if(okCount < 2)
				{
					info.SetActive(true);
				}
				mapcount=10;
					enemies[9].SetActive(false);
					enemies[10].SetActive(true);
				}
			 if(count==0)
			{
					enemies[10].SetActive(false);
			}
				
		}
		if(MadLevelManager.MadLevel.arguments == "P9")
		{
				if(count==2)
				{
				mapcount=11;
					enemies[11].SetActive(true);
				}
				if(count==1)
				{
				if(okCount < 2)
				{
					info.SetActive(true);
				}
				mapcount=12;
					enemies[11].SetActive(false);
					enemies[12].SetActive(true);
				}
			 if(count==0)
			{
					enemies[12].SetActive(false);
			}
				
		}
		if(MadLevelManager.MadLevel.arguments == "P10")
		{
				if(count==2)
				{
				mapcount=13;
					enemies[13].SetActive(true);
				}
				if(count==1)
				{
				if(okCount < 2)
				{
					info.SetActive(true);
				}
				mapcount=14;
					enemies[13].SetActive(false);
					enemies[14].SetActive(true);
				}
			 if(count==0)
			{
					enemies[14].SetActive(false);
			}
				
		}
		
		
		// The drive button follows Exchange.convert every frame; changebus clears that flag.
		if(Exchange.convert)
		{
		drive.SetActive(true);
		}
		if(!Exchange.convert)
		{
		drive.SetActive(false);
		
		}
		
		// Pausing only freezes scaled time; Update keeps running, and Resume restores timeScale to
		// 1.
		if(Input.GetKey(KeyCode.Escape))
		{
			pause.SetActive(true);
			Time.timeScale = 0;
		}
		
		
		 //Timecount varable to integer
        Timecount = Mathf.FloorToInt(mytime);
       
        //if the mytime is greater than 0
        if (Timecount > 0)
        {
            //mytime will subtract the time spent
            mytime -= Time.deltaTime;

            //text will change to Timecount
            time.text = (Timecount).ToString();
        }
        // Time out fails only while arrests are owed: after the last (count 0 with a score) success is on its way.
        else if (count != 0 || LvlScoreCount == 0)
        {
            //text will stay 0
            time.text = "0";
			
			
			// Timecount is floored, so the level fails as soon as mytime drops below 1. For
			// example, mytime 0.7 floors to 0, and this branch runs although 0.7 seconds remain.
			lvlfail = true;
			scorecount = PlayerPrefs.GetInt("TotalScore");
		
			lvlScoreTextfail.text = LvlScoreCount.ToString();
		
											fail.SetActive(true);
			
											Time.timeScale=0;
        }
		
		
		if(EnemyAccident)
		{
			// A crash ends the level at once instead of through the delayed failwind. Clearing the
			// flag keeps the branch from running again on the next frame.
			audio.Stop();
			lvlfail = true;
			scorecount = PlayerPrefs.GetInt("TotalScore");
		
			lvlScoreTextfail.text = LvlScoreCount.ToString();
		
											fail.SetActive(true);
			EnemyAccident = false;
											Time.timeScale=0;
		}
		
		// Example: saved total 5000, P4's first arrest. Count becomes 1, LvlScoreCount 1000 and
		// TotalScore 6000. The second arrest brings count to 0 and starts successwind.
		if(EnemyArrest)
		{
			count--;
			Debug.Log (count);
			scorecount = PlayerPrefs.GetInt("TotalScore");
			LvlScoreCount = LvlScoreCount+1000;
			PlayerPrefs.SetInt("TotalScore",scorecount+1000);
			scorecount = PlayerPrefs.GetInt("TotalScore");
		
			ScoreTxtscene.text = (scorecount).ToString();
			
			// Only the arrest that takes count to zero finishes the level.
			if(count==0)
			{
			StartCoroutine("successwind");
			}
			
			// move.Arrested raises the flag once per capture; clearing it here scores each capture
			// once.
			EnemyArrest = false;
		}
		
	
	}
	
	/// <summary>
	/// Frees the bus rigidbody and enables CarController for driving; setting exchange makes bus
	/// collisions with Nav objects count as accidents.
	/// </summary>
	public void changebus()
	{
		exchange = true;
		camera.SetActive(true);
		police.gameObject.SetActive(false);
		bus.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.None;
		cont.enabled = true;
		walk.SetActive(true);
		Exchange.convert = false;
	}
	
	/// <summary>
	/// Each dismissal shows the joystick and increments okCount, which Update compares with 2.
	/// </summary>
	public void ok()
	{
		info.SetActive(false);
		joystick.SetActive(true);
		okCount++;
	}
	
	/// <summary>
	/// Undoes changebus. The combined constraint flags freeze every position and rotation axis, so
	/// the bus stays still while the police character is active.
	/// </summary>
	public void changepolice()
	{
		exchange = false;
		camera.SetActive(false);
		police.gameObject.SetActive(true);
    	touch.SetActive(false);
		steerbut.SetActive(false);
		rot.enabled = false;
		walk.SetActive(false);
		bus.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationX;
	}
	
	/// <summary>
	/// Fills the pause panel with this level's score and freezes scaled time.
	/// </summary>
	public void exit()
	{
		pause.SetActive(true);
		scorecount = PlayerPrefs.GetInt("TotalScore");
		lvlScoreTextpaz.text = (LvlScoreCount).ToString();
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// The UI changes at once; the panel appears after one second. WaitForSeconds uses scaled time,
	/// so this must start while timeScale is above 0.
	/// </summary>
	IEnumerator failwind()
	{
			audio.Stop();
			joystick.SetActive(false);
		yield return new WaitForSeconds(1);
		lvlfail = true;
		Cursor.visible = true;
		scorecount = PlayerPrefs.GetInt("TotalScore");
		
		lvlScoreTextfail.text = LvlScoreCount.ToString();
		
		fail.SetActive(true);
		touch.SetActive(false);
		steerbut.SetActive(false);
		Time.timeScale=0;
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so this coroutine only finishes if it starts before
	/// anything sets timeScale to 0.
	/// </summary>
	IEnumerator successwind()
	{
		audio.Stop();
		joystick.SetActive(false);
		
		
		yield return new WaitForSeconds(2);
		lvlcmp = true;
		
	
		levelScoreText.text = (LvlScoreCount).ToString();
		scorecount = PlayerPrefs.GetInt("TotalScore");
		
		// Marking completion here sets the completed flag that WaitForAnimation later checks to
		// choose the next scene.
		MarkLevelCompleted();
		
		touch.SetActive(false);
		steerbut.SetActive(false);
		success.SetActive(true);
		
		Time.timeScale=0;
	}
 
	
	public void nextLevel()
	{
		StartCoroutine("WaitForAnimation");
		Application.LoadLevel("MadLevel");
					success.SetActive(false);
		
	}
	
	public void Pause()
	{
	
		Time.timeScale = 0;
	}
	
	public void Resume()
	{
		Time.timeScale = 1;
		pause.SetActive(false);
	}
	
	/// <summary>
	/// Restores timeScale before loading scene 0, because the value carries into the loaded scene.
	/// </summary>
	public void Back()
	{
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}
	
	public void No()
	{
		Time.timeScale = 1;
	}
	
	public void restartLevel()
	{
		//restart level
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void mainmenu()
	{
		Application.LoadLevel(0);
	}
	
	public void yespressed()
	{
		Application.Quit();
	}
	
	public void rateus()
	{
		Application.OpenURL("https://play.google.com/store/search?q=lorletor");
	}
	
	
	/// <summary>
	/// Saves completion in the level profile under the current level's name.
	/// </summary>
	void MarkLevelCompleted()
    {
        MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
        completed = true;
    }
 
    /// <summary>
    /// After two seconds, a completed level first tries the extension's continuation, then the next
    /// Level-type entry in the group, and otherwise returns to level select. An incomplete level
    /// always returns.
    /// </summary>
    IEnumerator WaitForAnimation()
    {
        yield return new WaitForSeconds(2);
 
        if (completed)
        {
            if (MadLevelManager.MadLevel.hasExtension &&
                MadLevelManager.MadLevel.CanContinue())
            {
                MadLevelManager.MadLevel.Continue();
            }
            else if (MadLevelManager.MadLevel.HasNextInGroup(MadLevelManager.MadLevel.Type.Level))
            {
                MadLevelManager.MadLevel.LoadNextInGroup(MadLevelManager.MadLevel.Type.Level);
            }
            else
            {
                // was last level, return to level select or main menu
                LoadLevelSelectScreen();
            }
        }
        else
        {
            // not completed, so return to level select
            LoadLevelSelectScreen();
        }
    }
 
    /// <summary>
    /// Prefers a configured MainMenu level. Otherwise it loads the lowest-ordered Other-type level
    /// in the current group, and logs an error if there is none.
    /// </summary>
    public void LoadLevelSelectScreen()
    {
        // Some games may have a main menu level, others may only have the level
        // selection menu. This supports both.
        if (MadLevelManager.MadLevel.activeConfiguration.FindLevelByName(
            "MainMenu") != null)
        {
            MadLevelManager.MadLevel.LoadLevelByName("MainMenu");
        }
        else
        {
            // Try to load the first "other" item in the current group.
            string groupName = MadLevelManager.MadLevel.currentGroupName;
 
            MadLevelManager.MadLevelConfiguration.Group group =
                MadLevelManager.MadLevel.activeConfiguration.FindGroupByName(groupName);
            // FirstOrDefault on this group-filtered, order-sorted sequence gives the first
            // Other-type entry, or null if none exist.
            var levels = MadLevelManager.MadLevel.activeConfiguration.levels
                .Where(level => level.groupId == group.id &&
                       level.type == MadLevelManager.MadLevel.Type.Other)
                .OrderBy(level => level.order);
 
            MadLevelManager.MadLevelConfiguration.Level entry = levels.FirstOrDefault();
            if (entry != null)
            {
                MadLevelManager.MadLevel.LoadLevelByName(entry.name);
            }
            else
            {
                Debug.LogError("Cannot found level to get back to :-(");
            }
        }
    }
}
