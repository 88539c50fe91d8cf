// Stand-in for UnityEngine.UI.CanvasScaler: holds the width/height match the code reads and sets.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
    }
}
