using OBTATIA;
using UnityEngine;

public class randomTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Runs once at startup and only logs the returned value.
        Debug.Log(GetRandoms.GetRandomExpact(0,5,3));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
