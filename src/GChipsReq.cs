using UnityEngine;
using UnityEngine.UI;
using System;


#pragma warning disable CS0168 // Variable is declared but never used

/// <summary>
/// G chips req.
/// </summary>
[System.Serializable]
public class GChipsReq : MonoBehaviour {

	/// <summary>
	/// The parent.
	/// </summary>
	public GameObject Parent;
	/// <summary>
	/// The member image.
	/// </summary>
	public RawImage MemberImage;
	/// <summary>
	/// The name of the text member.
	/// </summary>
	public Text txtMemberName;
	/// <summary>
	/// The text member identifier.
	/// </summary>
	public Text txtMemberId;
	/// <summary>
	/// The text chips.
	/// </summary>
	public Text txtChips;
	/// <summary>
	/// The button accept.
	/// </summary>
	public Button BtnAccept;
	/// <summary>
	/// The button reject.
	/// </summary>
	public Button BtnReject;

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
