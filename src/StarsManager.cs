/*
 * Keeps the player's drawn constellation as a graph of Nodes keyed by star transform, mirrors
 * neighbour links as Edge objects, and turns the shape into cycle and line counts that select a
 * CombinationRule. The Add and Remove methods edit nodes and neighbour lists.
 * UpdateConnectedTransforms then builds an adjacency matrix from allNodes, syncs the Edge objects
 * and runs CheckStarRules. Counting flags Nodes as m_used, so cycles are counted before lines and
 * long lines before short ones. A newly matched combination drives UI, narrative, painting and
 * audio; no match hides the equipped combo.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class StarsManager : MonoBehaviour
{
    public static StarsManager Instance;
    public List<StatValues> stats;

    public LineRenderer mLine;
    public Edge edgePrefab;
    public List<Edge> instantiatedEdges;
    /// <summary>
    /// Star transforms in the order they were added; RemoveLast and GetLastStar treat the end of
    /// the list as the most recent star.
    /// </summary>
    public List<Transform> connectedStars;
    /// <summary>
    /// The node that the next AddStar links from; RemoveAllNodes resets it to null.
    /// </summary>
    public Node lastNode;
    /// <summary>
    /// Holds one Node per star transform and is kept in step with allNodes, whose order defines the
    /// matrix indices used by the graph searches.
    /// </summary>
    public Dictionary<Transform, Node> nodesByTransform;
    public List<Node> allNodes;

    public ScriptableStarRules starRules;
    public CombinationRule currentCombo;

    public bool isComboEquiped;

    public StarText starText;

    public Text cycleSize3Label, cycleSize4Label, cycleSize5Label, cycleSize6Label,cycleSize7Label;
    public Text lineSize3Label, lineSize4Label, lineSize5Label, lineSize6Label ;



    /// <summary>
    /// cycleSize6Count sums cycles of 6 to 14 nodes, and lineSize4Count sums lines of 4 to 14
    /// edges.
    /// </summary>
    public int cycleSize3Count, cycleSize4Count, cycleSize5Count, cycleSize6Count, cycleSize7Count;
    public int lineSize2Count, lineSize3Count, lineSize4Count, lineSize5Count, lineSize6Count;



    public Light starsLight;

    public CanvasGroup canvasGroup;
    private bool canvasVisible = true;


    List<COMBOS> m_turnCombos;
    [SerializeField] COMBOS m_lastCombo;
    [SerializeField] Image m_equipedCombo;
    /// <summary>
    /// Cleared when no combination matches, so forming the same constellation again after breaking
    /// it announces it again.
    /// </summary>
    private bool validLastCombo;

    public COMBOS LastCombo { get { return m_lastCombo; } }

    public Image EquipedCombo { get { return m_equipedCombo; } }


    void Awake()
    {
        // Assigned without a duplicate check, so the last instance to wake becomes the shared one.
        Instance = this;

        nodesByTransform = new Dictionary<Transform, Node>();
        allNodes = new List<Node>();
        m_turnCombos = new List<COMBOS>();
    }

    public List<CombinationRule> combinationsDiscovered;

    public AudioSource starsAudioSource;
    public AudioClip[] linkClips;
    public AudioClip[] loneStarClips;
    public AudioClip contelationClip;
    public AudioClip newContelationClip;
    public AudioClip deleteConstelationClip;
    public AudioClip mouseOverStarClip;

   
    void Update()
    {
       
    }

    public ParticleSystem ParticleSystem;

    public int GetStat(STATS stat)
    {
        // Returns the value of the first stats entry whose stat matches.
        return stats.Find(x => x.stat == stat).value;
    }

    /// <summary>
    /// There are three cases. A known star is linked to lastNode. A new star is linked to lastNode
    /// when one exists. Otherwise the new star is only registered. In every case it becomes
    /// lastNode and is appended to connectedStars before the graph is re-evaluated.
    /// </summary>
    public void AddStar(Star s)
    {
        Node newNode;
        //The node to be added already exists, add a link-->
        if (nodesByTransform.TryGetValue(s.transform, out newNode))
        {
            MakeNeightbor(newNode, lastNode);
        }

        //The node to be added doesn't already exist, add a link if there is a last star and add the star to the Nodes-->
        else if (lastNode != null)
        {
            newNode = new Node(s.transform, s.Index);
            MakeNeightbor(newNode, lastNode);
            nodesByTransform.Add(s.transform, newNode);
            allNodes.Add(newNode);
        }
        //The node to be added doesn't already exist, doesn't addd a link because there is not a lastStar, but adds the star anyways -->
        else
        {
            newNode = new Node(s.transform, s.Index);
            nodesByTransform.Add(s.transform, newNode);
            allNodes.Add(newNode);
        }
        lastNode = newNode;
        connectedStars.Add(s.transform);
        UpdateConnectedTransforms();
    }

    public void RemoveStar(Star s)
    {
        Node myNode;
        // Stars without a node are ignored; otherwise the star's Edge objects go first, so none is
        // left pointing at a removed node.
        if (nodesByTransform.TryGetValue(s.transform, out myNode))
        {
            RemoveAllEdges(myNode);
            RemoveNode(myNode);
            UpdateConnectedTransforms();
        }
    }

    /// <summary>
    /// Plays a random lone-star clip even when the star already has a node. Unlike the other Add
    /// methods, it does not re-evaluate the graph.
    /// </summary>
    public void AddLoneStar(Star s)
    {
        starsAudioSource.PlayOneShot(loneStarClips[Random.Range(0, loneStarClips.Length)]);

        Node newNode;
        //The node to be added already exists, add a link-->
        if (nodesByTransform.TryGetValue(s.transform, out newNode))
        {
            return;
        }
        newNode = new Node(s.transform, s.Index);
        nodesByTransform.Add(s.transform, newNode);
        allNodes.Add(newNode);

        connectedStars.Add(s.transform);
    }

    /// <summary>
    /// existingStar must already have a node, because the dictionary indexer throws on a missing
    /// key. newStar is created only if unknown, then the two are linked.
    /// </summary>
    public void AddStarPair(Star existingStar, Star newStar)
    {
        starsAudioSource.PlayOneShot(linkClips[Random.Range(0, linkClips.Length)]);


        Node newNode;
        if (!nodesByTransform.TryGetValue(newStar.transform, out newNode))
        {
            newNode = new Node(newStar.transform, newStar.Index);
            nodesByTransform.Add(newStar.transform, newNode);
            allNodes.Add(newNode);
            connectedStars.Add(newStar.transform);
        }

        MakeNeightbor(newNode, nodesByTransform[existingStar.transform]);

        UpdateConnectedTransforms();
    }

    public void CreateEdge(Node a, Node b)
    {
        Edge newEdge = Instantiate(edgePrefab);
        // The name lists both star transforms, e.g. "Edge <StarA-StarB>", which makes edges
        // readable in the hierarchy.
        newEdge.gameObject.name = string.Format("Edge <{0}-{1}>", a.transform.name, b.transform.name);
        newEdge.SetNodes(a, b);
        if (instantiatedEdges == null) instantiatedEdges = new List<Edge>();
        instantiatedEdges.Add(newEdge);
    }

    public void RemoveEdge(Node a, Node b)
    {
        // Drops the edge from the list at once, so FindEdge stops seeing it even though Unity
        // destroys the object later in the frame.
        Edge edge = FindEdge(a, b);
        instantiatedEdges.Remove(edge);
        Destroy(edge.gameObject);
    }

    public void RemoveAllEdges(Node a)
    {
        // Matches are collected first, because removing from instantiatedEdges inside its own
        // foreach would throw.
        List<Edge> toRemove = new List<Edge>();

        foreach (var e in instantiatedEdges)
        {
            if (e.nodeA == a || e.nodeB == a)
                toRemove.Add(e);
        }

        foreach (var e in toRemove)
        {
            instantiatedEdges.Remove(e);
            // Unity's boolean check skips edges whose objects are already destroyed.
            if (e)
                Destroy(e.gameObject);
        }
    }

    public void CleanSky()
    {
        // Destroys every Edge in the scene rather than only the listed ones, clears both
        // PlayerView selections and all node data, then re-evaluates the empty graph so that
        // labels and combo state refresh.
        instantiatedEdges = new List<Edge>();

        List<Edge> allEdges = new List<Edge>(FindObjectsOfType<Edge>());
        foreach (var e in allEdges)
        {
            Destroy(e.gameObject);
        }
        if (PlayerView.Instance.currentStar != null)
        {
            PlayerView.Instance.currentStar.OnDeselect();
            PlayerView.Instance.currentStar = null;
        }
        if (PlayerView.Instance.firstStar != null)
        {
            PlayerView.Instance.firstStar.OnDeselect();
            PlayerView.Instance.firstStar = null;
        }
        RemoveAllNodes();
        UpdateConnectedTransforms();
    }

    public Edge FindEdge(Node a, Node b)
    {
        // Edges are undirected, so either node order matches.
        return instantiatedEdges.Find(x => (x.nodeA == a && x.nodeB == b) || (x.nodeB == a && x.nodeA == b));
    }

    /// <summary>
    /// Links both ways and appends to neighboursPriority in parallel, so each priority entry shares
    /// an index with its neighbour; the first argument records false and the second true.
    /// </summary>
    public void MakeNeightbor(Node a, Node b)
    {
        a.neighbours.Add(b);
        b.neighbours.Add(a);

        a.neighboursPriority.Add(false);
        b.neighboursPriority.Add(true);
    }

    /// <summary>
    /// Removes each neighbour's priority entry and neighbour entry for n at the same index, keeping
    /// the parallel lists aligned. Any neighbour left without links is removed recursively.
    /// Removing n from a neighbour's list, not from n's own list, keeps the foreach over
    /// n.neighbours valid.
    /// </summary>
    public void RemoveNode(Node n)
    {
        //prepares for removal, removes priority field
        foreach (var neighbour in n.neighbours)
        {
            neighbour.neighboursPriority.RemoveAt(neighbour.neighbours.IndexOf(n));
            neighbour.neighbours.Remove(n);

            if (neighbour.neighbours.Count == 0)
            {
                RemoveNode(neighbour);
            }
        }
        nodesByTransform.Remove(n.transform);

        allNodes.Remove(n);
        print("All Nodes Count " + GetNodeCount());
    }

    /// <summary>
    /// Only isolated nodes are removed; a star that still has links stays in the graph.
    /// </summary>
    public void CheckStarForRemove(Star s)
    {
        Node myNode;
        //The node to be removed exists, check if it has neightbors, if not remove it -->
        if (nodesByTransform.TryGetValue(s.transform, out myNode))
        {
            if (myNode.neighbours.Count == 0)
            {
                RemoveAllEdges(myNode);
                RemoveNode(myNode);
                UpdateConnectedTransforms();
            }
        }
    }

    /// <summary>
    /// Replaces the node collections but leaves Edge objects alone; CleanSky destroys those
    /// separately.
    /// </summary>
    public void RemoveAllNodes()
    {
        allNodes = new List<Node>();
        nodesByTransform = new Dictionary<Transform, Node>();
        connectedStars = new List<Transform>();
        lastNode = null;
    }

    /// <summary>
    /// Trims only connectedStars; the node and its links stay in the graph.
    /// </summary>
    public void RemoveLast()
    {
        if (connectedStars.Count == 0)
            return;

        connectedStars.RemoveAt(connectedStars.Count - 1);

        UpdateConnectedTransforms();
    }

    public Star GetLastStar()
    {
        if (connectedStars.Count == 0)
            return null;

        return connectedStars[connectedStars.Count - 1].GetComponent<Star>();
    }

    public Node GetNodeByStarIndex(int index)
    {
        // Returns the first node with that star index, or null when there is none.
        return allNodes.Find(x => x.StarIndex == index);
    }

    /// <summary>
    /// The passed matrix is not read here; each count rebuilds its own matrix from allNodes.
    /// </summary>
    private void CheckStarRules(int[,] g)
    {
        CombinationRule myCombination;
        foreach (Node node in allNodes)
        {
            // m_used must start false, because the cycle search sets it and the line search then
            // refuses to route through flagged nodes.
            node.m_used = false;
        }

        // Cycles are counted before lines, so nodes already in a cycle are used when the line
        // searches run.
        cycleSize6Count = CountNodeGraphCycles(6);
        cycleSize6Count += CountNodeGraphCycles(7);
        cycleSize6Count += CountNodeGraphCycles(8);
        cycleSize6Count += CountNodeGraphCycles(9);
        cycleSize6Count += CountNodeGraphCycles(10);
        cycleSize6Count += CountNodeGraphCycles(11);
        cycleSize6Count += CountNodeGraphCycles(12);
        cycleSize6Count += CountNodeGraphCycles(13);
        cycleSize6Count += CountNodeGraphCycles(14);


        cycleSize5Count = CountNodeGraphCycles(5);
        cycleSize4Count = CountNodeGraphCycles(4);
        cycleSize3Count = CountNodeGraphCycles(3);

        lineSize4Count = 0;

        // Lines run from longest to shortest, so nodes in a longer line are flagged before shorter
        // lines are sought. This keeps a long chain from also counting as several short ones.
        lineSize4Count += CountNodeGraphLines(14);
        lineSize4Count += CountNodeGraphLines(13);
        lineSize4Count += CountNodeGraphLines(12);
        lineSize4Count += CountNodeGraphLines(11);
        lineSize4Count += CountNodeGraphLines(10);
        lineSize4Count += CountNodeGraphLines(9);
        lineSize4Count += CountNodeGraphLines(8);
        lineSize4Count += CountNodeGraphLines(7);
        lineSize4Count += CountNodeGraphLines(6);
        lineSize4Count += CountNodeGraphLines(5);
        lineSize4Count += CountNodeGraphLines(4);

        lineSize3Count = CountNodeGraphLines(3);
        lineSize2Count = CountNodeGraphLines(2);


        cycleSize3Label.text = cycleSize3Count + "";
        cycleSize4Label.text = cycleSize4Count + "";
        cycleSize5Label.text = cycleSize5Count + "";

        lineSize3Label.text = lineSize2Count + "";
        lineSize4Label.text = lineSize3Count + "";
        lineSize5Label.text = lineSize4Count + "";


        // A return value above -1 is treated as a match, with the matched rule passed out through
        // myCombination.
        if (starRules.FindCombination(cycleSize3Count, cycleSize4Count, cycleSize5Count, cycleSize6Count, lineSize2Count, lineSize3Count, lineSize4Count, out myCombination) > -1)
        {
            if (!m_turnCombos.Contains(myCombination.combo))
            {
                currentCombo = myCombination;
                // Repeating the current valid combo does nothing. For example, after forming combo
                // A, adding a star that still yields A does not replay the text, sound or
                // particles.
                if (myCombination.combo != m_lastCombo || !validLastCombo)
                {
                    starText.Init(myCombination.constellationName, 2, myCombination.skyImage);
                    Debug.Log("<color=cyan>" + myCombination.combo + "!</color>");
                    LibaryPaintingManager.Instance.ActivatePainting(myCombination.combo);

                    NarrativeManager.Instance.ValueInterpretation(myCombination);
                    ShowEquipedCombo(NarrativeManager.Instance.CharacterWaiting, myCombination.skyImage);

                    m_lastCombo = myCombination.combo;
                    validLastCombo = true;

                    if (!combinationsDiscovered.Contains(myCombination))
                    {
                        starsAudioSource.PlayOneShot(newContelationClip);
                        combinationsDiscovered.Add(myCombination);
                    }
                    else
                    {
                        starsAudioSource.PlayOneShot(contelationClip);
                    }

                    ParticleSystem.Play();

                    // The exit-stars tutorial prompt appears only after the first constellation,
                    // guarded by ExitStarsBool.
                    if (!TutorialManager.Instance.ExitStarsBool)
                    {
                        TutorialManager.Instance.ConstellationBool = true;
                        TutorialManager.Instance.ShowTutorialMessage(true, TutorialManager.Instance.ExitStarsText);
                        TutorialManager.Instance.ExitStarsBool = true;
                    }
                }
            }
        }
        else
        {
            // No match clears the equipped icon, zeroes the interpretation value, hides the
            // distortion and invalidates the last combo.
            ShowEquipedCombo(false);
            m_equipedCombo.sprite = null;

            NarrativeManager.Instance.SetInterpretationValue(0);
            DistortionController.Instance.Hide(2, 1.75f);
            validLastCombo = false;
        }
    }

    List<List<Node>> SeparateNodes(List<Node> lNodes)
    {
        List<List<Node>> separatedNodes = new List<List<Node>>();


        foreach (Node node in lNodes)
        {
            bool ignore = false;
            foreach (List<Node> separatedNode in separatedNodes)
            {
                if (separatedNode.Contains(node))
                {
                    ignore = true;
                }
            }

            if (ignore == false)
            {
                List<Node> newSeparatedNodesCollection = new List<Node>();
                newSeparatedNodesCollection.Add(node);
            }
        }
        return separatedNodes;
    }

    public void UpdateConnectedTransforms()
    {


        // The steps run in order: build the matrix, sync the Edge objects to the neighbour lists,
        // evaluate rules (which sets m_used), then log. Logging last means the X and O markers
        // reflect the latest search.
        int[,] graph = CreateGraph(allNodes);

        DrawGraphEdges(graph);

        CheckStarRules(graph);

         Debug.Log(PrintGraph(graph));
    }

    /// <summary>
    /// Re-evaluates combinations without touching the Edge objects.
    /// </summary>
    public void CheckStarRules()
    {
        int[,] graph = CreateGraph(allNodes);
        CheckStarRules(graph);
    }


    /// <summary>
    /// Both (i,j) and (j,i) are visited. A missing Edge is created for any pair, and an existing
    /// Edge between non-neighbours is removed. A fresh pair of non-neighbours therefore gets an
    /// Edge on one pass and loses it on the mirrored pass.
    /// </summary>
    void DrawGraphEdges(int[,] g)
    {
        for (int i = 0; i < allNodes.Count; i++)
        {
            for (int j = 0; j < allNodes.Count; j++)
            {
                if (i == j)
                    continue;

                Node a = allNodes[i];
                Node b = allNodes[j];
                if (FindEdge(a, b) == null)
                {
                    CreateEdge(a, b);
                }
                else if (!a.neighbours.Contains(b) && !b.neighbours.Contains(a))
                {
                    RemoveEdge(a, b);
                }
            }
        }
    }

    /// <summary>
    /// The sprite is set before animating. Showing scales from 0 up to 1.25 in 0.3 s, then settles
    /// to 1 in 0.1 s; hiding shrinks to 0 in 0.5 s.
    /// </summary>
    public void ShowEquipedCombo(bool yes, Sprite sprite = null)
    {
        m_equipedCombo.sprite = sprite;
        if (yes)
        {
            m_equipedCombo.GetComponent<RectTransform>().localScale = Vector3.zero;

            Sequence s = DOTween.Sequence();
            s.Append(m_equipedCombo.GetComponent<Transform>().DOScale(1.25f, 0.3f));
            s.Append(m_equipedCombo.GetComponent<Transform>().DOScale(1, 0.1f));
        }
        else
        {
            m_equipedCombo.GetComponent<Transform>().DOScale(0, 0.5f);
        }
        isComboEquiped = yes;
    }

    /// <summary>
    /// Row and column indices follow the order of the list; an entry is 1 when the row node lists
    /// the column node as a neighbour.
    /// </summary>
    public int[,] CreateGraph(List<Node> l)
    {
        int[,] g = new int[l.Count, l.Count];

        for (int i = 0; i < l.Count; i++)
        {
            Node a = l[i];
            for (int j = 0; j < l.Count; j++)
            {
                Node b = l[j];
                g[i, j] = a.neighbours.Contains(b) ? 1 : 0;
            }
        }

        return g;
    }

    public int CountNodeGraphCycles(int size)
    {
        int[,] graph = CreateGraph(allNodes);
        return countCycles(graph, size);
    }

    public int CountNodeGraphLines(int size)
    {
        int[,] graph = CreateGraph(allNodes);
        return countLines(graph, size);
    }

    int countCycles(int[,] graph, int n)
    {
        // marked is shared across all starts, and each start is marked once it has been explored.
        // Later starts therefore never revisit it, so every cycle is found only from its
        // lowest-index node.
        bool[] marked = new bool[GetNodeCount()];

        for (int i = 0; i < marked.Length; i++)
        {
            marked[i] = false;
        }

        int count = 0;
        // A cycle of n nodes found from its lowest index needs n-1 higher indices, so starts stop
        // at count-n; with 5 nodes and n=3, the starts are 0, 1 and 2.
        for (int i = 0; i < GetNodeCount() - (n - 1); i++)
        {
            List<int> path = new List<int>();
            DFS(graph, marked, n - 1, i, i, ref count, path);
            marked[i] = true;
        }
        // Each cycle is walked in both directions. For a triangle 0-1-2, the paths 0-1-2 and 0-2-1
        // both close, which gives 2 and therefore 1.
        return count / 2;
    }

    int countLines(int[,] graph, int n)
    {
        int count = 0;

        // Each start gets a fresh marked array; m_used on the nodes, not marked, is what stops the
        // same line being counted again from its other end.
        for (int i = 0; i < GetNodeCount(); i++)
        {
            bool[] marked = new bool[GetNodeCount()];

            for (int j = 0; j < marked.Length; j++)
            {
                marked[j] = false;
            }

            List<int> path = new List<int>();

            LineDFS(graph, marked, n, i, i, ref count, path);
            marked[i] = true;
        }
        return count;
    }

    /// <summary>
    /// Walks n more steps from vert without reusing marked nodes. When n reaches 0, the path closes
    /// into a cycle if its last node is adjacent to start, and every node on the path is flagged
    /// m_used.
    /// </summary>
    public void DFS(int[,] graph, bool[] marked, int n, int vert, int start, ref int count, List<int> path)
    {
        path.Add(vert);

        marked[vert] = true;
        if (n == 0)
        {
            marked[vert] = false;

            if (graph[vert, start] == 1)
            {
                for (int i = 0; i < path.Count; i++)
                {
                    allNodes[path[i]].m_used = true;
                }

                count++;
            }
            return;
        }

        for (int i = 0; i < GetNodeCount(); i++)
        {
            if (!marked[i] && graph[vert, i] == 1)
            {
                // Each branch gets its own copy of the path, so sibling branches do not see each
                // other's nodes.
                List<int> cpath = new List<int>(path);
                DFS(graph, marked, n - 1, i, start, ref count, cpath);
            }
        }
        marked[vert] = false;
    }

    /// <summary>
    /// Walks n edges (n+1 nodes) and counts the path when its end is not adjacent to start. After a
    /// count, the path's nodes are flagged. For the chain 0-1-2 with n=2: starting at 0 counts
    /// 0-1-2, then the starts at 1 and 2 are blocked because node 1 is flagged, giving 1.
    /// </summary>
    public void LineDFS(int[,] graph, bool[] marked, int n, int vert, int start, ref int count, List<int> path)
    {

        path.Add(vert);

        marked[vert] = true;
        if (n == 0)
        {
            marked[vert] = false;

            if (graph[vert, start] == 0)
            {
                for (int i = 0; i < path.Count; i++)
                {
                    allNodes[path[i]].m_used = true;
                }

                count++;
            }
            return;
        }

        for (int i = 0; i < GetNodeCount(); i++)
        {
            // On every step but the last, the next node must not be flagged; the final node may
            // already be flagged.
            if (n > 1)
            {
                if (!marked[i] && !allNodes[i].m_used && graph[i, vert] == 1)
                {
                    LineDFS(graph, marked, n - 1, i, start, ref count, path);
                }
            }
            else
            {
                if (!marked[i] && graph[i, vert] == 1)
                {
                    List<int> cpath = new List<int>(path);
                    LineDFS(graph, marked, n - 1, i, start, ref count, cpath);
                }
            }
        }
        marked[vert] = false;
    }

    public int GetNodeCount()
    {
        return allNodes.Count;
    }

    /// <summary>
    /// Prints one row per node with its 0/1 adjacency, then X when the node is flagged m_used and O
    /// otherwise.
    /// </summary>
    public string PrintGraph(int[,] g)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("\n");
        for (int i = 0; i < g.GetLength(0); i++)
        {
            sb.Append(i + ":(");
            for (int j = 0; j < g.GetLength(1); j++)
            {
                sb.Append(g[i, j].ToString());
            }
            sb.Append(") " + (allNodes[i].m_used ? "X" : "O"));
            sb.Append("\n");
        }
        return sb.ToString();
    }
}
