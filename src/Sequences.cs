/*
 * Builds one DOTween sequence on the target, a rise joined with a rotation and then a vertical
 * squash, and inserts a relative sideways move at time zero that spans the whole sequence, which
 * yoyos four times.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// Duration is read after three tweens are in place, so the inserted X move lasts 2 seconds:
    /// the rise and the joined rotation take 1 second, and the squash adds 1 more.
    /// </summary>
    void Start()
    {
        //Create a sequence and store a reference to it
        Sequence mySequence = DOTween.Sequence();

        //Add a movement tween at the beginning
        mySequence.Append(target.DOMoveY(2, 1));

        //Add a rotation tween that plays together with the previous one
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1, RotateMode.Fast));

        //Add a scale tween as soon as the previous one is finished
        mySequence.Append(target.DOScaleY(0.2f, 1));

        //Insert a movement tween at the very beginning of the sequence
        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());

        //Play the whole sequence four times, go backwards and then start again... 
        mySequence.SetLoops(4, LoopType.Yoyo);
    }
}
