// Stand-ins for the plug-ins that src/ calls: Stan's Android plug-in, the ads, the billing and the car kit.
using System;
using System.Collections.Generic;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	// Finds the object, or makes one named after T.
	public static T instance => FindObjectOfType(typeof(T)) as T ?? new GameObject(typeof(T).Name).AddComponent<T>();
}

public class GP_AdvertisingIdLoadResult
{
	public readonly bool isSuccess;
	public string id;
	public bool isLimitAdTrackingEnabled;

	public GP_AdvertisingIdLoadResult(bool success) => isSuccess = success;
}

// A device stand-in: it answers at once with this run's advertising id, limit tracking off.
public static class AN_GooglePlayUtilsProxy
{
	static readonly string id = Guid.NewGuid().ToString();

	public static void GetAdvertisingId() => GameObject.Find("GooglePlayUtils").SendMessage("OnAdvertisingIdLoaded", id + "|false");
}

// Ads stand-in: shows nothing, and keeps each place shown so the example can show it.
public class allAds : MonoBehaviour
{
	public const string PACKAGE_NAME = "com.example.game", MORE_APPS_URL = "com.example.moreapps";
	public static readonly List<string> shown = new List<string>();

	public void showAllAds(string place) => shown.Add(place);
}

// Billing stand-in: the boost is unpaid; only a test's own call may set it.
public static class GameDataExample
{
	public static bool IsBoostPurchased { get; internal set; }
}

// The car kit's behaviours, which gamePlay only switches on and off.
public class CarController : MonoBehaviour { }

public class Rotation : MonoBehaviour { }
