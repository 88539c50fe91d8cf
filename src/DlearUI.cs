using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class  DlearUI : MonoBehaviour
{
    
    /// <summary>
    /// Holds inspector references only and has no logic.
    /// </summary>
    public GameObject Chips;
    public GameObject Diamond;
    public Text txtPrice;
    public Text txtName;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
