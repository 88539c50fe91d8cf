/*
 * Asset type created from the Demo menu, holding one integer limited to 1 to 10.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="sampledata",menuName ="Demo",order =1)]
public class Mynew : ScriptableObject
{
    [Range(1, 10)]
    public int valu;


}
