/*
 * Lists the star combinations that answers are keyed on. It also holds the answer data that ties a
 * combo to response lines, unlocked events and a bonus for the chief, the town or the warrior.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public enum COMBOS
{
    /// <summary>
    /// Values start at 1, so 0 stands for no combination. Serialized enums are stored as numbers,
    /// so inserting a name shifts every later value.
    /// </summary>
    ESCORPION=1,
    PAJAROS,
    LIRIO,
    ERIZO,
    ESPADA,
    RAIZ,
    TOPO,

    CABALLO,

    SOMBRA,
    PENSAMIENTO,
    VIENTO,

    HIEDRA,
    LAGRIMAS,
    FERTILIDAD,

    VOLCAN_DUERME,
    VOLCAN_DESPIERTA,
    HURACAN,

    SANGRE,
    MADRE,
    PLACENTA,

    CONEJO,
    MAMUT,
    ALCE,

    MONTANIA,
};

[Serializable]
public struct AnswerBonus
{
    public BONUS type;
    public int quantity;
}

public enum BONUS
{
    CHIEF,
    TOWN,
    WARRIOR,
}

[Serializable]
public struct EventAnswer
{
    //La combinacion por la que puede romperse
    public COMBOS combo;
    //Linea a decir cuando se produce la respuesta
    public string[] response;
    //Eventos a desbloquear
    public List<ScriptableEvent> unlockedEvents;
    //Bonus a sumar a los personajes
    public AnswerBonus bonus;
}
