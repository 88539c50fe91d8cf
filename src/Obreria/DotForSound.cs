/*
 * Finds its own SpriteRenderer if none is assigned, and on any 2D collision passes that sprite to
 * the FortuneWheel singleton's HitStart.
 */
using UnityEngine;

namespace Obreria
{
    public class DotForSound : MonoBehaviour
    {
        public SpriteRenderer pointSprite;

        void Start()
        {
            if (pointSprite == null)
            {
                pointSprite = GetComponent<SpriteRenderer>();
            }
        }

        private void OnCollisionEnter2D(Collision2D coll)
        {
            FortuneWheel.Instance.HitStart(pointSprite);
        }
    }
}
