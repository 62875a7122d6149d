namespace JalteRix.LMP.UI.Win.UIControls {
    partial class ASWorkspaceHelp {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            this.splitContainer1 = new global::System.Windows.Forms.SplitContainer();
            this.panLeft = new global::System.Windows.Forms.Panel();
            this.trvItems = new global::System.Windows.Forms.TreeView();
            this.imgImages = new global::System.Windows.Forms.ImageList(this.components);
            this.panRight = new global::System.Windows.Forms.Panel();
            this.rtfBox = new global::System.Windows.Forms.RichTextBox();
            this.webView = new global::System.Windows.Forms.WebBrowser();
            this.txtPath = new global::System.Windows.Forms.TextBox();
            ((global::System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panLeft.SuspendLayout();
            this.panRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new global::System.Drawing.Point(0, 20);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panLeft);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panRight);
            this.splitContainer1.Size = new global::System.Drawing.Size(937, 555);
            this.splitContainer1.SplitterDistance = 320;
            this.splitContainer1.TabIndex = 0;
            // 
            // panLeft
            // 
            this.panLeft.Controls.Add(this.trvItems);
            this.panLeft.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.panLeft.Location = new global::System.Drawing.Point(0, 0);
            this.panLeft.Name = "panLeft";
            this.panLeft.Size = new global::System.Drawing.Size(320, 555);
            this.panLeft.TabIndex = 0;
            // 
            // trvItems
            // 
            this.trvItems.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.trvItems.FullRowSelect = true;
            this.trvItems.HideSelection = false;
            this.trvItems.ImageIndex = 0;
            this.trvItems.ImageList = this.imgImages;
            this.trvItems.Location = new global::System.Drawing.Point(0, 0);
            this.trvItems.Name = "trvItems";
            this.trvItems.SelectedImageIndex = 0;
            this.trvItems.ShowNodeToolTips = true;
            this.trvItems.Size = new global::System.Drawing.Size(320, 555);
            this.trvItems.TabIndex = 0;
            this.trvItems.AfterSelect += new global::System.Windows.Forms.TreeViewEventHandler(this.trvItems_AfterSelect);
            // 
            // imgImages
            // 
            this.imgImages.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgImages.ImageSize = new global::System.Drawing.Size(16, 16);
            this.imgImages.TransparentColor = global::System.Drawing.Color.Transparent;
            // 
            // panRight
            // 
            this.panRight.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.panRight.Controls.Add(this.rtfBox);
            this.panRight.Controls.Add(this.webView);
            this.panRight.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.panRight.Location = new global::System.Drawing.Point(0, 0);
            this.panRight.Name = "panRight";
            this.panRight.Size = new global::System.Drawing.Size(613, 555);
            this.panRight.TabIndex = 0;
            // 
            // rtfBox
            // 
            this.rtfBox.BackColor = global::System.Drawing.SystemColors.Window;
            this.rtfBox.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.rtfBox.Location = new global::System.Drawing.Point(210, 416);
            this.rtfBox.Name = "rtfBox";
            this.rtfBox.ReadOnly = true;
            this.rtfBox.Size = new global::System.Drawing.Size(100, 96);
            this.rtfBox.TabIndex = 1;
            this.rtfBox.Text = "";
            // 
            // webView
            // 
            this.webView.AllowWebBrowserDrop = false;
            this.webView.IsWebBrowserContextMenuEnabled = false;
            this.webView.Location = new global::System.Drawing.Point(0, 0);
            this.webView.MinimumSize = new global::System.Drawing.Size(20, 20);
            this.webView.Name = "webView";
            this.webView.Size = new global::System.Drawing.Size(100, 100);
            this.webView.TabIndex = 0;
            // 
            // txtPath
            // 
            this.txtPath.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.txtPath.Location = new global::System.Drawing.Point(0, 0);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new global::System.Drawing.Size(937, 20);
            this.txtPath.TabIndex = 3;
            // 
            // ASWorkspaceHelp
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.txtPath);
            this.Name = "ASWorkspaceHelp";
            this.Size = new global::System.Drawing.Size(937, 575);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panLeft.ResumeLayout(false);
            this.panRight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panLeft;
        private System.Windows.Forms.TreeView trvItems;
        private System.Windows.Forms.Panel panRight;
        private System.Windows.Forms.WebBrowser webView;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.ImageList imgImages;
        private System.Windows.Forms.RichTextBox rtfBox;
    }
}
