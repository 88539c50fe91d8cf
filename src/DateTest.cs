/*
 * Converts Unix timestamps to local DateTime values, one method from seconds and two from
 * milliseconds, and on start logs a GetRandoms result for 0 to 10 with a list of three ints.
 */
using System;
using System.Collections.Generic;
using OBTATIA;
using UnityEngine;

public class DateTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        List<int> test=new List<int>();
        test.Add(2);
        test.Add(3);
        test.Add(10);
        Debug.Log(GetRandoms.GetRandomExpact(0, 10, test));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /// <summary>
    /// Treats the input as seconds: 86400 gives one day after the UTC epoch, which is then
    /// converted to the machine's local time zone.
    /// </summary>
    public DateTime UnixTimestampToDateTime(long unixTime)
    {
        DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        TimeSpan timeSpan = TimeSpan.FromSeconds(unixTime);
       return unixStart.Add(timeSpan).ToLocalTime();
    }
    
    /// <summary>
    /// Treats the input as milliseconds, so the same 86400 here is only 86.4 seconds after the
    /// epoch.
    /// </summary>
    public DateTime FromUnixTime(long unixTime)
    {
        var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return epoch.AddMilliseconds(unixTime).ToLocalTime();
    }
    public DateTime FromUnixTime(string unixTime)
    {
        var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // long.Parse throws on text that is not a whole number or does not fit in a long.
        return epoch.AddMilliseconds(long.Parse(unixTime)).ToLocalTime();
    }
}
