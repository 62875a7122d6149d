/*
 * Saves a TreeView's expanded nodes, selected node and top visible node, then reapplies them after
 * the tree's nodes have been rebuilt, matching nodes by their Name. NoticeTreeNodeCollection must
 * run first: it walks the whole tree and fills the shared dictionary and key fields.
 * RestoreTreeNodeCollection reads that state to expand, select and scroll the new nodes.
 * Exceptions are logged instead of being thrown.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
namespace JalteRix.LMP.UI.Win.Helper
{
    internal class TreeViewHelper
    {
        /// <summary>
        /// Records all key names of current nodes in a Dictionary,
        /// together with their expanded state
        /// </summary>
        internal void NoticeTreeNodeCollection(TreeView Tree)
        {
            try
            {
                // Clearing first keeps names from an earlier snapshot from expanding nodes in a
                // later restore.
                _NodeCollectionState.Clear();
                _SelectedNodeKey = string.Empty;
                if(Tree.SelectedNode != null)
                {
                    _SelectedNodeKey = Tree.SelectedNode.Name;
                }
                if(Tree.TopNode != null)
                {
                    _TopNodeKey = Tree.TopNode.Name;
                }
                ReadNodes(Tree.Nodes);
            }
            catch(Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void ReadNodes(TreeNodeCollection Nodes)
        {
            try
            {
                if(Nodes == null) { return; }
                foreach(TreeNode node in Nodes)
                {
                    // When names repeat, the first node met in depth-first order sets the flag,
                    // and every node with that name gets it on restore.
                    if(!_NodeCollectionState.ContainsKey(node.Name))
                    {
                        _NodeCollectionState.Add(node.Name, node.IsExpanded);
                    }
                    if(node.Nodes.Count > 0)
                    {
                        this.ReadNodes(node.Nodes);
                    }
                }
            }
            catch(Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Sets recorded nodes to Expanded
        /// </summary>
        internal void RestoreTreeNodeCollection(TreeView Tree)
        {
            try
            {
                // An empty tree is left alone, since the fallback below indexes Nodes[0].
                if(Tree == null || Tree.Nodes.Count == 0){ return; }
                this.SetNodes(Tree.Nodes);
                // Find with true searches all levels; when several nodes share the name, the first
                // match is used.
                if(!string.IsNullOrWhiteSpace(this._SelectedNodeKey) && Tree.Nodes.Find(this._SelectedNodeKey, true).Length > 0)
                {
                    Tree.SelectedNode = Tree.Nodes.Find(this._SelectedNodeKey, true)[0];
                }
                else
                {
                    // With no saved or matching selection, the first root node is selected and
                    // expanded.
                    Tree.SelectedNode = Tree.Nodes[0];
                    Tree.SelectedNode.Expand();
                }
                if(!string.IsNullOrWhiteSpace(this._TopNodeKey) && Tree.Nodes.Find(this._TopNodeKey, true).Length > 0)
                {
                    Tree.TopNode = Tree.Nodes.Find(this._TopNodeKey, true)[0];
                }
                else
                {
                    // Without a usable top key, the tree scrolls to the selected node.
                    Tree.TopNode = Tree.SelectedNode;
                }
            }
            catch(Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void SetNodes(TreeNodeCollection Nodes)
        {
            try
            {
                if(Nodes == null) { return; }
                foreach(TreeNode node in Nodes)
                {
                    // Nodes recorded as collapsed and nodes with unknown names are left unchanged,
                    // not collapsed.
                    if(this._NodeCollectionState.ContainsKey(node.Name))
                    {
                        if(this._NodeCollectionState[node.Name])
                        {
                            node.Expand();
                        }
                    }
                    if(node.Nodes.Count > 0)
                    {
                        this.SetNodes(node.Nodes);
                    }
                }
            }
            catch(Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        private string _SelectedNodeKey = string.Empty;
        private string _TopNodeKey = string.Empty;
        /// <summary>
        /// Maps each node Name to its IsExpanded value at snapshot time.
        /// </summary>
        private Dictionary<string, bool> _NodeCollectionState = new Dictionary<string, bool>();
    }
}
