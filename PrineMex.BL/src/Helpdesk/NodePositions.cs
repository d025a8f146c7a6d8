/*
 * Collects every node of an HTML document, from the root down through all descendants, into one
 * list and sorts it by StreamPosition, so callers get nodes in the order they appear in the source
 * text.
 */
using System.Collections.Generic;
using HtmlAgilityPack;
using log4net;

namespace PrineMex.BL.Helpdesk
{
    public class NodePositions
    {
        public List<HtmlNode> Nodes = new List<HtmlNode>();

        public NodePositions(HtmlDocument doc)
        {
            FlattenTree(doc.DocumentNode);
            // List.Sort is not stable, so nodes that share a StreamPosition may not keep their
            // tree order.
            Nodes.Sort(new NodeOrderComparer());
        }

        private void FlattenTree(HtmlNode node)
        {
            Nodes.Add(node);
            foreach (var child in node.ChildNodes)
            {
                FlattenTree(child);
            }
        }

        private class NodeOrderComparer : IComparer<HtmlNode>
        {
            public int Compare(HtmlNode x, HtmlNode y)
            {
                return x.StreamPosition.CompareTo(y.StreamPosition);
            }
        }
    }
}
