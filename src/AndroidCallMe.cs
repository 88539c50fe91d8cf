using UnityEngine;

public class AndroidCallMe : MonoBehaviour
{
    /// <summary>
    /// A const is fixed at compile time, so this value never appears in the Inspector.
    /// </summary>
    [SerializeField] const int vab = 100; 
    // Start is called before the first frame update
    void Start()     {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
