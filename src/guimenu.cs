/*
 * Runs the main menu. Start restores timeScale, hides the quit, rate and settings panels, and
 * requests the entry ad unless the boost purchase has turned ads off. Sub-panels open by disabling
 * the main buttons and close by re-enabling them. Exiting goes from the rate prompt to the quit
 * menu. The steering options save the choice under optSteering in PlayerPrefs before closing
 * settings.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class guimenu : MonoBehaviour {
	

	public Canvas Mainmenu;
	public GameObject quitMenu;
	public Button play,more,rate,twiter,volumeBtn,exit;
	public GameObject rateUs;

	public Canvas setting;
	
	allAds AlladsObj;
	
	public bool adsOff;
	public GameObject btn1;
	
	// Use this for initialization
	void Start () {
		
		// gamePlay's mainmenu loads this scene without touching timeScale, which may still be 0
		// after pausing or finishing a level.
		Time.timeScale = 1;
	
		setting= setting.GetComponent<Canvas>();
		
		play = play.GetComponent<Button>();
		more = more.GetComponent<Button>();
		rate = rate.GetComponent<Button>();
		exit = exit.GetComponent<Button>();
		twiter = twiter.GetComponent<Button>();
		
		
		quitMenu.SetActive(false);
		rateUs.SetActive(false);
		setting.enabled=false;
		
		volumeBtn = volumeBtn.GetComponent<Button>();
		
		
		StartCoroutine(LeadBoltCallStart());
		
		
		AlladsObj = FindObjectOfType(typeof( allAds)) as allAds;
		
		
		adsOff=GameDataExample.IsBoostPurchased;
		// Once ads are purchased off, btn1 is hidden.
		if(adsOff)//true
		{
			btn1.SetActive(false);
		}
		
		
		if(!adsOff)
		{
			AlladsObj.showAllAds("entry");
		}
		
	}
	
	public void PlayGame()
	{
		
		if(!adsOff)
		{
			AlladsObj.showAllAds("play");
		}
		
		Application.LoadLevel(1);
	}
	
    
		
	
	
	IEnumerator LeadBoltCallStart()
	{
		yield return new WaitForSeconds(1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void triggerAudio ()
	{
  	    	
		// Any volume above 0 counts as on. A press then mutes and shows the "off" sprite; a press
		// at 0 restores full volume and shows "on". Both sprites load by name from Resources.
		if (AudioListener.volume>0) 
		{
		AudioListener.volume = 0;
		volumeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("off");
		}
		
		
		else
		{
		AudioListener.volume =1;
		volumeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("on");
		} 
		
		
	}
	/// <summary>
	/// Disables every main button while the rate prompt is up. noRate and rateNow both move on to
	/// the quit menu, and NoPress re-enables the buttons.
	/// </summary>
	public void ExitGame()
	{		
		if(!adsOff)
		{
			AlladsObj.showAllAds("exit");
		}
		
		rateUs.SetActive(true);
		play.enabled=false;
		twiter.enabled=false;
		rate.enabled=false;
		more.enabled=false;
		exit.enabled=false;
		volumeBtn.enabled = false;
	}
	public void NoPress()
	{
		quitMenu.SetActive(false);
		play.enabled=true;
		rate.enabled=true;
		more.enabled=true;
		twiter.enabled=true;
		volumeBtn.enabled = true;
		exit.enabled=true;
	}
	
	public void YesPress()
	{		
		Application.Quit();
	}
	
	public void rateWindow()
	{
		if(!adsOff)
		{
			AlladsObj.showAllAds("rate");
		}
		
		// Opens the store page for allAds.PACKAGE_NAME after the optional ad request.
		Application.OpenURL("market://details?id="+allAds.PACKAGE_NAME);
	}
	public void moreApps()
	{
		if(!adsOff)
		{
			AlladsObj.showAllAds("moregames");
		}	
		Application.OpenURL("market://details?id="+allAds.MORE_APPS_URL);
		
	}
	
	public void noRate()
	{
		rateUs.SetActive(false);
		quitMenu.SetActive(true);
	}
	public void rateNow()
	{
		rateUs.SetActive(false);
		quitMenu.SetActive(true);
	}
	
	public void settings()
	{
		setting.enabled= true;
		
		
		play.enabled = false;
		rate.enabled = false;
		more.enabled = false;
		twiter.enabled = false;
		exit.enabled = false;
		
	}
	
	/// <summary>
	/// Like ok(), each steering option restores the main buttons and hides settings after storing
	/// its choice.
	/// </summary>
	public void optTilt()
	{
		PlayerPrefs.SetString("optSteering", "Tilt");
		
		
		play.enabled=true;
		rate.enabled=true;
		more.enabled=true;
		twiter.enabled=true;
		volumeBtn.enabled = true;
		setting.enabled = false;
		exit.enabled = true;
	}
	
	public void optTouch()
	{
		PlayerPrefs.SetString("optSteering", "Touch");
		play.enabled=true;
		rate.enabled=true;
		more.enabled=true;
		twiter.enabled=true;
		volumeBtn.enabled = true;
		setting.enabled = false;
		exit.enabled = true;
	}
	public void optSteer()
	{
		PlayerPrefs.SetString("optSteering", "Steer");
		
		
		play.enabled=true;
		rate.enabled=true;
		more.enabled=true;
		twiter.enabled=true;
		volumeBtn.enabled = true;
		setting.enabled = false;
		exit.enabled = true;
	}
	
	public void ok(){
		play.enabled=true;
		rate.enabled=true;
		more.enabled=true;
		twiter.enabled=true;
		volumeBtn.enabled = true;
		setting.enabled = false;
		exit.enabled = true;
	}
	
}
