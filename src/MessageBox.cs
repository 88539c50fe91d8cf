/*
 * Shows one message entry. Because Start runs as a coroutine, the icon starts on the unread sprite
 * and switches to the read sprite about 0.7 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
public class MessageBox : MonoBehaviour {

    public GameObject Parent;
    public Text txtMesssage;
    public Image ReadUnreadImg;
    public Sprite ReadSprite;
    public Sprite UnReadSprite;

    // Use this for initialization
    IEnumerator Start () {
        ReadUnreadImg.sprite = UnReadSprite;
        yield return new WaitForSeconds(.7f);
        ReadUnreadImg.sprite = ReadSprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
