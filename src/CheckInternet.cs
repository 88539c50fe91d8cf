/*
 * Watches the device's network reachability for the lifetime of the app and shows a two-stage
 * offline warning. A first panel shows for ten seconds, then the lasting NetfailedUI panel
 * replaces it. One instance survives scene loads, and later copies destroy themselves in Start.
 * The polling coroutine and Hide do nothing while either panel is active or while scene 0 is
 * loaded. Action_Home clears both panels, hides the HUD and loads scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class CheckInternet : MonoBehaviour {

	public static CheckInternet Instance;

	public GameObject NetfailedUI;

	public GameObject NetFailedFirst;

	public bool Otherrunning = false;

	// Use this for initialization
	void Start () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (Instance != this) {
			Destroy (gameObject);
		}
		StartCoroutine ("CheckNetContinue");
	}

	void Update () {
		
	}

	public void Action_Home()
	{
		
		SoundManager.Instance.PlayTapSound();
		NetfailedUI.SetActive(false);
		NetFailedFirst.SetActive(false);
		OBTATIAHud.Instance.HudHide();
		SceneManager.LoadScene(1);
	}

	/// <summary>
	/// Shows the first panel rather than hiding anything; InternetTimeOut swaps it for NetfailedUI
	/// after ten seconds.
	/// </summary>
	public void Hide()
	{
		if (!NetFailedFirst.activeSelf) {
			if (SceneManager.GetActiveScene ().buildIndex != 0) {
				if (!NetfailedUI.activeSelf) {
					NetFailedFirst.SetActive (true);
					StartCoroutine ("InternetTimeOut");
				}
				Debug.Log ("Internet not availble");
			}
		}
	}

	public void Show()
	{
		if (!NetfailedUI.activeSelf) {
			NetFailedFirst.SetActive (true);
			StartCoroutine ("InternetTimeOut");
		}
	}

	IEnumerator InternetTimeOut() {
		NetFailedFirst.SetActive (true);
		yield return new WaitForSeconds (10);
		NetFailedFirst.SetActive (false);
		NetfailedUI.SetActive(true);
	}

	/// <summary>
	/// The coroutine started here only hides the first panel after ten seconds. With id 1 the
	/// lasting panel is also shown at once.
	/// </summary>
	public void ShowOther(int id = 0)
	{
		if (!NetfailedUI.activeSelf) {
			NetFailedFirst.SetActive (true);
			StartCoroutine ("InternetTimeOutOther");
			if (id == 1) {
				NetfailedUI.SetActive (true);
			}

		}
	}

	IEnumerator InternetTimeOutOther() {
		NetFailedFirst.SetActive (true);
		yield return new WaitForSeconds (10);
		NetFailedFirst.SetActive (false);
	}

	IEnumerator CheckNetContinue() {
		// The first check runs 15 seconds after start, and later checks run every 4 seconds.
		yield return new WaitForSeconds (15);
		while (true)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				if (!NetFailedFirst.activeSelf) {
					if (SceneManager.GetActiveScene ().buildIndex != 0) {
						if (!NetfailedUI.activeSelf) {

							if (NodeWork.TeenPatiNode.Instance != null) {

								// A seated-out player gets both panels at once. Otherwise the
								// ten-second first stage runs before NetfailedUI appears.
								if (NodeWork.TeenPatiNode.Instance.IamSeatOut) {

									ShowOther (0);
									NetfailedUI.SetActive (true);

								} else {
									
									NetFailedFirst.SetActive (true);
									StartCoroutine ("InternetTimeOut");
								}
							} else {
									NetFailedFirst.SetActive (true);
									StartCoroutine ("InternetTimeOut");
							}
						}
						Debug.Log ("Internet not availble");
					}
				}
			}
			yield return new WaitForSeconds(4f);

		}
	}


}
