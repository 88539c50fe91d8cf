using UnityEngine;
using UnityEngine.UI;
using System;


#pragma warning disable CS0168 // Variable is declared but never used

/// <summary>
/// G room.
/// </summary>
[System.Serializable]
public class GRoom : MonoBehaviour {

	/// <summary>
	/// The parent.
	/// </summary>
	public Button Parent;
	/// <summary>
	/// The txtroomid.
	/// </summary>
	public Text txtroomid;
	/// <summary>
	/// The txtboot.
	/// </summary>
	public Text txtboot;
	/// <summary>
	/// The roomno.
	/// </summary>
	public Text txtroomno;
	/// <summary>
	/// The boot.
	/// </summary>
	public  int  boot;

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
