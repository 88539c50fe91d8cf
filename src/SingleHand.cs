using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the UI references for one hand entry and has no behaviour of its own.
/// </summary>
[System.Serializable]
public class SingleHand : MonoBehaviour {

    public GameObject Parent;

    public Text txtno;

    public List<Image> Cards;

    public Text txtwinby;

    public Text txtWinamount;

    public Text txtPlayerName;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
