using UnityEngine;
using UnityEngine.UI;


#pragma warning disable CS0168 // Variable is declared but never used

/// <summary>
/// G member request.
/// </summary>
public class GMemberRequest : MonoBehaviour {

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
