/*
 * Keeps a single loading overlay alive across scenes and shows or hides it with a message. A
 * coroutine loops a three-card animation: two cards gather, three shuffled sprites are shown, the
 * cards fan out, then they flip back to the face sprite. ExtensionMethods adds helpers for list
 * swapping and shuffling, cropping textures to a circle, splitting strings by pattern, short and
 * comma-grouped number formatting, and epoch-millisecond times. Cards must hold at least three
 * images, and ImageSprite must hold at least 52 sprites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class OBTATIAHud : MonoBehaviour
{
    private static OBTATIAHud instance;
    public static OBTATIAHud Instance;

    public List<Sprite> ImageSprite;
    public Sprite Frontpart;
    public List<Image> Cards;

    public List<int> RandomNos;
    public GameObject Hud;
    public Text HudMessage;

    /// <summary>
    /// The first instance to wake is kept and survives scene loads. Any later copy destroys its own
    /// GameObject, so only one overlay exists.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            if (Instance != this)
                Destroy(this.gameObject);
        }
        Debug.Log("data_detact" + SystemInfo.deviceUniqueIdentifier);
    }

    //Hud
    public void ShowHud()
    {
        HudMessage.text = "Loading...";
        Hud.SetActive(true);
    }
    public void ShowHud(string Msg)
    {
        HudMessage.text = Msg;
        Hud.SetActive(true);
    }

    /// <summary>
    /// Writes the failure text, then hides the overlay in the same call.
    /// </summary>
    public void HudHideFailed()
    {
        HudMessage.text = "Failed";
        Hud.SetActive(false);
    }

    public void HudHide()
    {
        Hud.SetActive(false);
        SetClose();
    }

    public void HudHideSuccess()
    {
        HudMessage.text = "Sccuess";
        Hud.SetActive(false);
        SetClose();
    }

    //Card
    IEnumerator CardAnimation()
    {
        while (true)
        {
            // Cards 0 and 2 tween back to x 0 with no rotation over one second, matching the
            // one-second wait below. Card 1 never moves.
            Cards[0].transform.DOLocalMoveX(0f, 1f);
            Cards[0].transform.DOLocalRotate(Vector3.zero, 1f);

            Cards[2].transform.DOLocalMoveX(0f, 1f);
            Cards[2].transform.DOLocalRotate(Vector3.zero, 1f);


            yield return new WaitForSeconds(1f);

            // Filling 0 to 51 and shuffling gives three distinct indices, so no sprite shows twice
            // in one round.
            RandomNos.Clear();
            for (int i = 0; i < 52; i++)
            {
                RandomNos.Add(i);
            }

            RandomNos.Shuffle();
            for (int i = 0; i < 3; i++)
            {
                Cards[i].sprite = ImageSprite[RandomNos[i]];
            }


            // Cards 0 and 2 fan out to -20 and 20 on local x, tilted 15 degrees in opposite
            // directions.
            Cards[0].transform.DOLocalMoveX(-20f, 1f);
            Cards[0].transform.DOLocalRotate(new Vector3(0f, 0f, 15f), 1f);

            Cards[2].transform.DOLocalMoveX(20f, 1f);
            Cards[2].transform.DOLocalRotate(new Vector3(0f, 0f, -15f), 1f);

            // The 1.7-second wait covers the one-second fan tween and leaves the sprites in view
            // for about 0.7 seconds before they flip back. One full round lasts about 2.7 seconds.
            yield return new WaitForSeconds(1.7f);

            for (int i = 0; i < 3; i++)
            {
                Cards[i].sprite = Frontpart;
            }


        }

    }

    void SetStart()
    {

    }

    void SetClose()
    {

    }
}
public static class ExtensionMethods
{
    public static void Swap<T>(this List<T> list, int index1, int index2)
    {
        var temp = list[index1];
        list[index1] = list[index2];
        list[index2] = temp;
    }
    /// <summary>
    /// Copies the texture, keeping pixels inside a circle around the center and making the rest
    /// transparent.
    /// </summary>
    public static Texture2D RoundCrop(this Texture2D sourceTexture)
    {
        int width = sourceTexture.width;
        int height = sourceTexture.height;
        // The radius is half the shorter side, so the circle fits inside a non-square texture. A
        // 4x2 texture gets radius 1 around (2,1).
        float radius = width >= height ? height / 2f : width / 2f;
        float centertPosX = width / 2f;
        float centertPosY = height / 2f;
        Vector2 centerPos = new Vector2(centertPosX, centertPosY);

        Color[] sourceColorArray = sourceTexture.GetPixels(0, 0, width, height);
        Color[] endColorArray = new Color[width * height];

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // GetPixels returns rows in order, so y*width+x finds pixel (x,y) in both the
                // source and result arrays.
                int index = y * width + x;
                float distance = Vector2.Distance(new Vector2(x, y), centerPos);
                // Pixels at exactly the radius are cleared. In the 4x2 case (2,1) is kept, and
                // (0,0), at a distance of about 2.24, is cleared.
                if (distance < radius)
                    endColorArray[index] = sourceColorArray[index];
                else
                    endColorArray[index] = Color.clear;
            }
        }

        Texture2D endTexture = new Texture2D(width, height);
        endTexture.SetPixels(endColorArray);
        endTexture.Apply();

        return endTexture;
    }

    public static string JsonToString(this string target,string s)
    {
        // The second argument is used as a regular expression, and the piece after its first match
        // is returned. If the pattern never matches, index 1 does not exist and this throws.
        string[] result = System.Text.RegularExpressions.Regex.Split(target, s);
        return result[1];
    }

    public static void Shuffle<T>(this IList<T> ts)
    {
        var count = ts.Count;
        var last = count - 1;
        // Each position takes an element drawn from itself to the end, and the last position is
        // left with the one element that remains. An empty or single-item list is left unchanged.
        for (var i = 0; i < last; ++i)
        {
            // Random.Range with ints excludes the upper bound, so r stays between i and count-1.
            var r = UnityEngine.Random.Range(i, count);
            var tmp = ts[i];
            ts[i] = ts[r];
            ts[r] = tmp;
        }
    }


    /// <summary>
    /// Scales the amount into short form with a "Cr", "L" or "K" suffix. 25000000 gives "2.5Cr",
    /// 2500000 gives "25L" and 1234 gives "1.2K". Values under 1000, including negatives, are
    /// written in full with group separators.
    /// </summary>
    public static string ConvertToCurrency(this int amount)
    {
        double tempAmount = 0;
        if (amount >= 10000000)
        {
            float value = amount / 10000000.0f;
            tempAmount = System.Math.Round(value, 2);
            return tempAmount + "Cr";
        }
        else if (amount >= 100000)
        {
            float value = amount / 100000.0f;
            tempAmount = System.Math.Round(value, 2);
            return tempAmount + "L";
        }
        else if (amount >= 1000)
        {
            float value = amount / 1000.0f;
            tempAmount = System.Math.Round(value, 1);
            return tempAmount + "K";
        }
        else return amount.ToString("N0");

    }


    /// <summary>
    /// Same thresholds as the int version, but values under 1000 drop their fraction, so 999.9
    /// gives "999".
    /// </summary>
    public static string ConvertToCurrency(this float amount)
    {
        double tempAmount = 0;
        if (amount >= 10000000)
        {
            float value = amount / 10000000.0f;
            tempAmount = System.Math.Round(value, 2);
            return tempAmount + "Cr";
        }
        else if (amount >= 100000)
        {
            float value = amount / 100000.0f;
            tempAmount = System.Math.Round(value, 2);
            return tempAmount + "L";
        }
        else if (amount >= 1000)
        {
            float value = amount / 1000.0f;
            tempAmount = System.Math.Round(value, 1);
            return tempAmount + "K";
        }
        else return ((int)amount).ToString("N0");

    }

    /// <summary>
    /// Groups the last three digits together and the digits before them in pairs. 1234567 gives
    /// "12,34,567", 123456 gives "1,23,456", and four digits or fewer, such as 1234, are returned
    /// ungrouped.
    /// </summary>
    public static string ConvertToIndian(this int amount)
    {
        var digits = amount.ToString();
        if (amount < 0)
        {
            // The sign is removed so only digits are counted and grouped, and it is added back at
            // the end.
            digits= digits.Substring(1);
        }
        var digitCount = digits.Length;
        var formattedNumber = string.Empty;
        if (digits.Length <= 4)
        {
            if (amount < 0)
            {
                return "-" + digits;
              }   
            else
            {
                return digits;
            }
        }
            
        int i;
        // Whether the digit count is odd or even decides which positions get a comma. For seven
        // digits a comma goes before index 2, and for six digits before index 1.
        for (i = 0; i < digitCount - 3; ++i)
        {
            if ((digitCount % 2) == 1)
            {
                if ((i % 2 == 0) && i != 0)
                {
                    formattedNumber += ",";
                }
            }
            else
            {
                if (i % 2 != 0 && i != 0)
                {
                    formattedNumber += ",";
                }
            }

            formattedNumber += digits[i];
        }

        // After the loop, i points at the last three digits, which always form the final group.
        formattedNumber += "," + digits[i] + digits[i + 1] + digits[i + 2];
        if (amount < 0)
        {
            return "-" + formattedNumber;
        }

        return formattedNumber;
    }

    public static string ConvertToIndian(this float amount)
    {
        // The cast drops the fraction, so 123456.9 is formatted as 123456.
        var n = (int)amount;
        var digits = n.ToString();
        if (n < 0)
        {
            digits = digits.Substring(1);
        }
        var digitCount = digits.Length;
        var formattedNumber = string.Empty;
        if (digits.Length <= 4)
        {
            if (n < 0)
            {
                return "-" + digits;
            }
            else
            {
                return digits;
            }
        }

        int i;
        for (i = 0; i < digitCount - 3; ++i)
        {
            if ((digitCount % 2) == 1)
            {
                if ((i % 2 == 0) && i != 0)
                {
                    formattedNumber += ",";
                }
            }
            else
            {
                if (i % 2 != 0 && i != 0)
                {
                    formattedNumber += ",";
                }
            }

            formattedNumber += digits[i];
        }

        formattedNumber += "," + digits[i] + digits[i + 1] + digits[i + 2];
        if (n < 0)
        {
            return "-" + formattedNumber;
        }

        return formattedNumber;
    } 

    /// <summary>
    /// Adds the value as milliseconds, not seconds, to the epoch in UTC and returns local time, so
    /// 86400000 gives one day after the epoch.
    /// </summary>
    public static DateTime FromUnixTime(this long unixTime)
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return epoch.AddMilliseconds(unixTime).ToLocalTime();
    }

    public static DateTime FromUnixTime(this String unixTime)
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Int64.Parse throws on text that is not a whole number.
        return epoch.AddMilliseconds(Int64.Parse(unixTime)).ToLocalTime();
    }
}
