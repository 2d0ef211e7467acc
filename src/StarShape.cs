/*
 * An asset holding an ordered list of Star references, read through the Stars property.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Star Shape", menuName="Create new star shape")]
public class StarShape : ScriptableObject
{
    [SerializeField]
    private List<Star> m_stars;

    public List<Star> Stars { get => m_stars; }
}
