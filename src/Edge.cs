/*
 * Draws an animated link between two graph nodes. SetNodes picks the start node from the first
 * node's neighbour priorities. A short coroutine then grows the line toward the other node with a
 * particle effect riding its tip. Two edges are equal when they join the same pair of nodes in
 * either order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Edge : MonoBehaviour
{
    public LineRenderer mLine;
    public Node nodeA;
    public Node nodeB;
    ParticleSystem particles;

    void Awake()
    {
        particles = GetComponentInChildren<ParticleSystem>();
    }

    public void SetNodes(Node a, Node b)
    {
        // If b is not among a's neighbours, priority stays true and a becomes the start node.
        int pos = a.neighbours.IndexOf(b);
        bool priority = true;

        if(pos != -1)
            priority = a.neighboursPriority[a.neighbours.IndexOf(b)];
        
        nodeA = priority ? a : b;
        nodeB = priority ? b : a;

        particles.transform.LookAt(nodeA.transform.position);
        mLine.positionCount = 2;
        StartCoroutine(SetPoints(nodeA, nodeB));
    }

    public override bool Equals(object other)
    {
        Edge otherEdge = other as Edge;

        // Order does not matter: an edge A-B equals an edge B-A.
        return (otherEdge.nodeA == nodeB && otherEdge.nodeB == nodeA) || (otherEdge.nodeA == nodeA && otherEdge.nodeB == nodeB);
    }

    IEnumerator SetPoints(Node a, Node b)
    {
        float elapsed = 0.0f;
        float time = 0.1f;
        //Set line from nodes
        particles.Play();

        while (elapsed < time)
        {
            // Increment the elapsed time and that's it .. 
            elapsed += Time.deltaTime;

            // Both ends are inset 0.5 units from the node centres. With a at x=0 and b at x=10,
            // the line starts at 0.5 and its tip grows to 9.5 over 0.1 seconds.
            var forwards = a.transform.position + (b.transform.position - a.transform.position).normalized * 0.5f;

            // Lerp clamps elapsed/time at 1, so the last frame, which overshoots, still ends
            // exactly at the inset end.
            var lerps = Vector3.Lerp(forwards, b.transform.position, elapsed / time) + (a.transform.position - b.transform.position).normalized * 0.5f;

            mLine.SetPositions(new Vector3[] { forwards, lerps });

            particles.transform.position = lerps;

            yield return null;
        }
        particles.Stop();
    }    
}
