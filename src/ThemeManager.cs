using UnityEngine;

public class ThemeManager : MonoBehaviour
{
    /// <summary>
    /// Static, so one theme number is shared by every instance and lasts across scene loads.
    /// </summary>
    public static int ThemeNo;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
