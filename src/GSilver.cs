using UnityEngine;
using UnityEngine.UI;
using System;


#pragma warning disable CS0168 // Variable is declared but never used

/// <summary>
/// G silver.
/// </summary>
[System.Serializable]
public class GSilver : MonoBehaviour {
	/// <summary>
	/// Labels for one silver entry row; public so Unity serializes and links them.
	/// </summary>
	public GameObject Parent;
	public Text txtdate;
	public Text txtSilver;
	public Text txtsrno;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () { 

	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		
	}
}
