/*
 * Clears its own Text on start. It also offers two Android lookups through the Java bridge on the
 * current activity's wifi system service: whether the Wi-Fi hotspot is on, and the BSSID of the
 * connected network.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentVersion : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Text> ().text = string.Empty;
	}

	public bool isWifiApEnabled() {
		using(AndroidJavaObject currAct = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")){
			// Exceptions from the service calls are swallowed, so a failed lookup reads as false.
			try{
				using (var wifiManager = currAct.Call<AndroidJavaObject>("getSystemService", "wifi")){
					return wifiManager.Call<bool>("isWifiApEnabled");
				}
			}catch(System.Exception){

			}
		}
		return false;
	}
	public static string getBSSID() {
		// Stays empty when any step inside the try throws.
		string bssid = string.Empty;
		try{
			using(AndroidJavaObject curract = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")){
				using (var wifiManager = curract.Call<AndroidJavaObject>("getSystemService", "wifi")){
					var info = wifiManager.Call<AndroidJavaObject>("getConnectionInfo");
					bssid = info.Call<string>("getBSSID");
				}
			}
		}catch(System.Exception){
			
		}
		return bssid;
	}

	// Update is called once per frame
	void Update () {
	}
}
