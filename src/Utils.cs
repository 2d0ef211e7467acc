/*
 * Shared enums and small serializable types used across the game: languages, stats paired with
 * values, event characters, star-link rules, comparison operators for conditions, and a shape
 * built from stars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public enum LANGUAGES
{
    ES,
    EN,
};

[Serializable]
public struct StatValues
{
    public STATS stat;
    public int value;
}

//Estadisticas base a cambiar
public enum STATS
{
    GUERRA,
    GUERRA_ATK,
    GUERRA_DEF,

    CULTIVOS,
    RITUALES,
    
    CAZA,
    CAZA_MAMUTS,
    CAZA_CONEJOS,
    CAZA_ALCES
};

//Personajes que pueden aparecer en los eventos
public enum EVENT_CHARACTERS
{
    /// <summary>
    /// Numbering starts at 1, so a default value of 0 names no character.
    /// </summary>
    MYSTIC = 1,
    FARMER,
    WARRIOR,
    MERCHANT,
    CHIEF,
    LLAMA,
    CHICKEN,
    FARMER_INJURED,
    WARRIOR_INJURED,
    CHIEF_INJURED
};

public enum STAR_RULES
{
    TWO_POINTS_LINE,
    THREE_POINTS_LINE,
    FOUR_POINTS_LINE,
    THREE_POINTS_CYCLE,
    FOUR_POINTS_CYCLE,
    FIVE_POINTS_CYCLE,
    SIX_POINTS_CYCLE
}

//Los operadores que pueden decidir eventos o habitantes
public enum BOOL_OPERATOR
{
    ALWAYS,
    LESS_THAN,
    LESS_OR_EQUAL_TO,
    EQUAL_TO,
    MORE_OR_EQUAL_TO,
    MORE_THAN,
}


public struct Shape
{
    /// <summary>
    /// A default Shape leaves this list null until it is assigned, and copies of the struct share
    /// the same list object.
    /// </summary>
    public List<Star> stars;

    public enum SHAPE_TYPE
    {
        CYCLE,
        LINE
    }

    public SHAPE_TYPE type;
}
