using UnityEngine;
using UnityEngine.UI;


#pragma warning disable CS0168 // Variable is declared but never used

/// <summary>
/// G member U.
/// </summary>
public class GMemberUI : MonoBehaviour {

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
	/// The text member chips.
	/// </summary>
	public Text txtMemberChips;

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
