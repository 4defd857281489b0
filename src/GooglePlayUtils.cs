/*
 * A persistent singleton asks the native proxy for the advertising ID, then parses the reply into
 * a result and broadcasts it to subscribers.
 */
using UnityEngine;
using System;

public class GooglePlayUtils : SA_Singleton<GooglePlayUtils> {



	/// <summary>
	/// Starts as an empty delegate, so invoking it with no subscribers does nothing instead of
	/// throwing.
	/// </summary>
	public static Action<GP_AdvertisingIdLoadResult> ActionAdvertisingIdLoaded =  delegate {};

	//--------------------------------------
	// INITIALIZE
	//--------------------------------------

	

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	
	//--------------------------------------
	//  PUBLIC API
	//--------------------------------------
		
	public void GetAdvertisingId()  {
		AN_GooglePlayUtilsProxy.GetAdvertisingId();
	}

	//--------------------------------------
	//  EVENTS
	//--------------------------------------

	void OnAdvertisingIdLoaded(string data) {
		// The reply is split on the '|' character, so "abc|true" gives id "abc" and flag true.
		string[] storeData =  data.Split("|" [0]);
		string id = storeData[0];
		bool isLimitAdTrackingEnabled = Convert.ToBoolean(storeData[1]);


		GP_AdvertisingIdLoadResult result;
		// An empty id yields a failed result with no id or flag set.
		if(id != null  && id.Length > 0) {
			result = new GP_AdvertisingIdLoadResult(true);
			result.id = id;
			result.isLimitAdTrackingEnabled = isLimitAdTrackingEnabled;
		} else {
			result = new GP_AdvertisingIdLoadResult(false);
		}

		ActionAdvertisingIdLoaded(result);
	}

}
