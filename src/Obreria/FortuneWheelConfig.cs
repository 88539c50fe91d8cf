using UnityEngine;

namespace Obreria
{
    /// <summary>
    /// The wheel's prizes, one per part in sibling order, each a multiple of the spin's cost
    /// (shown as "X" + prize on the part).
    /// </summary>
    public class FortuneWheelConfig : MonoBehaviour
    {
        public static FortuneWheelConfig Instance;

        public int[] prizes = new int[] { 2, 0, 1, 5, 0, 3, 1, 10 };

        /// <summary>
        /// Silver one spin costs.
        /// </summary>
        public int spinCost = 100;

        void Awake()
        {
            Instance = this;
        }
    }
}
