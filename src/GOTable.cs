using UnityEngine;
using UnityEngine.UI;
using System;


#pragma warning disable CS0168 // Variable is declared but never used

/// <summary>
/// G O table.
/// </summary>
[System.Serializable]
public class GOTable: MonoBehaviour {

	/// <summary>
	/// The parent.
	/// </summary>
	public GameObject Parent;
	/// <summary>
	/// The txttableno.
	/// </summary>
	public Text txttableno;
	/// <summary>
	/// The txttype.
	/// </summary>
	public Text txttype;
	/// <summary>
	/// The txtplayers.
	/// </summary>
	public Text txtplayers;
	/// <summary>
	/// The identifier.
	/// </summary>
	public string id;
	/// <summary>
	/// The button stop.
	/// </summary>
	public Button btnStop;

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
