using OBTATIA;
using OBTATIA.Scripts;
using UnityEngine;

/// <summary>
/// Start and Update are empty, so attaching this has no effect.
/// </summary>
public class TypingTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
