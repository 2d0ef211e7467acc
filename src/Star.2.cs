/*
 * Defines the narrative states and a serializable stat-and-value bonus pair.
 */
using System;
using DG.Tweening;
using UnityEngine;
using TMPro;

public enum NARRATIVE_STATES
{
    WRITING,
    BLOCK,
    WAITING_CHOICE,
    WAITING_CLICK
};

[Serializable]
public struct Bonus
{
    public STATS stat;
    public int value;
}
