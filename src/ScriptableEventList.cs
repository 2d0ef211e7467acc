/*
 * Editor-creatable asset that only holds a list of ScriptableEvent assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Event List", menuName = "Create event list")]
public class ScriptableEventList : ScriptableObject
{
    public List<ScriptableEvent> eventList;
}
