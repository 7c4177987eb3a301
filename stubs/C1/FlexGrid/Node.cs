// Stand-in for the ComponentOne grid (C1.Win.C1FlexGrid), written from the program's callers: outline nodes.
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// The outline node of a row (Row.IsNode). The tree is read from the row order and levels:
    /// a node's parent is the nearest node above it with a lower level, and its block runs from its
    /// row to the next node whose level is not higher; plain rows in the block belong to it.
    /// </summary>
    public class Node
    {
        private readonly Row m_row;
        internal int m_level;
        internal bool m_collapsed;

        internal Node(Row row) { m_row = row; }

        private List<Row> List { get { return m_row.m_grid.Rows.m_list; } }

        public Row Row { get { return m_row; } }

        public int Level
        {
            get { return m_level; }
            set { m_level = value; m_row.m_grid.LayoutChanged(); }
        }

        public bool Collapsed
        {
            get { return m_collapsed; }
            set
            {
                if (m_collapsed == value) return;
                m_collapsed = value;
                m_row.m_grid.LayoutChanged();
                m_row.m_grid.NodeToggled(m_row);
            }
        }

        public bool Expanded
        {
            get { return !Collapsed; }
            set { Collapsed = !value; }
        }

        /// <summary>Index of the first row after this node's block.</summary>
        internal int End
        {
            get
            {
                int i = m_row.Index + 1;
                while (i < List.Count && !(List[i].IsNode && List[i].Node.m_level <= m_level)) i++;
                return i;
            }
        }

        public Node Parent
        {
            get
            {
                for (int i = m_row.Index - 1; i >= 0; i--)
                    if (List[i].IsNode && List[i].Node.m_level < m_level) return List[i].Node;
                return null;
            }
        }

        /// <summary>The direct children: nodes of the block whose parent is this node.</summary>
        public Node[] Nodes
        {
            get
            {
                List<Node> children = new List<Node>();
                int minLevel = int.MaxValue;
                for (int i = m_row.Index + 1, end = End; i < end; i++)
                {
                    if (!List[i].IsNode) continue;
                    Node n = List[i].Node;
                    if (n.m_level <= minLevel) children.Add(n);
                    if (n.m_level < minLevel) minLevel = n.m_level;
                }
                return children.ToArray();
            }
        }

        public int Children { get { return Nodes.Length; } }

        public Node FirstChild
        {
            get { Node[] n = Nodes; return n.Length > 0 ? n[0] : null; }
        }

        /// <summary>The next sibling.</summary>
        public Node NextNode
        {
            get
            {
                int end = End;
                return end < List.Count && List[end].Node.m_level == m_level ? List[end].Node : null;
            }
        }

        /// <summary>The next node row below this one that is shown.</summary>
        public Node NextVisibleNode
        {
            get
            {
                for (int i = m_row.Index + 1; i < List.Count; i++)
                    if (List[i].IsNode && List[i].IsVisible) return List[i].Node;
                return null;
            }
        }

        /// <summary>Parent, LastChild, PreviousSibling, or OnNextTree: the first node after this node's block.</summary>
        public Node GetNode(NodeTypeEnum type)
        {
            switch (type)
            {
                case NodeTypeEnum.Parent:
                    return Parent;
                case NodeTypeEnum.LastChild:
                    Node[] n = Nodes;
                    return n.Length > 0 ? n[n.Length - 1] : null;
                case NodeTypeEnum.PreviousSibling:
                    for (int i = m_row.Index - 1; i >= 0; i--)
                    {
                        if (!List[i].IsNode) continue;
                        if (List[i].Node.m_level < m_level) return null;
                        if (List[i].Node.m_level == m_level) return List[i].Node;
                    }
                    return null;
                case NodeTypeEnum.NextSibling:
                    Node next = GetNode(NodeTypeEnum.OnNextTree);
                    return next != null && next.m_level == m_level ? next : null;
                default:
                    int end = End;
                    return end < List.Count ? List[end].Node : null;
            }
        }

        /// <summary>A new node row as the last child; data goes into the tree column.</summary>
        public Node AddNode(NodeTypeEnum type, object data)
        {
            C1FlexGridBase grid = m_row.m_grid;
            Row row = grid.Rows.Insert(End);
            row.IsNode = true;
            row.Node.Level = m_level + 1;
            int col = grid.Tree.Column >= 0 ? grid.Tree.Column : grid.Cols.Fixed;
            if (col < grid.Cols.Count) grid.SetData(row.Index, col, data);
            return row.Node;
        }

        /// <summary>Removes the node's row with its whole block.</summary>
        public void RemoveNode()
        {
            if (m_row.Index < 0) return;
            m_row.m_grid.Rows.RemoveRange(m_row.Index, End - m_row.Index);
        }

        /// <summary>Swaps this node's block with the block of its previous (Up) or next (Down) sibling.</summary>
        public void Move(NodeMoveEnum direction)
        {
            if (direction == NodeMoveEnum.Down)
            {
                Node next = NextNode;
                if (next != null) next.Move(NodeMoveEnum.Up);
                return;
            }
            Node prev = GetNode(NodeTypeEnum.PreviousSibling);
            if (prev == null) return;
            int start = prev.Row.Index, mine = m_row.Index, end = End;
            List<Row> block = List.GetRange(mine, end - mine);
            List.RemoveRange(mine, end - mine);
            List.InsertRange(start, block);
            m_row.m_grid.Rows.Renumber(start);
            m_row.m_grid.RowsChanged();
        }
    }
}
