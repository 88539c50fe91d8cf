/*
 * Sets this renderer's sorting order to layerID (default 8) at Start, also in edit mode.
 */
using UnityEngine;

namespace Obreria
{
    [ExecuteInEditMode]
    public class SetSortOrder : MonoBehaviour
    {
        public int layerID = 8;

        void Start()
        {
            GetComponent<Renderer>().sortingOrder = layerID;
        }
    }
}
