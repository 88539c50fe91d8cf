/*
 * Labels each wheel segment from the prize entry that matches its sibling position. When a 2D
 * trigger enters the segment, it reports that position to FortuneWheel as the selected reward.
 */
using UnityEngine;

namespace Obreria
{
    public class WheelPart : MonoBehaviour
    {
        public SpriteRenderer spRend;
        public TextMesh valueText;
        public DotForSound[] pointCollider;
        private int myIndex;

        void Start()
        {
            // Child order under the parent must match the order of FortuneWheelConfig.prizes.
            myIndex = transform.GetSiblingIndex();
            valueText.text = "X" + FortuneWheelConfig.Instance.prizes[myIndex];
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            FortuneWheel.Instance.SelectedReward = transform.GetSiblingIndex();

        }
    }
}
