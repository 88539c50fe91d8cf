using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the UI references for one group entry; it has no behaviour of its own.
/// </summary>
[System.Serializable]
public class GroupUI : MonoBehaviour {

    public GameObject Parent;

    public RawImage GroupIcon;

    public Text GroupName;

    public Text GroupID;

    public Text GroupLevel;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    
}
