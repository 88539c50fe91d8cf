using UnityEngine;
using UnityEngine.UI;

public class RestPositionOnSize : MonoBehaviour {
    public TextAnchor anchor;
	// Use this for initialization
	void Start () {
        // On screens more than 1.9 times taller than wide (2160x1080 gives 2.0), the element moves
        // 50 local units: down for LowerCenter, up for UpperCenter. Other anchors stay put.
        if ((float)Screen.height/Screen.width >1.9f)
        {
            if(anchor == TextAnchor.LowerCenter)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 50, transform.localPosition.z);
            }else if(anchor == TextAnchor.UpperCenter)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 50, transform.localPosition.z);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
