/*
 * Card asset, made from the Create menu, holding a sprite, a value from 1 to 11 and an ace flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Card", menuName = "Card")]
public class Card : ScriptableObject
{
    [Header("UI")]
    public Sprite sprite;

    [Header("Variables")]
    [Range(1, 11)] public int value;

    public bool isAce;
}
