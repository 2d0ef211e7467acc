/*
 * Draws a straight two-point line between StarA and StarB. Both must be assigned before SetPoints,
 * and the line keeps the positions from that call rather than following later movement.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class SimpleEdge : MonoBehaviour
{
    private LineRenderer m_line;
    private Star m_starA;
    private Star m_starB;

    public Star StarA { get => m_starA; set => m_starA = value; }
    public Star StarB { get => m_starB; set => m_starB = value; }

    private void Awake()
    {
        m_line = GetComponent<LineRenderer>();
    }

    public void SetPoints()
    {
        m_line.positionCount = 2;
        m_line.SetPositions(new Vector3[] { m_starA.transform.position, m_starB.transform.position });
    }
}
