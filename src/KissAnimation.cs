using UnityEngine;
using DG.Tweening;

/// <summary>
/// The table's dealer. StartAnimation is her blown kiss: a half-second pulse of her figure, the
/// time EmojiManagment waits before the kiss flies to the tipping player.
/// </summary>
public class KissAnimation : MonoBehaviour
{
    public float Duration = 0.5f;
    public Vector3 Punch = new Vector3(0.15f, 0.15f, 0.15f);
    private Vector3 restScale;

    void Awake()
    {
        restScale = transform.localScale;
    }

    public void StartAnimation()
    {
        // A pulse may still be running from an earlier tip; start again from the resting size so
        // pulses never add up.
        transform.localScale = restScale;
        transform.DOPunchScale(Punch, Duration, 2, 1).OnComplete(() =>
        {
            transform.localScale = restScale;
        });
    }
}
