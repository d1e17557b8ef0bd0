/*
 * Finds a path on a square grid in the XZ plane with a best-first search in the style of A*. Cells
 * lie step apart in four directions, cells within 3 units of an Obstacle-tagged collider are
 * closed, and the distance to the finish is weighted three times. The search stops at the first
 * expanded cell within deviation of the finish and returns the cells from the first step to that
 * cell. FindPath resets all lists, so one instance can be reused.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Pathfinder
{
    List<Node> OpenedNodes = new List<Node>();
    List<Node> ClosedNodes = new List<Node>();
    List<Node> TotalNodes = new List<Node>();

    /// <summary>
    /// A grid cell with its parent link and the two distances that rank it.
    /// </summary>
    public class Node
    {
        public Vector3 Coordinates;
        public Node Parent;
        public float distanceToStart;
        public float distanceToFinish;

        public float combinedDistance
        {
            get
            {
                return distanceToFinish + distanceToStart;
            }
        }

        public Node(Vector3 coordinates, Node parent, float distanceToStart, float distanceToFinish)
        {
            Coordinates = coordinates;
            Parent = parent;
            this.distanceToStart = distanceToStart;
            this.distanceToFinish = distanceToFinish;
        }

        public List<Node> GetNeighbours(float step, List<Node> totalPool)
        {
            List<Vector3> directions = new List<Vector3>() {
            new Vector3(1, 0, 0),
            new Vector3(0, 0, 1),
            new Vector3(-1, 0, 0),
            new Vector3(0, 0, -1),
            };


            List<Node> nextNodes = new List<Node>();

            foreach (Vector3 direction in directions)
            {
                Vector3 neighbourCoordinate = this.Coordinates + direction * step;
                // A cell counts as existing when any pooled node lies within half a step of the
                // computed position.
                Node node = totalPool.Find(n => (n.Coordinates - neighbourCoordinate).magnitude < step / 2);

                // Only cells not yet in the pool are returned, so each is a fresh node with zero
                // distances and no parent.
                if (node == null)
                {
                    node = new Node(neighbourCoordinate, null, 0 , 0);
                    nextNodes.Add(node);
                }
            }
                return nextNodes;
        }
    }
    public List<Node> FindPath(Vector3 start, Vector3 finish, float step, float deviation)
    {
        OpenedNodes = new List<Node>(); ClosedNodes = new List<Node>(); TotalNodes = new List<Node>();

        // The start node gets the plain, unweighted distance to the finish.
        Node FirstNode = new Node(start, null, 0, (finish - start).magnitude);
        TotalNodes.Add(FirstNode);
        OpenedNodes.Add(FirstNode);

        int iterCount = 0;
        while (true)
        {
            iterCount++;
            // After 2000 expansions, or when no open cell is left, returns just the start node so
            // callers still get a position.
            if (iterCount > 2000 || OpenedNodes.Count == 0) // Fail condition
                return new List<Node> { FirstNode };



            Node BestNode = null;
            foreach (Node node in OpenedNodes)
            {
                // Strict less-than keeps the earliest of equally scored nodes.
                if (BestNode == null || node.combinedDistance < BestNode.combinedDistance) // Search for the best next node
                {
                    BestNode = node;
                }
            }

            OpenedNodes.Remove(BestNode); // Move node to close list
            ClosedNodes.Add(BestNode);

            if ((BestNode.Coordinates - finish).magnitude < deviation) // Check path finish
            {
                List<Node> path = new List<Node>();
                Node PathTracer = BestNode;

                // The start node has no parent, so it is left out; if the start is already within
                // deviation, the list is empty.
                while (PathTracer.Parent != null) // Path building
                {
                    path.Add(PathTracer);
                    PathTracer = PathTracer.Parent;
                }
                path.Reverse();

                return path;
            }

            foreach (Node node in BestNode.GetNeighbours(step, TotalNodes)) // Action within all neighbours
            {
                if (!ClosedNodes.Contains(node)) // Except closed nodes
                {
                    // Any collider tagged Obstacle within radius 3 of the cell closes it without
                    // adding it to the pool.
                    if (Physics.OverlapSphere(node.Coordinates, 3).Any(c => // Check collider
                     c.tag == "Obstacle"))
                                                    ClosedNodes.Add(node); // Add obstacle nodes to closed list
                    else
                       if (node.distanceToStart > BestNode.distanceToStart + step || !OpenedNodes.Contains(node))
                    {
                        if (node.Parent == null) TotalNodes.Add(node); // Add all nodes to the general pool 
                        node.distanceToStart = BestNode.distanceToStart + step;
                        // Example with step 4: from a node 8 from the start, a cell 10 from the
                        // finish gets 12 plus 30, a combined 42.
                        node.distanceToFinish = (node.Coordinates - finish).magnitude * 3 ;
                        node.Parent = BestNode;
                        if (!OpenedNodes.Contains(node))
                            OpenedNodes.Add(node); 
                    }
                }
            }
        }
    }

    public void Update()
    {

    }
}
