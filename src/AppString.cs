/*
 * Holds a name, coin and money counts and an xp string as public component fields.
 */
using UnityEngine;

public class AppString : MonoBehaviour {

    public string name;
    public int coins;
    public int money;
    public string xp;
}
