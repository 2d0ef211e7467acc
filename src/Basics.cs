/*
 * Moves two cubes back and forth forever by the same relative offset, one through the DOMove
 * shortcut and one through the generic DOTween.To getter and setter.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    void Start()
    {
        // Sets DOTween up with recycling off, safe mode on and only errors logged.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Do the same animation in two different ways, showing relative DOTween methods too

        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        DOTween.To(()=> cubeB.position, x=> cubeB.position = x, new Vector3(-2,2,0), 1)
            .SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
