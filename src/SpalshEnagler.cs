/*
 * After half a second, fills the loading bar over three seconds with DOTween, then loads the Game
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SpalshEnagler : MonoBehaviour
{
    public Image loadingbar;

   IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        loadingbar.DOFillAmount(1, 3).OnComplete(() =>
        {
            SceneManager.LoadScene("Game");
        });

    }

}
