/*
 * Shows a chip amount as a row of note images. MakeCalculation activates the object, writes the
 * amount label and splits the amount greedily into counts of 1000, 500, 100, 50, 10 and 5. It then
 * fills CoinImages from the first slot, largest note first, and hides the spare slots.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CoinBunch : MonoBehaviour
{
    public Text AmountText;
    /// <summary>
    /// Working counts. The fill loop uses them up, so after a call they are nonzero only if there
    /// were more notes than slots.
    /// </summary>
    public int _1Knotes;
    public int _500Notes;
    public int _100Notes;
    public int _50Notes;
    public int _10Notes;
    public int _5Notes;
    /// <summary>
    /// Slots are filled from index 0 with the largest note first, and slots left over are disabled.
    /// </summary>
    public List<Image> CoinImages;
    public Sprite _1KSp;
    public Sprite _500Sp;
    public Sprite _100Sp;
    public Sprite _50Sp;
    public Sprite _10Sp;
    public Sprite _5Sp;

    // Use this for initialization
    void Start()
    {

    }

    [ContextMenu("Calculate Coins")]
    public void MakeCalculation(int amount)
    {
        this.gameObject.SetActive(true);

        _1Knotes = _500Notes = _100Notes = _50Notes = _10Notes = _5Notes = 0;
        // The label shows the full amount before the breakdown reduces it.
        AmountText.text = "$ " + amount.ToString();

        // Thousands are used only up to 15000. Above that the 500 notes take the whole amount, so
        // 20000 becomes forty 500 notes.
        if (amount <= 15000)
        {
            _1Knotes = amount / 1000;
            amount -= _1Knotes * 1000;
        }
        if (amount >= 500)
        {
            _500Notes = amount / 500;
            amount -= _500Notes * 500;
        }
        if (amount >= 100)
        {
            _100Notes = amount / 100;
            amount -= _100Notes * 100;
        }
        if (amount >= 50)
        {
            _50Notes = amount / 50;
            amount -= _50Notes * 50;
        }
        if (amount >= 10)
        {
            _10Notes = amount / 10;
            amount -= _10Notes * 10;
        }
        if (amount >= 5)
        {
            _5Notes = amount / 5;
            // A remainder below 5 is not drawn, so 7 shows a single 5 note.
            amount -= _5Notes * 5;
        }

        // Example: 1265 gives 1000, 100, 100, 50, 10 and 5 in slots 0 to 5, and any further slots
        // are disabled.
        for (int i = 0; i < CoinImages.Count; i++)
        {
            if (_1Knotes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _1KSp;
                _1Knotes--;
            }
            else if (_500Notes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _500Sp;
                _500Notes--;
            }
            else if (_100Notes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _100Sp;
                _100Notes--;
            }
            else if (_50Notes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _50Sp;
                _50Notes--;
            }
            else if (_10Notes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _10Sp;
                _10Notes--;
            }
            else if (_5Notes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _5Sp;
                _5Notes--;
            }
            else
            {
                CoinImages[i].enabled = false;
            }
        }
    }
}
