/*
 * Registers the first instance in a static field at Awake and logs an error for any later one,
 * which stays alive. Holds inspector lists of accessory objects and skin textures.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContentManager : MonoBehaviour
{
    public static ContentManager instant;


    [SerializeField] GameObject targetobject;
    [SerializeField] private List<GameObject> accessory;
    [SerializeField] private List<Texture> skin;
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        if (instant == null)
        {
            instant = this;
            Debug.Log("Init");
        }
        else
        {
            Debug.LogError("Script nulled");
        }
    }
     void AccessorySelect(GameObject target, List<GameObject> select, int index)
    {


        for (int i = 0; i < select.Count; i++)
        {
            if (index == i)
            {
                target = select[index].gameObject;
            }
        }

    }

}
