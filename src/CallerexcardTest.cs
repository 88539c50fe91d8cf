/*
 * Shows card faces from typed numbers. Each handler reads an integer from one input field and
 * shows the sprite at that position of UIImages in the image with the same index. Imgs and Inputs
 * are paired by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CallerexcardTest : MonoBehaviour
{
    public List<Image> Imgs;

    public List<InputField> Inputs;

    public List<Sprite> UIImages;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// For example, index 2 with the text "5" sets Imgs[2] to UIImages[5]. Non-numeric text makes
    /// Int32.Parse throw, and a number outside UIImages throws on the lookup.
    /// </summary>
    public void Action_CardClick(int index)
    {
        var val = Int32.Parse(Inputs[index].text);
        Imgs[index].sprite = UIImages[val];
    }

    /// <summary>
    /// The string parameter is ignored. Slots 0 to 5 each have a fixed handler that does the same
    /// work as Action_CardClick for that index.
    /// </summary>
    public void Action_Event0(string S = "0")
    {
        var val = Int32.Parse(Inputs[0].text);
        Imgs[0].sprite = UIImages[val];
    }

    public void Action_Event1(string S = "0")
    {
        var val = Int32.Parse(Inputs[1].text);
        Imgs[1].sprite = UIImages[val];
    }

    public void Action_Event2(string S = "0")
    {
        var val = Int32.Parse(Inputs[2].text);
        Imgs[2].sprite = UIImages[val];
    }

    public void Action_Event3(string S = "0")
    {
        var val = Int32.Parse(Inputs[3].text);
        Imgs[3].sprite = UIImages[val];
    }

    public void Action_Event4(string S = "0")
    {
        var val = Int32.Parse(Inputs[4].text);
        Imgs[4].sprite = UIImages[val];
    }

    public void Action_Event5(string S = "0")
    {
        var val = Int32.Parse(Inputs[5].text);
        Imgs[5].sprite = UIImages[val];
    }
}
