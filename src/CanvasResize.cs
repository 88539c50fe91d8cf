using UnityEngine;
using UnityEngine.UI;

public class CanvasResize : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Only on screens taller than 1.9:1, e.g. 2340x1080 (2.17), moves the scaler 0.15 toward
        // matching width.
        if((float)Screen.height / Screen.width > 1.9f)
        {
            float ratio = GetComponent<CanvasScaler>().matchWidthOrHeight;
            GetComponent<CanvasScaler>().matchWidthOrHeight = ratio-0.15f;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
