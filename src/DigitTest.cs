using UnityEngine;

public class DigitTest : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Logs a negative and a positive sample through both formatters.
		int value = -519580;
		Debug.Log (value.ConvertToIndian ());
		int d1value = 282000;
		Debug.Log (d1value.ConvertToCurrency());
		Debug.Log (d1value.ConvertToIndian ());
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
