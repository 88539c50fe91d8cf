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
        // Each entry is checked only once, in list order; a redraw is not compared against earlier
        // entries.
        for (int i = 0; i < expact.Count; i++)
        {
            while (value == expact[i])
            {
                value = Random.Range(start, end);
            }
        }
        return value;
    }
}
