/*
 * Shows progress as a flat list of status lines in a TreeView; it has no captions to localize, and
 * the online state is only stored.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

using JalteRix.LMP.Interfaces;

namespace JalteRix.LMP.UI.Win.UIControls
{
	internal class List4Progress : UserControl, IWinUIControl 
	{
        private ResourceManager res;
		private bool _Online;

        private System.ComponentModel.IContainer components = null;
        private Panel panFill;
        private TreeView trvStatus;

        internal List4Progress()
        {
            InitializeComponent();
        }

        #region IWinUIControl Members

        ResourceManager IWinUIControl.UIResources
        {
            get { return res; }
            set { res = value; }
        }

		/// <summary>
		/// Here layout runs before Initialize. InitUILayout is empty, so only the tree clearing has
		/// any effect.
		/// </summary>
		void IWinUIControl.Initialize(CultureInfo currentCulture)
		{
			((IWinUIControl)this).InitUILayout(currentCulture);
			((IWinUIControl)this).Initialize();
		}

		void IWinUIControl.InitUILayout(CultureInfo currentCulture)
		{
		}

		void IWinUIControl.Initialize()
		{
            // Discards any status messages written so far.
            this.trvStatus.Nodes.Clear();
		}

		public void SetOnlineState(bool IsOnline)
		{
			_Online = IsOnline;
		}
        #endregion

        /// <summary>
        /// Appends a root node, selects the newest node, and repaints immediately instead of
        /// waiting for the next paint. Failures are logged, not thrown.
        /// </summary>
        internal void WriteStatusMessage(string Message)
        {
            try
            {
                this.trvStatus.Nodes.Add(new TreeNode(Message));
                this.trvStatus.SelectedNode = this.trvStatus.Nodes[this.trvStatus.Nodes.Count - 1];
                this.trvStatus.Refresh();
            }
            catch(Exception ex)
            {
                StaticFunctions.LogError(ex); 
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panFill = new Panel();
            this.trvStatus = new TreeView();
            this.panFill.SuspendLayout();
            this.SuspendLayout();
            // 
            // panFill
            // 
            this.panFill.Controls.Add(this.trvStatus);
            this.panFill.Dock = DockStyle.Fill;
            this.panFill.Location = new System.Drawing.Point(0, 0);
            this.panFill.Name = "panFill";
            this.panFill.Size = new System.Drawing.Size(323, 306);
            this.panFill.TabIndex = 0;
            // 
            // trvStatus
            // 
            this.trvStatus.Dock = DockStyle.Fill;
            this.trvStatus.Location = new System.Drawing.Point(0, 0);
            this.trvStatus.Name = "trvStatus";
            this.trvStatus.ShowPlusMinus = false;
            this.trvStatus.ShowRootLines = false;
            this.trvStatus.Size = new System.Drawing.Size(323, 306);
            this.trvStatus.TabIndex = 0;
            // 
            // List4Progress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panFill);
            this.Name = "List4Progress";
            this.Size = new System.Drawing.Size(323, 306);
            this.panFill.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    } // class
} // ns
