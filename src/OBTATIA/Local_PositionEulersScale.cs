/*
 * Serializable holder for a transform's local scale, Euler angles and position.
 */
using UnityEngine;

namespace OBTATIA
{
    [System.Serializable]
    public class Local_PositionEulersScale
    {
        public Vector3 LocalScale;
        public Vector3 LocalEulers;
        public Vector3 LocalPosition;
    }
}
