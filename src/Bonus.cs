/*
 * Defines a serializable stat-and-value bonus pair.
 */
using System;
using DG.Tweening;
using UnityEngine;
using TMPro;

[Serializable]
public struct Bonus
{
    public STATS stat;
    public int value;
}
