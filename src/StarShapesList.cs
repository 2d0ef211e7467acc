/*
 * An asset that groups StarShape assets into one list, exposed through StarShapes; the list itself
 * can still be changed.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New star shapes list", menuName = "Create new star shapes list")]
public class StarShapesList : ScriptableObject
{
    [SerializeField]
    private List<StarShape> m_starShapes;

    public List<StarShape> StarShapes { get => m_starShapes; }
}
