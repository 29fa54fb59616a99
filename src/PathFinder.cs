/*
 * A*-style search over a grid of Element nodes. It returns the nodes from start to end, or an
 * empty list when end is unreachable. The open, closed and path lists are static and reset by each
 * find call, so calls must not overlap. Neighbours and their costs come from Element.getChild,
 * CurrentG and H. After each expansion the open list is re-sorted by F, so the node with the
 * lowest F is expanded next.
 */
using System.Collections.Generic;
using UnityEngine;
public class PathFinder
{
    private static List<Element> open = new List<Element>();

    private static List<Element> closed = new List<Element>();

    private static List<Element> path = new List<Element>();

    private static bool inOpen(Element element)
    {
        if (open.Contains(element))
        {
            return true;
        }
        return false;
    }

    private static bool inClose(Element element)
    {
        if (closed.Contains(element))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Follows parent links recursively from the goal back to start and appends each node. A path
    /// of n nodes needs recursion depth n.
    /// </summary>
    private static void getPath(Element a)
    {
        path.Add(a);
        if (a.parent == null)
        {
            return;
        }
        getPath(a.parent);
    }

    public static List<Element> find(Element start, Element end, Element[,] set)
    {
        // Uses a fresh list so that a path returned by an earlier call is not altered.
        path = new List<Element>();

        open.Clear();

        closed.Clear();

        open.Add(start);

        // A null parent ends getPath's walk at the start node.
        start.parent = null;

        start.G = 0;

        start.F = 0;

        while (open.Count > 0)
        {

            Element current = open[0];

            open.RemoveAt(0);

            if (current == end)
            {

                getPath(current);

                path.Reverse();

                return path;
            }

            List<Element> childs = current.getChild(set, end);

            foreach (Element child in childs)
            {

                // Candidate score from the child's CurrentG and H as supplied by getChild.
                float f = child.CurrentG + child.H;

                bool isClosed = inClose(child);

                if (!isClosed)
                {

                    bool isOpen = inOpen(child);

                    if (!isOpen && !isClosed)
                    {

                        child.F = f;

                        child.parent = current;

                        child.G = child.CurrentG;

                        open.Add(child);

                    }
                    else if (isOpen && f < child.F)
                    {

                        // A cheaper score for a node already in open re-parents it to current.
                        child.F = f;

                        child.G = child.CurrentG;

                        child.parent = current;
                    }
                }

            }

            closed.Add(current);

            // Sorts ascending by F. List.Sort is unstable, so nodes with equal F can come out in
            // any order.
            open.Sort((left, right) =>
            {
                if (left.F > right.F)
                {
                    return 1;
                }
                else if (left.F == right.F)
                {
                    return 0;
                }
                return -1;
            });
        }

        // Reached only when open runs out without reaching end. The path is then the empty list
        // created at the start of the call.
        return path;
    }
}
