using UnityEngine;

public class LoadNewLevel : MonoBehaviour
{

    // Use this for initialization
    void Start () {
        // Loads build index 1 as soon as this object starts.
        Application.LoadLevel(1);
	}
	
}
