using UnityEngine;
using UnityEngine.UI;

public class DigitCurrency : MonoBehaviour {

	public float Value;
	// Use this for initialization
	void Awake () {
		// Awake reads the authored number before Start overwrites the text. Non-numeric text
		// throws.
		Value = float.Parse(GetComponent<Text> ().text);
	}
	void Start () {
		GetComponent<Text>().text = Value.ConvertToCurrency();
	}

	// Update is called once per frame
	void Update () {
		
	}
}
