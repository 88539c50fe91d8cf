/*
 * Draws a random card value and appends a running total to Havecard, logging a bust above 21 and
 * blackjack at exactly 21. Any total up to 21 reloads the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BlackJackCardLogic : MonoBehaviour {

    public List<int> Cards;
    public List<int> Havecard;
    public int index;

   public void Action_card()
    {
        // The integer Range excludes its upper bound, so index is 0 to 13 and Cards needs at least
        // 14 entries.
        index = UnityEngine.Random.Range(0, 14);
        // Each entry is the previous total plus the drawn card: a total of 10 followed by a drawn
        // 7 stores 17.
        Havecard.Add(Cards[index]+ (Havecard.Count > 0 ? Havecard[Havecard.Count - 1] : 0));

        if (Havecard[Havecard.Count - 1] > 21)
        {
            Debug.Log("Gave Over");
        }
        else
        {
            Debug.Log("Hit");
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        if(Havecard[Havecard.Count - 1]==21)
        {
            Debug.Log("Black Jack");
        }



    }
	
	
	void Update () {
		
	}
}
