using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ScoreElement : MonoBehaviour {

    [HideInInspector]
    public Image UserImage;
    [HideInInspector]
    public Text UserName;
    public Text UserScore;
   
    /// <summary>
    /// Needs children named FirendName, FirendScore and FirendPic. A missing child makes Find
    /// return null and Awake throw.
    /// </summary>
    void Awake()
    {
       var first= this.transform.Find("FirendName");
        var second = this.transform.Find("FirendScore");
        UserName = first.GetComponent<Text>();
        UserScore = second.GetComponent<Text>();
        var Image = this.transform.Find("FirendPic");
        UserImage = Image.GetComponent<Image>();
    }
}
