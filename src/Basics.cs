using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class Basics : MonoBehaviour
{
    public Transform cubeA; // Set from inspector
    public Transform cubeB; // Set from inspector

    void Start()
    {
        // Init DoTween with your preferred options
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // DOTween lets you directly create tweens from the transform you wish to animate.
        // The following line, when added to the Start method, is all you need to get a Transform to move.
        // Please note that the Tweener this method gives can be setup with additional options.

        // 1 : Simply animating the transform's position
        // With Transform.DoMove() you can animate directly from within the transform !
        // Trasform 내에서 Animatiom 을 시키는 방법
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo); // Directly from within the transform

        // 2 : Animating using the DOTween.To() method
        // This static method allows you to pass all the tween info through it.
        // In this case the tween info is the cube's position, the end value to go towards, and the duration.
        DOTween.To(() => cubeB.position, //Get the target cube's position
                    (x) => cubeB.position = x, //Set the cube's position to the intermediate value 'x' for each frame or step of the DG.Tween.Core.TweenerCore<T1,T2,TPlugOptions> object
                    new Vector3(-2, 2, 0), 1) //End Value : "Where to go" don't forget the yoyo repeat effect
                    .SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
