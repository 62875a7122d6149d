/*
 * Wraps a TreeView that fills the control and uses a 16x16, 32-bit image list, exposing a few tree
 * operations and re-raising tree events as this control's own events. Each selection first
 * repaints every node, restoring search-hit colors from a list of recorded node paths, and then
 * paints the selected node in active-caption colors. Drag start and double-click are passed on
 * only after SetOnlineState(true), while drag enter, over and drop are always passed on. Entering
 * the tree records a UTC file-time stamp that callers can read.
 */
namespace JalteRix.LMP.UI.Win.UIControls
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Drawing;
    using JalteRix.LMP.UI.Win.Helper;
    using System.Globalization;
    using System.Resources;
    using JalteRix.LMP.Interfaces;

    internal class ASViewTree : UserControl, IWinUIControl
    {
        #region Private Variables
        /// <summary>
        /// Holds the FullPath of each node found with the search-hit back color during a repaint;
        /// entries stay until TreeviewClearBuffer, so a recorded path gets the search-hit color on
        /// every later repaint.
        /// </summary>
        List<string> _nodeColors = new List<string>();
        /// <summary>
        /// Zero until the tree first receives focus; a larger value means a later focus.
        /// </summary>
        long _stamp;
        private System.ComponentModel.IContainer components;
        private TreeView trvObjects;
        private ImageList imgTreeview;
        #endregion Private Variables

        #region Events
        internal event EventHandler NodeSelected;
        internal event EventHandler NodeDoubleClicked;
        internal event EventHandler EnterTreeview;
        internal event ItemDragEventHandler StartDragDrop;
        internal event DragEventHandler ItemDragEnter;
        internal event DragEventHandler ItemDragOver;
        internal event DragEventHandler ItemDragDrop;
        #endregion Events

        #region Constructors



        public ASViewTree()
        {
            this.InitializeComponent();
        }


        internal long LastFocusTimeStamp
        {
            get
            {
                return this._stamp;
            }
        }

        internal bool TreeviewAllowDrop
        {
            set
            {
                trvObjects.AllowDrop = value;
            }

        }

        internal void TreeviewBeginUpdate()
        {
            trvObjects.BeginUpdate();
        }

        internal void TreeviewClearBuffer()
        {
            _nodeColors.Clear();
        }

        internal void TreeviewEndUpdate()
        {
            trvObjects.EndUpdate();
        }

        internal void TreeviewExpandAll()
        {
            trvObjects.ExpandAll();
        }

        internal TreeView TreeViewInstance
        {
            get
            {
                return this.trvObjects;
            }
        }

        /// <summary>
        /// Takes screen coordinates, such as DragEventArgs.X and Y, and converts them to
        /// tree-client coordinates; yields null when no node is at that point.
        /// </summary>
        internal TreeNode GetNode(int X, int Y)
        {
           Point p = new Point(X,Y);
           return trvObjects.GetNodeAt(trvObjects.PointToClient(p));
        }

        /// <summary>
        /// Returns the node cached by AfterSelect or by this setter rather than reading the tree
        /// again.
        /// </summary>
        internal TreeNode SelectedNode
        {
          get
          {
              return this._SelNode;
          }
          set
          {
              trvObjects.SelectedNode = value;
              // Reading the value back keeps the cache equal to what the tree actually holds; when
              // the assignment changes the selection, AfterSelect has already set the cache.
              this._SelNode = trvObjects.SelectedNode;
          }
        } 


        internal TreeNode TopNode
        {
            set
            {
                trvObjects.TopNode = value;
            }
        }


        internal TreeNodeCollection TreeViewNodes
        {
            get 
            {
                return this.trvObjects.Nodes;
            }
        }


        internal ImageList.ImageCollection TreenodeImages
        {
            get
            {
                return this.imgTreeview.Images;
            }
        }
        
        #endregion

        #region Private Variables
        TreeNode _SelNode = null;
        #endregion Private Variables

        #region Private Variables
        /// <summary>
        /// False by default, so drags and double-clicks are ignored until SetOnlineState(true) is
        /// called.
        /// </summary>
        Boolean _Online = false;
        System.Resources.ResourceManager _res = null;
        #endregion Private Variables

       #region Implementation of IWinUIControl

       public ResourceManager UIResources
       {
           get { return _res; }
           set { _res = value; }
       }

       public void Initialize()
       {
       }

       public void Initialize(CultureInfo currentCulture)
       {
           Initialize();
           InitUILayout(currentCulture);
       }
        
       public void InitUILayout(CultureInfo currentCulture)
       {

       }

       #endregion

        public void SetOnlineState(bool IsOnline)
        {
            _Online = IsOnline;
        }

        #region Private Methods

        /// <summary>
        /// Walks the tree depth first and records a node's path before recoloring it. For example,
        /// when a search paints A\B with the search-hit color and the user then selects A\B, this
        /// pass records A\B before it turns active-caption. When another node is later selected,
        /// A\B returns to the search-hit color instead of Window.
        /// </summary>
        void ClearSelectionColor(TreeNodeCollection Nodes)
        {
            if (Nodes == null)
            {
                return;
            }
            foreach (TreeNode node in Nodes)
            {
                if (node.BackColor == UIAPIAgent.SEARCH_HIT && !_nodeColors.Contains(node.FullPath))
                {
                    _nodeColors.Add(node.FullPath);
                }
                if (_nodeColors.Contains(node.FullPath))
                {
                    node.BackColor = UIAPIAgent.SEARCH_HIT;
                }
                else
                {
                    node.BackColor = SystemColors.Window;                    
                }
                // Every node's text color is reset, which undoes the previous selection's
                // ActiveCaptionText.
                node.ForeColor = SystemColors.WindowText;
                ClearSelectionColor(node.Nodes);
            }
        }
        #endregion

        #region Events

        private void trvObjects_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Must run before the new node is painted, or the repaint would overwrite the
            // selection colors.
            this.ClearSelectionColor(trvObjects.Nodes);
            e.Node.BackColor = SystemColors.ActiveCaption;
            e.Node.ForeColor = SystemColors.ActiveCaptionText;
            this._SelNode = e.Node;
            if (NodeSelected != null)
                NodeSelected(this,e);
        }

        /// <summary>
        /// A plain TreeView does not select a node on right-click, so this selects it explicitly,
        /// which then raises AfterSelect and NodeSelected.
        /// </summary>
        private void trvObjects_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null && e.Button == MouseButtons.Right)
            {
                trvObjects.SelectedNode = e.Node; 
            }
        }

        private void trvObjects_DragOver(object sender, DragEventArgs e)
        {
            if (this.ItemDragOver != null)
                this.ItemDragOver(sender, e);
        }

        private void trvObjects_DragEnter(object sender, DragEventArgs e)
        {
            if(this.ItemDragEnter != null)
                this.ItemDragEnter(sender, e);
        }

        private void trvObjects_DragDrop(object sender, DragEventArgs e)
        {
            if (this.ItemDragDrop != null)
                this.ItemDragDrop(sender,e);
        }


        /// <summary>
        /// Forwards the TreeView, not this control, as the sender.
        /// </summary>
        private void trvObjects_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (!_Online) return;
            if (StartDragDrop != null)
                StartDragDrop(sender, e);

        }

        private void trvObjects_Enter(object sender, EventArgs e)
        {
            // File time counts 100-nanosecond ticks in UTC, so stamps compare in focus order.
            this._stamp = DateTime.Now.ToFileTimeUtc();
            if (EnterTreeview != null)
                this.EnterTreeview(sender, e);
        }

        private void trvObjects_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            if (!_Online) return;
            if (NodeDoubleClicked != null)
                NodeDoubleClicked(sender, e);
        }
        
        #endregion Events

        #region Component Designer generated code

        /// <summary>
        /// The image list was created with the components container, so disposing the container
        /// disposes it, while the tree view is disposed by the base class through Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trvObjects = new TreeView();
            this.imgTreeview = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // trvObjects
            // 
            this.trvObjects.Dock = DockStyle.Fill;
            this.trvObjects.FullRowSelect = true;
            this.trvObjects.ImageIndex = 0;
            this.trvObjects.ImageList = this.imgTreeview;
            this.trvObjects.Location = new Point(0, 0);
            this.trvObjects.Name = "trvObjects";
            this.trvObjects.SelectedImageIndex = 0;
            this.trvObjects.ShowNodeToolTips = true;
            this.trvObjects.Size = new Size(150, 150);
            this.trvObjects.TabIndex = 0;
            this.trvObjects.ItemDrag += new ItemDragEventHandler(this.trvObjects_ItemDrag);
            this.trvObjects.AfterSelect += new TreeViewEventHandler(this.trvObjects_AfterSelect);
            this.trvObjects.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.trvObjects_NodeMouseClick);
            this.trvObjects.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.trvObjects_NodeMouseDoubleClick);
            this.trvObjects.DragDrop += new DragEventHandler(this.trvObjects_DragDrop);
            this.trvObjects.DragEnter += new DragEventHandler(this.trvObjects_DragEnter);
            this.trvObjects.DragOver += new DragEventHandler(this.trvObjects_DragOver);
            this.trvObjects.Enter += new EventHandler(this.trvObjects_Enter);
            // 
            // imgTreeview
            // 
            this.imgTreeview.ColorDepth = ColorDepth.Depth32Bit;
            this.imgTreeview.ImageSize = new Size(16, 16);
            this.imgTreeview.TransparentColor = Color.Transparent;
            // 
            // ASViewTree
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.trvObjects);
            this.Name = "ASViewTree";
            this.ResumeLayout(false);
        }

        #endregion

    }
}
