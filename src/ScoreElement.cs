/*
 * Score row component that, in Awake, finds its children named FirendName, FirendScore and
 * FirendPic and caches their Text and Image components. If a child is missing, Find returns null
 * and GetComponent then throws.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ScoreElement : MonoBehaviour {

    [HideInInspector]
    public Image UserImage;
    [HideInInspector]
    public Text UserName;
    public Text UserScore;
   
    void Awake()
    {
       var nameChild= this.transform.Find("FirendName");
        var scoreChild = this.transform.Find("FirendScore");
        UserName = nameChild.GetComponent<Text>();
        UserScore = scoreChild.GetComponent<Text>();
        var picChild = this.transform.Find("FirendPic");
        UserImage = picChild.GetComponent<Image>();
    }
}
