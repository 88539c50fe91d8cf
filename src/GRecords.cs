using UnityEngine;
using UnityEngine.UI;
using System;


#pragma warning disable CS0168 // Variable is declared but never used

/// <summary>
/// G records.
/// </summary>
[System.Serializable]
public class GRecords : MonoBehaviour {

	/// <summary>
	/// The parent.
	/// </summary>
	public GameObject Parent;
	/// <summary>
	/// The identifier.
	/// </summary>
	public string id;
	/// <summary>
	/// The text no.
	/// </summary>
	public Text txtno;
	/// <summary>
	/// The name of the text.
	/// </summary>
	public Text txtname;
	/// <summary>
	/// The text date.
	/// </summary>
	public Text txtdate;
	/// <summary>
	/// The text chips.
	/// </summary>
	public Text txtchips;
	/// <summary>
	/// The text trans status.
	/// </summary>
	public Text txttransStatus;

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
