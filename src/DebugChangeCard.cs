/*
 * Steps a card through its faces for testing. Each press of an on-screen button shows the next
 * face of the CardModel on the card object. After the last face it shows the back and starts again
 * from the first.
 */
using UnityEngine;

public class CardModel : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public Sprite[] faces;
    public Sprite cardBack;
    public int cardIndex;
   
    /// <summary>
    /// The renderer is fetched in Awake, so this works only after Awake has run.
    /// </summary>
    public void ToggleFace(bool showFace)
    {
        if (showFace)
        {
            spriteRenderer.sprite = faces[cardIndex];
        }
        else
        {
            spriteRenderer.sprite = cardBack;
        }
    }
    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
}


public class DebugChangeCard : MonoBehaviour
{

    private CardModel cardModel;
    private int cardIndex;
    public GameObject card;

    void Awake()
    {
        cardModel = card.GetComponent<CardModel>();
    }
    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 100, 28), "Hit me!"))
        {
            // With three faces, presses show faces 0, 1 and 2, then the back, then face 0 again.
            if (cardIndex >= cardModel.faces.Length)
            {
                cardIndex = 0;
                cardModel.ToggleFace(false);

            }
            else
            {
                cardModel.cardIndex = cardIndex;
                cardModel.ToggleFace(true);
                cardIndex++;
            }
        }
    }
}
