using UnityEngine;
using UnityEngine.UI;
using System;


#pragma warning disable CS0168 // Variable is declared but never used

/// <summary>
/// G chips OP.
/// </summary>
[System.Serializable]
public class GChipsOP: MonoBehaviour {

	/// <summary>
	/// The parent.
	/// </summary>
	public GameObject Parent;
	/// <summary>
	/// The txtno.
	/// </summary>
	public Text txtno;
	/// <summary>
	/// The txtname.
	/// </summary>
	public Text txtname;
	/// <summary>
	/// The txtavailablechips.
	/// </summary>
	public Text txtavailablechips;
	/// <summary>
	/// The givetakechips.
	/// </summary>
	public InputField givetakechips;
	/// <summary>
	/// The identifier.
	/// </summary>
	public string id;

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
