/*
 * Builds Curve from the x local positions of the listed transforms, spacing keys evenly in time
 * from zero, then passes the result to CorrectTheCurve and logs the key count.
 */
using System.Collections.Generic;
using OBTATIA;
using UnityEngine;

public class CurveTest : MonoBehaviour
{
    public AnimationCurve Curve;
    public List<Transform> Positions;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    [ContextMenu("Make Curve")]
    public void MakeCurve()
    {
        Debug.Log("CurveBuild");
        // With four positions the keys land at 0, 0.25, 0.5 and 0.75, so the last key sits before
        // time 1; an empty list sets no keys.
        float timeDuration = 1f / Positions.Count;
        float currentTime = 0;
        List<Keyframe> ks = new List<Keyframe>();
        for (int i = 0; i < Positions.Count; i++)
        {
            Keyframe kf = new Keyframe(currentTime, Positions[i].localPosition.x);
            currentTime += timeDuration;
            ks.Add(kf);
        }

        Curve.keys = ks.ToArray();

        Curve.CorrectTheCurve();
        Debug.Log(Curve.length);
    }
}
