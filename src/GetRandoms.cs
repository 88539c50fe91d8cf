using System.Collections.Generic;
using UnityEngine;

public static class GetRandoms
{
    /// <summary>
    /// End is exclusive. The range must hold a value other than expact, or this never returns.
    /// </summary>
    public static int GetRandomExpact(int start, int end, int expact)
    {
        int value = Random.Range(start, end);
        while (value == expact)
        {
            value = Random.Range(start, end);
        }
        return value;
    }

    public static int GetRandomExpact(int start, int end, List<int> expact)
    {
        int value = Random.Range(start, end);
        // Redraws until the value is none of the entries, so a redraw cannot land on an earlier one.
        while (expact.Contains(value))
        {
            value = Random.Range(start, end);
        }
        return value;
    }
}
