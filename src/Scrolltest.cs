using UnityEngine;
using UnityEngine.UI;

public class Scrolltest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Logs the name passed by the invoking event and has no other effect.
    /// </summary>
    public void EventCalled(string s)
    {

        Debug.Log("Event Name " + s);
    }

    public void called()
    {
        Debug.Log("called");
    }
}
