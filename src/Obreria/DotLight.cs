/*
 * Holds a sprite renderer reference set in the inspector, with no behaviour of its own.
 */
using UnityEngine;

namespace Obreria
{
    public class DotLight : MonoBehaviour
    {
        public SpriteRenderer spRend;
    }
}
