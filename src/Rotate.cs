using UnityEngine;

public class Rotate : MonoBehaviour {
    public float _Speed = 10f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Speed is in degrees per second around the z axis and does not depend on frame rate.
        transform.Rotate(Vector3.forward * Time.deltaTime * _Speed);
	}
}
