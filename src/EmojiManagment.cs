/*
 * Plays emoji and dealer kiss animations between seats at a table. MovingPostions holds the
 * on-screen seat anchors. PositionRest fills it from DefaultPositions, and SetEmojis fills it
 * rotated so that seat indices passed to the animation methods match the local player's view; one
 * of the two must run before any animation. Each animation spawns a moving image from
 * EmojiMovingImage and tweens it with DOTween to a target anchor. It then swaps in the matching
 * EmojiPrefabList object, plays its sound and destroys it once its animator state has run.
 * ActivateDelaer picks which dealer in Delears is shown and used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class EmojiManagment : MonoBehaviour {

	public static EmojiManagment Instance;

	public List<GameObject> EmojiPrefabList;

	public List<Transform> DefaultPositions;

	public List<Transform> MovingPostions;

	public List<GameObject> EmojiMovingImage;

	public Transform Parent,DealerPos;

	public List<KissAnimation> Delears;

	/// <summary>
	/// Index into Delears; DelaerKiss animates whichever dealer this points to.
	/// </summary>
	public int CurrentDelar;

	// Use this for initialization
	IEnumerator Start () {
		Instance = this;
		yield return null;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void DoDelearAniamtion(int PlayerPos)
	{
		StartCoroutine (DelaerKiss (PlayerPos));
	}

	public void ActivateDelaer(int delaer)
	{
		CurrentDelar = delaer;
		for (int i = 0; i < Delears.Count; i++) {
			if (CurrentDelar == i) {			
				Delears [i].gameObject.SetActive (true);
			} else {
				Delears [i].gameObject.SetActive (false);
			}
		}

	}

	public void PositionRest()
	{
		MovingPostions.Clear ();
		for (int i = 0; i < DefaultPositions.Count; i++) {
			MovingPostions.Add (DefaultPositions [i]);
		}
	}

	public void SetEmojis(int MySeat)
	{
		MovingPostions.Clear ();
		for (int i = 0; i < DefaultPositions.Count; i++) {
			MovingPostions.Add (DefaultPositions [i]);
		}
		// Rotates the list right by MySeat places. With anchors A,B,C,D and MySeat 1 the list
		// becomes D,A,B,C, so index 1 now gives A; MySeat 2 gives C,D,A,B. Values past the count
		// wrap around, and MySeat must be 0 when DefaultPositions is empty.
		for (int i = 0; i < MySeat; i++) {
			var firstItem = MovingPostions [MovingPostions.Count-1];
			MovingPostions.RemoveAt (MovingPostions.Count-1);
			MovingPostions.Insert (0, firstItem);
		}
		     
	}

	
	/// <summary>
	/// Uses index 3 of both prefab lists and starts from DealerPos instead of a seat anchor.
	/// </summary>
	IEnumerator DelaerKiss(int PlayerPos)
	{
		Delears [CurrentDelar].StartAnimation ();
		// Lets the dealer animation start before the emoji leaves the dealer position.
		yield return new WaitForSeconds (0.5f);
		GameObject obj = Instantiate (EmojiMovingImage [3]);
		obj.transform.SetParent (Parent);
		obj.transform.localPosition = DealerPos.localPosition;
		obj.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		obj.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		obj.transform.DOScale (Vector3.one,0.5f);
		obj.transform.DOLocalMove (MovingPostions [PlayerPos].localPosition, 0.5f);
		// Waiting just past the 0.5 second tweens lets the move finish before the moving image is
		// destroyed.
		yield return new WaitForSeconds (0.51f);
		GameObject anim = Instantiate (EmojiPrefabList [3]);
		anim.transform.SetParent (Parent);
		anim.transform.localPosition = MovingPostions [PlayerPos].localPosition;
		anim.transform.localScale = Vector3.one;
		anim.SetActive (true);
		anim.GetComponent<AudioSource> ().Play ();
		Destroy (obj);
		// The clip length of layer 0's current state sets how long the spawned animation lives
		// before it is destroyed.
		var animLength = anim.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).length;
		yield return new WaitForSeconds (animLength);
		Destroy (anim);
	
	}

	public void DoEmojiAnimate(int StartPos,int EndPos,int Index)
	{
		StartCoroutine (doemojianiamte (StartPos, EndPos, Index));
	}

	IEnumerator doemojianiamte(int StartPos,int EndPos,int Index)
	{
		// For index 2 the target animation is placed before the move starts. Its Animator is
		// enabled only when the mover arrives, so it stays at the destination until then.
		if (Index == 2) {
			GameObject obj = Instantiate (EmojiMovingImage [Index]);
			obj.transform.SetParent (Parent);
			obj.transform.localPosition = MovingPostions [StartPos].localPosition;
			obj.transform.localScale = Vector3.one;
			obj.SetActive (true);
			GameObject anim = Instantiate (EmojiPrefabList [Index]);
			anim.transform.SetParent (Parent);
			anim.transform.localPosition = MovingPostions [EndPos].localPosition;
			anim.transform.localScale = Vector3.one;
			anim.SetActive (true);
			yield return new WaitForSeconds (0.2f);
			obj.transform.DOLocalMove (MovingPostions [EndPos].localPosition, 0.5f);
			yield return new WaitForSeconds (0.51f);
			anim.GetComponent<Animator> ().enabled = true;
			anim.GetComponent<AudioSource> ().Play ();
			Destroy (obj);
			var animLength = anim.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).length;
			yield return new WaitForSeconds (animLength);
			Destroy (anim);

		} else if (Index == 3) {

			// Index 3 grows from a tenth of full scale while it moves, the same way as the dealer
			// kiss.
			GameObject obj = Instantiate (EmojiMovingImage [Index]);
			obj.transform.SetParent (Parent);
			obj.transform.localPosition = MovingPostions [StartPos].localPosition;
			obj.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
			obj.SetActive (true);
			yield return new WaitForSeconds (0.2f);
			obj.transform.DOScale (Vector3.one,0.5f);
			obj.transform.DOLocalMove (MovingPostions [EndPos].localPosition, 0.5f);
			yield return new WaitForSeconds (0.51f);
			GameObject anim = Instantiate (EmojiPrefabList [Index]);
			anim.transform.SetParent (Parent);
			anim.transform.localPosition = MovingPostions [EndPos].localPosition;
			anim.transform.localScale = Vector3.one;
			anim.SetActive (true);
			anim.GetComponent<AudioSource> ().Play ();
			Destroy (obj);
			var animLength = anim.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).length;
			print (animLength);
			yield return new WaitForSeconds (animLength);
			Destroy (anim);
		}else {
			// Any other index moves at full size and spawns its animation on arrival. Index must
			// be valid in both prefab lists.
			GameObject obj = Instantiate (EmojiMovingImage [Index]);
			obj.transform.SetParent (Parent);
			obj.transform.localPosition = MovingPostions [StartPos].localPosition;
			obj.transform.localScale = Vector3.one;
			obj.SetActive (true);
			yield return new WaitForSeconds (0.2f);
			obj.transform.DOLocalMove (MovingPostions [EndPos].localPosition, 0.5f);
			yield return new WaitForSeconds (0.51f);
			GameObject anim = Instantiate (EmojiPrefabList [Index]);
			anim.transform.SetParent (Parent);
			anim.transform.localPosition = MovingPostions [EndPos].localPosition;
			anim.transform.localScale = Vector3.one;
			anim.SetActive (true);
			anim.GetComponent<AudioSource> ().Play ();
			Destroy (obj);
			float animLength = anim.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).length;
			print (animLength);
			yield return new WaitForSeconds (animLength);
			Destroy (anim);
		}
	}
}
