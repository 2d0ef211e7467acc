using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Class for node representation, the node will hold its own transform for position, its star index for
/// validation of combinations in the Shape class, a list of neighbours, a list of neighbour priority (if we move from shape from A to B, we want to give priority to A)
/// and a boolean to know if it has been used.
/// </summary>
public class Node
{
    

    /// <summary>
    /// This Start index will be needed for matching the rules when detecting combos.
    /// This indices are related to the index of the position in the stars list.
    /// </summary>


    int m_starIndex;

    public int StarIndex
    {
        get
        {
            return m_starIndex;
        }
    }

    public List<Node> neighbours;
    public List<bool> neighboursPriority;


    public Transform transform;

    public bool m_used = false;

    public Node(Transform t, int i)
    {
        transform = t;
        m_starIndex = i;
        neighbours = new List<Node>();
        neighboursPriority = new List<bool>();
    }
}
