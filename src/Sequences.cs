using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class Sequences : MonoBehaviour
{
    public Transform target; // Set from inspector

    void Start()
    {

        // We are going to create a sequence that will do the following in the following order :

        //Animate the cube's Y position values to 2
        //Animate the cube's Rotate to 135 On its Y axis --Since its joined, it will happen with 'MoveY'
        //Animate the cube's Y scale to 0.2

        //Animate the cube's X position values to 4 over the whole sequence
        //Yoyo the DoSequence. (Expect Relative value issues with Yoyo)


        // 1 : Create a new Sequence
        Sequence moveSequence = DOTween.Sequence();

        // 2 : Append the sets.
        moveSequence.Append(target.DOMoveY(2, 1));
        // Join starts the rotation together with MoveY, so both fill the first second.
        moveSequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        // Append starts after both, so the sequence lasts 2 seconds.
        moveSequence.Append(target.DOScaleY(0.2f, 1));

        // 3 : Insert the animate movement at the beginning of the set.
        //*Remember to 'SetRelative' * if you wanna keeping it moving using Yoyo
        moveSequence.Insert(0, target.DOMoveX(4, moveSequence.Duration(), false).SetRelative());

        // 4 : Setloops on the sets and not the children !
        moveSequence.SetLoops(4, LoopType.Yoyo);
    }
}
