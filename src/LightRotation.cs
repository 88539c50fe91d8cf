/*
 * Spins this object about its local Z axis at 60 degrees per second.
 */
using UnityEngine;

public class LightRotation : MonoBehaviour
{
    void Update()
    {
        gameObject.transform.Rotate(new Vector3(0, 0, 60) * Time.deltaTime);
    }
}
