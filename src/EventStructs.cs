/*
 * Data types for event choices. A choice holds its question, its reply, the stat condition it
 * tests and the events that follow on success or failure. A separate pair maps each character to
 * its prefab.
 */
using System;
using UnityEngine;

//Una rama del evento en el que haces una pregunta y tienes que contestar
[Serializable]
public struct EventChoice
{
    //Pregunta
    public string text;
    //Respuesta al responder
    public string response;
    //Condicion que requiere la respuesta
    public EventCondition condition;
    //Evento al que va si se cumple la condicion
    public ScriptableEvent successEvent;
    //Evento al que va sino 
    public ScriptableEvent failEvent;
    //Turnos de retraso que hay ahora y con los que volvera el evento que la haya llamado
    public int turnsDelay;
}

[Serializable]
public struct EventCondition
{
    //Stat que debe cumplir
    public STATS stat;
    //Operador que decide si se cumple o no
    public BOOL_OPERATOR comparer;
    //Valor que tiene que cumplir
    public int value;

}

//Personaje y su respectivo prefab
[Serializable]
public struct GraphicsPerCharacter
{
    /// <summary>
    /// Marked Serializable so Unity can store these character-to-prefab pairs as part of serialized
    /// data.
    /// </summary>
    public EVENT_CHARACTERS character;
    public GameObject graphicPrefab;
}
